using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

public static partial class Utility
{
    /// <summary>
    /// A mail template filled in: {Name} and {Name.Member} stand for the value of args[Name] (and its
    /// member); {#Name}...{/Name} is repeated for each item of the list args[Name], within which
    /// {Name.Member} stands for that item's member. Names not in args are left as they are.
    /// </summary>
    static string Fill(string text, Dictionary<string, object> args)
    {
        text = Regex.Replace(text, @"\{#(\w+)\}(.*?)\{/\1\}", m =>
        {
            StringBuilder items = new StringBuilder();
            foreach (object item in (IEnumerable)args[m.Groups[1].Value])
                items.Append(Fill(m.Groups[2].Value, new Dictionary<string, object> { { m.Groups[1].Value, item } }));
            return items.ToString();
        }, RegexOptions.Singleline);
        return Regex.Replace(text, @"\{(\w+)((?:\.\w+)*)\}", m =>
        {
            object value;
            if (!args.TryGetValue(m.Groups[1].Value, out value)) return m.Value;
            foreach (string member in m.Groups[2].Value.Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                if (value == null) break;
                PropertyInfo property = value.GetType().GetProperty(member);
                value = property != null ? property.GetValue(value) : value.GetType().GetField(member).GetValue(value);
            }
            return System.Convert.ToString(value);
        });
    }
}
