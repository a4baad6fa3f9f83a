/// <summary>The signed-in dashboard account and the customer (site) it manages.</summary>
public class Account
{
    public Customer Customer { get; set; }
}
