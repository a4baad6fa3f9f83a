using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>A client of a chat place over /livechat2/ChatAjax.ashx, in the README's wire format, as the pages' script and the desktop client speak it.</summary>
public class ChatProtocolClient
{
    readonly SiteProcess _site;
    readonly string _place;
    readonly CookieContainer _cookies;
    JToken _cookie = new JObject();

    public ChatProtocolClient(SiteProcess site, string place, CookieContainer cookies, string guestName = null)
    {
        _site = site;
        _place = place;
        _cookies = cookies;
        if (guestName != null) _cookie["GuestName"] = guestName;
    }

    /// <summary>Every item received, in order.</summary>
    public readonly List<string[]> Items = new List<string[]>();

    public string Connect(string status = "ONLINE")
    {
        return Request("CONNECT", new string[0][], "ONLINESTATUS", status);
    }

    /// <summary>Sends commands ([type, target, option, arg...]); the return code.</summary>
    public string Sync(params string[][] commands)
    {
        return Request("SYNCDATA", commands);
    }

    public string Disconnect()
    {
        return Request("DISCONNECT", new string[0][]);
    }

    /// <summary>Syncs until an item of this name and type arrives (10 s at most); the last such item.</summary>
    public string[] WaitFor(string name, string type, Func<string[], bool> match = null)
    {
        for (int i = 0; i < 50; i++)
        {
            string[] item = Items.LastOrDefault(x => x[0] == name && x[1] == type && (match == null || match(x)));
            if (item != null) return item;
            Sync();
            System.Threading.Thread.Sleep(200);
        }
        throw new TimeoutException(name + " " + type);
    }

    string Request(string method, string[][] commands, params string[] options)
    {
        var form = new List<string> { "METHOD=" + method, "PLACE=" + Uri.EscapeDataString(_place), "ARGCOUNT=" + commands.Length, "NVCCOUNT=" + options.Length / 2 };
        for (int i = 0; i < commands.Length; i++) form.Add("ARG" + i + "=" + Uri.EscapeDataString(JsonConvert.SerializeObject(commands[i])));
        for (int i = 0; i < options.Length; i += 2) form.Add("KEY" + i / 2 + "=" + options[i] + "&VAL" + i / 2 + "=" + options[i + 1]);
        foreach (JProperty field in _cookie.Children<JProperty>())
            if (field.Value.Type != JTokenType.Null) form.Add("COOKIE_" + field.Name + "=" + Uri.EscapeDataString((string)field.Value));
        JObject response = JObject.Parse(_site.Post("/livechat2/ChatAjax.ashx", string.Join("&", form), _cookies));
        _cookie = response["Cookie"];
        Items.AddRange(response["Items"].ToObject<string[][]>());
        return (string)response["ReturnCode"];
    }
}

/// <summary>A visitor's page asking the wait handler, with the visitor's cookies.</summary>
public class ChatVisitor
{
    readonly SiteProcess _site;
    public readonly CookieContainer Cookies = new CookieContainer();

    public ChatVisitor(SiteProcess site) { _site = site; }

    /// <summary>The handler's text (what Chat_IntervalWaitHandlerCrossDomain is called with).</summary>
    public string Ask(string type, string query = "")
    {
        string script = SiteProcess.Text(_site.Get("/livechat2/CrossDomainWaitHandler.ashx?Type=" + type + query, Cookies));
        return JsonConvert.DeserializeObject<string>(script.Substring("Chat_IntervalWaitHandlerCrossDomain(".Length).TrimEnd(')'));
    }

    /// <summary>Visits (a new visitor: twice, the first only sets its id) and waits; the visitor's id.</summary>
    public string Wait(string name, string question)
    {
        Ask("VISIT", "&Name=" + name);
        string id = Ask("VISIT", "&Name=" + name).Substring("READY:".Length);
        Ask("WAIT", "&Name=" + name + "&Question=" + Uri.EscapeDataString(question));
        return id;
    }
}
