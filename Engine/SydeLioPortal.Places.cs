/*
 * Gives each portal one ChatDataManager, created with it; callers cannot replace it.
 */
using SydeLio;

public partial class SydeLioPortal
{
    public ChatDataManager DataManager { get; } = new ChatDataManager();
}
