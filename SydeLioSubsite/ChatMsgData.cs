using System;

namespace SydeLio
{
    /// <summary>One stored chat message (a SupportMessage row): its text, and as HTML when it has markup.</summary>
    public class ChatMsgData
    {
        public int MessageId;
        public int SessionId;
        public string Sender;
        public string Text;
        public string Html;
        public DateTime Time;
    }
}
