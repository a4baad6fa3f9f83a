using SydeLio;

public partial class chatlink : ChatApiPage
{
}
