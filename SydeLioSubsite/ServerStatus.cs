namespace SydeLioSubsite
{
    /// <summary>What SubsiteService.LoadServerStatus returns; no caller reads a member of it.</summary>
    public class ServerStatus
    {
    }
}
