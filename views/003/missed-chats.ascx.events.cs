using System;

/// <summary>
/// Wires the delete button of missed-chats.ascx. Its handler is private to the code-behind, out of
/// reach of the markup, which is compiled at run time as a class derived from this one.
/// </summary>
public partial class dashboard_missed_chats_ascx
{
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        ButtonDelete.Click += ButtonDelete_Click;
    }
}
