/// <summary>
/// An agent (operator) account: a row of SampleUsers. The dashboard script reads these properties
/// by name from JSON.
/// </summary>
public class SydeLioAgent
{
    public int UserId { get; set; }

    public string LoginName { get; set; }

    public string Password { get; set; }

    /// <summary>The NickName column.</summary>
    public string DisplayName { get; set; }

    public string Email { get; set; }

    public bool IsAdmin { get; set; }

    /// <summary>A disabled agent can't sign in.</summary>
    public bool Disabled { get; set; }
}
