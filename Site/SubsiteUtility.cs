/// <summary>Helpers of the agent side (sign-in, web console).</summary>
public static class SubsiteUtility
{
    public static SydeLioPortal GetCurrentPortal()
    {
        return (SydeLioPortal)SydeLioSystem.Instance.GetCurrentPortal();
    }
}
