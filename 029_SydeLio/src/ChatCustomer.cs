/*
 * Defines record classes that are filled from positional ItemArgs arrays: a chat visitor, a past
 * support session and a feedback entry, plus a gradient colour palette for painting. Each loader
 * reads its slots with a running index, so the order of the assignments is the layout of the
 * incoming data, and inserting or removing a read shifts every later field. The visitor and
 * session loaders split a counted prefix off ContextData. All three loaders expand a
 * pipe-separated OAuth string into nine fields. URL helpers take the host part and, for known
 * search engines, the search keyword from the referrer.
 */
using System;
using System.Net;
using System.Resources;
using System.Drawing;
using System.Web.Services;

namespace SydeLio
{
    /// <summary>
    /// Snapshot of one chat visitor whose public fields are set by FromItemArgs; the URL helpers
    /// below read Url and Referrer from it.
    /// </summary>
    public class ChatCustomer
    {

        public string UserId;
        public string UserName;
        public bool IsAnonymous;
        public string DisplayName;
        public string Department;
        public string AgentUserId;
        public string AgentUserName;
        public string Status;
        public DateTime BeginTime;
        public DateTime ActiveTime;
        public string Email;
        public string Culture;
        public string Browser;
        public string Platform;
        public string IPAddress;
        public string Url;
        public string Referrer;
        public string Question;
        public int SessionCount;
        public string CustomData;
        public string ProductName;
        public string ProductKey;
        public string ContextData;
        /// <summary>
        /// Visited URLs in the reverse of the order they arrive in, with spaces replaced by '+'.
        /// </summary>
        public string[] Urls;
        /// <summary>
        /// Leading ContextData parts that FromItemArgs split off; the first one also sets
        /// AwayDuration.
        /// </summary>
        public string[] ContextParts;
        public string UserAgent;
        public string ScreenSize;
        public string PageTitle;
        public IPData IPData;
        public string SessionId;
        public string RoutingAgentId;
        public string OAuthInfo;
        public string OAuthWebsite;
        public string OAuthAccountID;
        public string OAuthUserID;
        public string OAuthEmail;
        public string OAuthDisplayName;
        public string OAuthGender;
        public bool OAuthAvatarIsDefault;
        public string OAuthAvatarUrl;
        public string OAuthHomePage;

        /// <summary>
        /// Cache for CalcQueryKeyword: null means not yet computed, and an empty string means
        /// computed but no keyword was found.
        /// </summary>
        private string _querykw;

        /// <summary>
        /// -1 means no away duration; FromItemArgs resets it to -1 and then sets it from the first
        /// context part when that part is a number.
        /// </summary>
        public int AwayDuration = -1;

        /// <summary>
        /// Copies field by field, but the Urls array and IPData are shared by reference;
        /// ContextParts, AwayDuration and the keyword cache are not copied, so the clone has
        /// ContextParts null, AwayDuration -1, and computes its keyword again.
        /// </summary>
        public ChatCustomer Clone()
        {
            return new ChatCustomer()
            {

                ActiveTime = this.ActiveTime,

                AgentUserId = this.AgentUserId,
                AgentUserName = this.AgentUserName,

                BeginTime = this.BeginTime,

                Browser = this.Browser,

                Culture = this.Culture,

                Department = this.Department,

                DisplayName = this.DisplayName,

                Email = this.Email,

                IPAddress = this.IPAddress,

                IsAnonymous = this.IsAnonymous,

                Platform = this.Platform,

                Question = this.Question,

                Referrer = this.Referrer,

                Status = this.Status,

                Url = this.Url,

                UserId = this.UserId,
                UserName = this.UserName,

                SessionCount = this.SessionCount,

                CustomData = this.CustomData,

                ContextData = this.ContextData,

                ProductKey = this.ProductKey,

                ProductName = this.ProductName,

                Urls = this.Urls,

                IPData = this.IPData,

                UserAgent = this.UserAgent,

                ScreenSize = this.ScreenSize,

                PageTitle = this.PageTitle,

                SessionId = this.SessionId,

                RoutingAgentId = this.RoutingAgentId,

                OAuthInfo = this.OAuthInfo,
                OAuthWebsite = this.OAuthWebsite,
                OAuthAccountID = this.OAuthAccountID,
                OAuthUserID = this.OAuthUserID,
                OAuthEmail = this.OAuthEmail,
                OAuthDisplayName = this.OAuthDisplayName,
                OAuthGender = this.OAuthGender,
                OAuthAvatarIsDefault = this.OAuthAvatarIsDefault,
                OAuthAvatarUrl = this.OAuthAvatarUrl,
                OAuthHomePage = this.OAuthHomePage,

            };
        }

        /// <summary>
        /// Null DisplayName or Status are joined as empty text, giving for example " - " when both
        /// are null.
        /// </summary>
        public override string ToString()
        {
            return DisplayName + " - " + Status;
        }

        /// <summary>
        /// Tries colon-separated time first, then retries with dots after any exception; if both
        /// formats fail, the second exception reaches the caller. A null provider means the current
        /// culture.
        /// </summary>
        static DateTime SafeParseExact(string str)
        {
            try
            {
                return DateTime.ParseExact(str, "yyyy-MM-dd HH:mm:ss", null);
            }
            catch
            {
                return DateTime.ParseExact(str, "yyyy-MM-dd HH.mm.ss", null);
            }
        }

        /// <summary>
        /// Null, empty or unparsable text all give 0, because TryParse writes 0 to n when it fails.
        /// </summary>
        static int SafeParseInt(string str)
        {
            if (str == null || str.Length == 0)
                return 0;

            int n;
            int.TryParse(str, out n);
            return n;
        }

        /// <summary>
        /// Reading starts at slot 2, so slots 0 and 1 are not used here. IPAddress must be set
        /// before IPData.Parse, and FixSpace runs only after Url, Referrer and Urls are all
        /// assigned.
        /// </summary>
        public void FromItemArgs(ItemArgs args)
        {
            int i = 2;
            // t0 is the local time and t1 the server time, both taken once. BeginTime, which
            // ToLocalTime treats as UTC because the parsed value has no kind, is shifted by t0
            // minus t1. For example, a local clock 5 seconds ahead of the server adds 5 seconds.
            DateTime t0 = DateTime.Now;
            DateTime t1 = MyApp.GetServerNow();

            // Slot 2 holds seconds since the visitor was last active. "90" gives now minus 90
            // seconds, and an empty slot gives now.
            this.ActiveTime = DateTime.Now.Subtract(
                TimeSpan.FromSeconds(SafeParseInt(args[i++])));

            this.Url = args[i++];
            this.Urls = args[i++].Split('|');

            Array.Reverse(this.Urls);

            this.UserId = args[i++];
            this.UserName = args[i++];
            this.IsAnonymous = (args[i++] == "1");
            this.DisplayName = args[i++];
            this.AgentUserId = args[i++];
            this.AgentUserName = args[i++];
            this.Status = args[i++];

            // 换了一种方式：直接获取客户端和服务器时间的偏差来调整（服务器时间早于客户端时）
            this.BeginTime = SafeParseExact(args[i++])
                .ToLocalTime() + (t0 - t1);

            this.Email = args[i++];
            this.Department = args[i++];
            this.Question = args[i++];
            this.Culture = args[i++];
            this.Browser = args[i++];
            this.Platform = args[i++];
            this.IPAddress = args[i++];
            this.Referrer = args[i++];
            this.SessionCount = SafeParseInt(args[i++]);
            this.CustomData = args[i++];
            this.ProductName = args[i++];
            this.ProductKey = args[i++];
            this.ContextData = args[i++];

            // Reset before parsing, so data without a valid count prefix leaves no values from an
            // earlier load.
            this.ContextParts = new string[0];

            this.AwayDuration = -1;

            // ContextData may begin with "n:" and pipe-separated parts. The first n-1 parts become
            // ContextParts, and the rest is joined again as ContextData. For "3:120|abc|x|y",
            // ContextParts is [120, abc], ContextData becomes "x|y" and AwayDuration is 120. A
            // missing colon, a non-numeric count or n ≤ 1 leaves ContextData as it is, prefix
            // included.
            int j = this.ContextData == null ? -1 : this.ContextData.IndexOf(':');

            int n;

            if (j != -1 && int.TryParse(this.ContextData.Substring(0, j), out n) && n > 1)
            {
                string[] ss = this.ContextData.Substring(j + 1).Split('|');

                // At least n parts are needed: n-1 for the prefix and one or more left over.
                // "3:a|b" has only 2 parts, so it is left unchanged.
                if (ss.Length >= n)
                {
                    this.ContextParts = new string[n - 1];
                    Array.Copy(ss, this.ContextParts, n - 1);

                    this.ContextData = string.Join("|", ss, n - 1, ss.Length - n + 1);

                    // A failed TryParse writes 0 into AwayDuration, so the value is set back to
                    // -1.
                    if (this.ContextParts.Length != 0 && !int.TryParse(this.ContextParts[0], out this.AwayDuration))
                        this.AwayDuration = -1;
                }
            }

            this.IPData = IPData.Parse(args[i++], this.IPAddress);
            this.UserAgent = args[i++];
            this.ScreenSize = args[i++];
            this.PageTitle = args[i++];

            // Spaces become '+' in Url, Referrer and each Urls entry; null or empty values are
            // skipped.
            FixSpace(ref this.Url);
            FixSpace(ref this.Referrer);

            for (int j2 = 0; j2 < this.Urls.Length; j2++)
            {
                FixSpace(ref this.Urls[j2]);
            }

            this.SessionId = args[i++];
            this.RoutingAgentId = args[i++];

            // oauth
            this.OAuthInfo = args[i++];

            // "?" in the OAuth slot is treated the same as an empty value.
            if (this.OAuthInfo == "?")
                this.OAuthInfo = null;

            // Starts as nine nulls, and a shorter split result is padded to nine, so indexes 0 to
            // 8 always exist. Parts after the ninth are ignored. "site|acct" sets the website and
            // account ID and leaves the other seven null.
            string[] oauths = new string[9];

            if (!string.IsNullOrEmpty(this.OAuthInfo))
            {
                oauths = this.OAuthInfo.Split('|');
            }

            if (oauths.Length < 9)
            {
                var tmp = new string[9];
                Array.Copy(oauths, tmp, oauths.Length);
                oauths = tmp;
            }

            this.OAuthWebsite = oauths[0];
            this.OAuthAccountID = oauths[1];
            this.OAuthUserID = oauths[2];
            this.OAuthEmail = oauths[3];
            this.OAuthDisplayName = oauths[4];
            this.OAuthGender = oauths[5];
            // Only the exact text "1" counts as true; null or any other value gives false.
            this.OAuthAvatarIsDefault = (oauths[6] == "1");
            this.OAuthAvatarUrl = oauths[7];
            this.OAuthHomePage = oauths[8];
        }

        static void FixSpace(ref string val)
        {
            if (string.IsNullOrEmpty(val))
                return;

            val = val.Replace(' ', '+');
        }

        /// <summary>
        /// The keyword is computed from Referrer once and then kept, so later changes to Referrer
        /// are not seen. When no keyword is found, the result is an empty string, not null.
        /// </summary>
        public string CalcQueryKeyword()
        {
            if (this._querykw == null)
            {
                this._querykw = CalcQueryKeyword(this.Referrer);

                if (this._querykw == null)
                    this._querykw = "";
            }

            return _querykw;
        }

        public string CalcHostname()
        {
            string url = this.Url;

            if (string.IsNullOrEmpty(url))
                return null;

            int n = url.IndexOf("://");

            if (n == -1)
                return null;

            int m = url.IndexOf("/", n + 3);

            if (m == -1)
                return null;

            return url.Substring(n + 3, m - n - 3);
        }

        /// <summary>
        /// Same extraction as CalcHostname, applied to Referrer.
        /// </summary>
        public string CalcReferrerHostname()
        {
            string url = this.Referrer;

            if (string.IsNullOrEmpty(url))
                return null;

            int n = url.IndexOf("://");

            if (n == -1)
                return null;

            int m = url.IndexOf("/", n + 3);

            if (m == -1)
                return null;

            return url.Substring(n + 3, m - n - 3);
        }

        /// <summary>
        /// Chooses the parameter name from the referrer host and returns the URL-decoded value of
        /// the first query pair with that name. A host containing "bing.com" with query
        /// "form=x&amp;q=chat" gives "chat". Null means no host, no query, an unknown engine or no
        /// such parameter.
        /// </summary>
        static string CalcQueryKeyword(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;

            int n = url.IndexOf("://");

            if (n == -1)
                return null;

            int m = url.IndexOf("/", n + 3);

            if (m == -1)
                return null;

            string host = url.Substring(n + 3, m - n - 3);

            // The search for '?' covers the whole URL. '#' is used only when there is no '?', so a
            // fragment-style query is also read.
            n = url.IndexOf("?");

            if (n == -1)
            {
                n = url.IndexOf("#");

                if (n == -1)
                    return null;
            }

            string query = url.Substring(n + 1);

            string paramName = GetParamName(host);

            if (paramName == null)
                return null;

            // This check is a quick substring filter that also matches names such as "aq=". The
            // loop below compares whole names without regard to case.
            if (query.IndexOf(paramName + "=", StringComparison.OrdinalIgnoreCase) == -1)
                return null;

            string[] ss = query.Split('&');

            foreach (string s in ss)
            {
                n = s.IndexOf('=');

                if (n == -1)
                    continue;

                if (string.Equals(s.Substring(0, n), paramName, StringComparison.OrdinalIgnoreCase))
                    return MyUtility.UrlDecode(s.Substring(n + 1));
            }

            return null;
        }

        /// <summary>
        /// Case-insensitive substring tests in order, where the first match wins; a host matching
        /// none gives null and therefore no keyword.
        /// </summary>
        static string GetParamName(string host)
        {
            if (host.IndexOf("google.com", StringComparison.OrdinalIgnoreCase) != -1)
                return "q";

            if (host.IndexOf("google.", StringComparison.OrdinalIgnoreCase) != -1)
                return "q";

            if (host.IndexOf("bing.com", StringComparison.OrdinalIgnoreCase) != -1)
                return "q";

            if (host.IndexOf("live.com", StringComparison.OrdinalIgnoreCase) != -1)
                return "q";

            if (host.IndexOf("yahoo.com", StringComparison.OrdinalIgnoreCase) != -1)
                return "p";

            if (host.IndexOf("baidu.com", StringComparison.OrdinalIgnoreCase) != -1)
                return "wd";

            return null;
        }
    }

    /// <summary>
    /// Past session record loaded by FromArgs from slot 0. Its two times arrive as tick counts, and
    /// Platform comes before Browser in the layout.
    /// </summary>
    public class SupportSession
    {
        public string OAuthKey;
        public string OAuthInfo;
        public string OAuthWebsite;
        public string OAuthAccountID;
        public string OAuthUserID;
        public string OAuthEmail;
        public string OAuthDisplayName;
        public string OAuthGender;
        public bool OAuthAvatarIsDefault;
        public string OAuthAvatarUrl;
        public string OAuthHomePage;

        public IPData IPData;

        public int SessionId;
        public int DepartmentId;
        public DateTime BeginTime;
        public string AgentUserId;
        public string CustomerId;
        public string DisplayName;
        public DateTime ActiveTime;
        public string Email;
        public string IPAddress;
        public string Culture;

        public string Platform;
        public string Browser;

        public int AgentRating;
        public string SessionData;
        public string Question;

        public string CustomData;
        public string ProductName;
        public string ProductKey;
        public string ContextData;
        public string IPDataStr;
        public string PageTitle;
        public string PageUrl;
        public string Referrer;

        public void FromArgs(ItemArgs args)
        {
            int i = 0;

            this.SessionId = int.Parse(args[i++]);
            // The ticks make a DateTime with no kind, which ToLocalTime treats as UTC before
            // MyApp.ToClientTime is applied. int.Parse and long.Parse throw on bad text, which
            // stops the load.
            this.BeginTime = MyApp.ToClientTime(new DateTime(long.Parse(args[i++])).ToLocalTime());
            this.DepartmentId = int.Parse(args[i++]);
            this.AgentUserId = args[i++];
            this.CustomerId = args[i++];
            this.DisplayName = args[i++];
            this.ActiveTime = MyApp.ToClientTime(new DateTime(long.Parse(args[i++])).ToLocalTime());
            this.Email = args[i++];
            this.IPAddress = args[i++];
            this.Culture = args[i++];
            this.Platform = args[i++];
            this.Browser = args[i++];
            // An unparsable rating leaves AgentRating at 0.
            int.TryParse(args[i++], out this.AgentRating);

            this.SessionData = args[i++];
            this.Question = args[i++];

            this.CustomData = args[i++];
            this.ProductName = args[i++];
            this.ProductKey = args[i++];
            this.ContextData = args[i++];

            // Same counted-prefix split as ChatCustomer.FromItemArgs, but the parts and away
            // duration stay local and are dropped; only the shortening of ContextData is kept.
            var contextParts = new string[0];
            int awayDuration = -1;

            int j = this.ContextData == null ? -1 : this.ContextData.IndexOf(':');

            int n;

            if (j != -1 && int.TryParse(this.ContextData.Substring(0, j), out n) && n > 1)
            {
                string[] ss = this.ContextData.Substring(j + 1).Split('|');

                if (ss.Length >= n)
                {
                    contextParts = new string[n - 1];
                    Array.Copy(ss, contextParts, n - 1);

                    this.ContextData = string.Join("|", ss, n - 1, ss.Length - n + 1);

                    if (contextParts.Length != 0 && !int.TryParse(contextParts[0], out awayDuration))
                        awayDuration = -1;
                }
            }

            this.IPData = IPData.Parse(args[i++], this.IPAddress);
            this.PageTitle = args[i++];
            this.PageUrl = args[i++];
            this.Referrer = args[i++];

            this.OAuthKey = args[i++];
            this.OAuthInfo = args[i++];

            // Same nine-field OAuth padding as ChatCustomer; "?" is not treated specially here.
            string[] oauths = new string[9];

            if (!string.IsNullOrEmpty(this.OAuthInfo))
            {
                oauths = this.OAuthInfo.Split('|');
            }

            if (oauths.Length < 9)
            {
                var tmp = new string[9];
                Array.Copy(oauths, tmp, oauths.Length);
                oauths = tmp;
            }

            this.OAuthWebsite = oauths[0];
            this.OAuthAccountID = oauths[1];
            this.OAuthUserID = oauths[2];
            this.OAuthEmail = oauths[3];
            this.OAuthDisplayName = oauths[4];
            this.OAuthGender = oauths[5];
            this.OAuthAvatarIsDefault = (oauths[6] == "1");
            this.OAuthAvatarUrl = oauths[7];
            this.OAuthHomePage = oauths[8];

        }

        /// <summary>
        /// Host part of PageUrl, extracted the same way as ChatCustomer.CalcHostname.
        /// </summary>
        public string CalcHostname()
        {
            string url = this.PageUrl;

            if (string.IsNullOrEmpty(url))
                return null;

            int n = url.IndexOf("://");

            if (n == -1)
                return null;

            int m = url.IndexOf("/", n + 3);

            if (m == -1)
                return null;

            return url.Substring(n + 3, m - n - 3);
        }
    }

    /// <summary>
    /// Feedback entry loaded by FromArgs from slot 0. Unlike SupportSession, Browser comes before
    /// Platform, and ContextData is stored as received, without the prefix split.
    /// </summary>
    public class SupportFeedback
    {
        public string OAuthKey;
        public string OAuthInfo;
        public string OAuthWebsite;
        public string OAuthAccountID;
        public string OAuthUserID;
        public string OAuthEmail;
        public string OAuthDisplayName;
        public string OAuthGender;
        public bool OAuthAvatarIsDefault;
        public string OAuthAvatarUrl;
        public string OAuthHomePage;

        public IPData IPData;

        public int FeedbackId;
        public DateTime FbTime;
        public string CustomerId;
        public string DisplayName;
        public string Name;
        public string Email;
        public string Title;
        public string Content;

        public string Comment;
        public string CommentBy;

        public string IPAddress;
        public string Culture;
        public string Platform;
        public string Browser;
        
        public string CustomData;
        public string ProductName;
        public string ProductKey;
        public string ContextData;
        public string IPDataStr;
        public string PageTitle;
        public string PageUrl;
        public string Referrer;

        public void FromArgs(ItemArgs args)
        {
            int i = 0;

            this.FeedbackId = int.Parse(args[i++]);
            // Ticks converted with ToLocalTime only; MyApp.ToClientTime is not applied here.
            this.FbTime = new DateTime(long.Parse(args[i++])).ToLocalTime();
            this.CustomerId = args[i++];
            this.DisplayName = args[i++];
            this.Name = args[i++];
            this.Email = args[i++];
            this.Title = args[i++];
            this.Content = args[i++];
            
            this.Comment = args[i++];
            this.CommentBy = args[i++];
            
            this.IPAddress = args[i++];
            this.Culture = args[i++];
            this.Browser = args[i++];
            this.Platform = args[i++];

            this.CustomData = args[i++];
            this.ProductName = args[i++];
            this.ProductKey = args[i++];

            this.ContextData = args[i++];

            this.IPData = IPData.Parse(args[i++], this.IPAddress);
            this.PageTitle = args[i++];
            this.PageUrl = args[i++];
            this.Referrer = args[i++];
            
            this.OAuthKey = args[i++];
            this.OAuthInfo = args[i++];

            // Nine-field OAuth padding as in the other loaders.
            string[] oauths = new string[9];

            if (!string.IsNullOrEmpty(this.OAuthInfo))
            {
                oauths = this.OAuthInfo.Split('|');
            }

            if (oauths.Length < 9)
            {
                var tmp = new string[9];
                Array.Copy(oauths, tmp, oauths.Length);
                oauths = tmp;
            }

            this.OAuthWebsite = oauths[0];
            this.OAuthAccountID = oauths[1];
            this.OAuthUserID = oauths[2];
            this.OAuthEmail = oauths[3];
            this.OAuthDisplayName = oauths[4];
            this.OAuthGender = oauths[5];
            this.OAuthAvatarIsDefault = (oauths[6] == "1");
            this.OAuthAvatarUrl = oauths[7];
            this.OAuthHomePage = oauths[8];

        }
    }

    /// <summary>
    /// Palette of three-colour gradients for each kind of control area, plus a border colour.
    /// Current refers to the same instance as Gray, so changing a field of Gray also changes
    /// Current.
    /// </summary>
    public class ColorSet
    {


        public static readonly ColorSet Current;
        public static readonly ColorSet Gray;

        public Color Border;

        public Color Panel1;
        public Color Panel2;
        public Color Panel3;

        public Color Title1;
        public Color Title2;
        public Color Title3;

        public Color Toolbar1;
        public Color Toolbar2;
        public Color Toolbar3;

        public Color Menubar1;
        public Color Menubar2;
        public Color Menubar3;

        /// <summary>
        /// Uses ColorConverter, which accepts "#RRGGBB" text and throws on text it cannot convert.
        /// </summary>
        public static Color Parse(string str)
        {
            return (Color)new ColorConverter().ConvertFromString(str);
        }

        /// <summary>
        /// Runs once before first use of the type, building Gray and then pointing Current at it.
        /// </summary>
        static ColorSet()
        {
            Gray = new ColorSet();

            Gray.Border = Parse("#bbbbbb");

            Gray.Panel1 = Parse("#EEEEEE");
            Gray.Panel2 = Parse("#DDDDDD");
            Gray.Panel3 = Parse("#CCCCCC");

            Gray.Title1 = Parse("#fafafa");
            Gray.Title2 = Parse("#e4e4e5");
            Gray.Title3 = Parse("#DDDDDD");

            Gray.Toolbar1 = Parse("#FFFFFF");
            Gray.Toolbar2 = Parse("#EEEEEE");
            Gray.Toolbar3 = Parse("#EEEEEE");

            Gray.Menubar1 = Parse("#EEEEEE");
            Gray.Menubar2 = Parse("#EEEEEE");
            Gray.Menubar3 = Parse("#EEEEEE");

            Current = ColorSet.Gray;

        }

        /// <summary>
        /// Width and height are reduced by the pen width so the stroke stays inside r; the pen is
        /// disposed after drawing.
        /// </summary>
        public virtual void PaintBorder(Graphics g, Rectangle r, float width)
        {
            Pen p = new Pen(this.Border, width);
            g.DrawRectangle(p, r.Left, r.Top, r.Width - width, r.Height - width);
            p.Dispose();
        }

        /// <summary>
        /// Menubar, Toolbar and Title use their own triplets, and any other target uses the Panel
        /// colours. The upper 70% blends colour 1 into 2, and the rest blends 2 into 3.
        /// </summary>
        public virtual void Paint(Graphics g, Rectangle r, ColorTarget ctrltype)
        {
            Color c0, c1, c2;

            switch (ctrltype)
            {
                case ColorTarget.Menubar:
                    c0 = this.Menubar1;
                    c1 = this.Menubar2;
                    c2 = this.Menubar3;
                    break;

                case ColorTarget.Toolbar:
                    c0 = this.Toolbar1;
                    c1 = this.Toolbar2;
                    c2 = this.Toolbar3;
                    break;

                case ColorTarget.Title:
                    c0 = this.Title1;
                    c1 = this.Title2;
                    c2 = this.Title3;
                    break;

                default:
                    c0 = this.Panel1;
                    c1 = this.Panel2;
                    c2 = this.Panel3;
                    break;
            };

            // Truncated to an integer: a height of 25 gives 17, so the upper band is 17 pixels and
            // the lower band is 8.
            int rn = (int)(r.Height * 0.7);

            Brush bh = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Point(r.Width / 2, 0), new Point(r.Width / 2, rn), c0, c1);

            Rectangle rh = new Rectangle(r.Left, r.Top, r.Width, rn);
            g.FillRectangle(bh, rh);

            Brush bf = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Point(r.Width / 2, rn), new Point(r.Width / 2, r.Height), c1, c2);

            Rectangle rf = new Rectangle(r.Left, r.Top + rn, r.Width, r.Height - rn);
            g.FillRectangle(bf, rf);

            // Both brushes are disposed after both fills.
            bh.Dispose();
            bf.Dispose();
        }
    }
}
