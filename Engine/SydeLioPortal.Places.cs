using SydeLio;

public partial class SydeLioPortal
{
    readonly SupportAgentChannel _supportAgent = new SupportAgentChannel();

    public ChatDataManager DataManager { get; } = new ChatDataManager();

    /// <summary>The place of this name ("SupportAgent"), or null.</summary>
    public ChatPlace GetPlace(string name)
    {
        return name == "SupportAgent" ? _supportAgent : null;
    }
}
