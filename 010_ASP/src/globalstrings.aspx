<%@ Page Language="C#" AutoEventWireup="true" CodeFile="globalstrings.aspx.cs" Inherits="globalstrings" %>
<%@ Import Namespace="System.Collections.Specialized" %>
<%@ Import Namespace="SydeLio" %>
<html runat="server" visible="false">
	<head runat="server"></head>
</html>


//<%= HttpUtility.JavaScriptStringEncode(this.Context.Request.QueryString["culture"]) %>

var __cc_strings={

<% NameValueCollection values = strs.GetValues(); foreach (string key in values.Keys) { %><%= ChatWebUtility.EncodeJScriptString(key) %>:<%= ChatWebUtility.EncodeJScriptString(values[key]) %>
,
<% } %>

"__end":"__end"
};


var __en_strings={

<% NameValueCollection enValues = enstrs.GetValues(); foreach (string key in enValues.Keys) { %><%= ChatWebUtility.EncodeJScriptString(key) %>:<%= ChatWebUtility.EncodeJScriptString(enValues[key]) %>
,
<% } %>

"__end":"__end"
};
