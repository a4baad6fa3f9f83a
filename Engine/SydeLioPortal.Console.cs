/// <summary>The portal as the web console's service reads it.</summary>
public partial class SydeLioPortal
{
    /// <summary>The site's customer id, whose folder ~/Customization/Customer/&lt;id&gt;/ holds its canned messages.</summary>
    public int CustomerId
    {
        get { return Customer.Instance.CustomerId; }
    }
}
