using System;

namespace SydeLio
{
    /// <summary>
    /// The IP rule expressions: items joined by "|" (or), each an address, a prefix ending in a dot
    /// ("192." is 192.*.*.*), a range "from-to", parts of which may be "*"; a leading "!" excludes.
    /// </summary>
    public static class IPChecker
    {
        /// <summary>Throws FormatException when the expression is not such a list.</summary>
        public static void TestIPList(string expression)
        {
            if (string.IsNullOrEmpty(expression)) throw new FormatException("The IP list is empty.");
            foreach (string item in expression.Split('|'))
            {
                string text = item.Trim();
                if (text.StartsWith("!")) text = text.Substring(1);
                string[] ends = text.Split('-');
                if (ends.Length > 2) throw new FormatException("'" + item + "' is not an IP range.");
                foreach (string end in ends) TestPattern(end.Trim(), item);
            }
        }

        /// <summary>Does the list hold the address (an X-Forwarded-For list: its first)? An excluding item wins.</summary>
        public static bool IsMatch(string expression, string ip)
        {
            uint address;
            if (string.IsNullOrEmpty(expression) || !TryParse((ip ?? "").Split(',')[0].Trim(), '0', out address)) return false;
            bool match = false;
            foreach (string item in expression.Split('|'))
            {
                string text = item.Trim();
                bool exclude = text.StartsWith("!");
                string[] ends = (exclude ? text.Substring(1) : text).Split('-');
                uint low, high;
                if (!TryParse(ends[0].Trim(), '0', out low) || !TryParse(ends[ends.Length - 1].Trim(), '9', out high)) continue;
                if (address < low || address > high) continue;
                if (exclude) return false;
                match = true;
            }
            return match;
        }

        /// <summary>An address or pattern as a number: "*" and the parts a prefix leaves out are 0 (fill '0') or 255 (fill '9').</summary>
        static bool TryParse(string pattern, char fill, out uint value)
        {
            value = 0;
            string[] parts = pattern.Split('.');
            if (parts.Length > 4) return false;
            for (int i = 0; i < 4; i++)
            {
                int part;
                if (i >= parts.Length || parts[i] == "" || parts[i] == "*") part = fill == '0' ? 0 : 255;
                else if (!int.TryParse(parts[i], System.Globalization.NumberStyles.None, null, out part) || part > 255) return false;
                value = (value << 8) | (uint)part;
            }
            return true;
        }

        static void TestPattern(string pattern, string item)
        {
            string[] parts = pattern.Split('.');
            bool prefix = parts.Length < 4 && parts[parts.Length - 1] == "";
            int count = prefix ? parts.Length - 1 : parts.Length;
            if (count == 0 || (!prefix && count != 4))
                throw new FormatException("'" + item + "' is not an IP address.");
            for (int i = 0; i < count; i++)
            {
                int value;
                if (parts[i] != "*" && !(parts[i].Length <= 3 && int.TryParse(parts[i], System.Globalization.NumberStyles.None, null, out value) && value <= 255))
                    throw new FormatException("'" + item + "' is not an IP address.");
            }
        }
    }
}
