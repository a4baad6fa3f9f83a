using System;

namespace SydeLio
{
    public partial class ChatIdentity
    {
        /// <summary>
        /// The same user: each request makes its own identity (ChatWebUtility.GetLogonIdentity), which the
        /// pages compare with the one a place keeps (the web console's uploader: identity != myself.Identity).
        /// </summary>
        public static bool operator ==(ChatIdentity a, ChatIdentity b)
        {
            return ReferenceEquals(a, b) || !ReferenceEquals(a, null) && !ReferenceEquals(b, null)
                && string.Equals(a.UniqueId, b.UniqueId, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator !=(ChatIdentity a, ChatIdentity b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as ChatIdentity;
        }

        public override int GetHashCode()
        {
            return (UniqueId ?? "").ToUpperInvariant().GetHashCode();
        }
    }
}
