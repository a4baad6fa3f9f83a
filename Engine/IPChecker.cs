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
