/*
 * Exports one support chat session as a downloadable HTML file, after checking that the caller has
 * agent permission. It loads the session's messages, record and comment by the numeric sessionid
 * query value. It replaces the session's agent id with that agent's display name when one matches.
 * It then renders panel_1 into a minimal HTML page and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

public partial class webconsole_aspx_sessionitem : System.Web.UI.Page
{
  private SydeLioPortal _portal =null;
  private SydeLio.SupportSession _session=null;
  private SydeLio.ChatMsgData [] _msgs=null;
  private string _comment=null;
  protected override void OnLoad(EventArgs e) {

    base.OnLoad(e);
    SubsiteUtility.DemandAgentPermission ( Context);
    Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

    int nSessionId=0;

    // int.Parse throws if sessionid is missing or not numeric.
    nSessionId=int.Parse (Request.QueryString["sessionid"]);


    using(SydeLioDataProvider provider=new SydeLioDataProvider())
    {
      _msgs=provider.LoadSessionMessages (nSessionId);
      _session=provider.SelectSession (nSessionId.ToString ());
      _comment=provider.GetSessionComment (nSessionId);
      //reverse the msgs
      System.Array.Reverse ( _msgs );
      Dictionary<string,string> hashTableAgent= new Dictionary<string,string>();
      SydeLioAgent[] agents= provider.GetAllAgents();
      foreach(SydeLioAgent agent in agents) 
      {
        // Keys are "user:" plus UserId; if two agents produce the same key, the later one
        // overwrites the earlier.
        hashTableAgent[ "user:"+agent.UserId]= agent.DisplayName;
      }
      try 
      {
        // When no key matches the lowercased id, the empty catch swallows the KeyNotFoundException
        // and AgentUserId keeps its raw value.
        _session.AgentUserId=hashTableAgent[_session.AgentUserId.ToLower ()];
      }
      catch { }
    }

     
    //export to html file
    {
      StringBuilder sb=new StringBuilder ();
      using(StringWriter sw=new StringWriter (sb) )
      {
        using(HtmlTextWriter htmlTW = new HtmlTextWriter(sw))
        {
          // Renders into the buffer before Response.Clear, so only this panel's markup reaches the
          // download.
          panel_1.RenderControl (htmlTW);

          Response.Clear();     
          Response.AppendHeader("content-disposition", "attachment; filename=chatsession_"+nSessionId+".html");
          Response.ContentType = "application/octet-stream";

          Response.Write("<!DOCTYPE html>\r\n<html>\r\n<head></head>\r\n<body style='padding:10px;'>\r\n"+ sb.ToString()+ "\r\n</body>\r\n</html>");


          Response.Flush();
          // Ends the request so the normal page output never follows the attachment.
          Response.End();
        }
      }
    }
  }
  protected override void OnPreRender(EventArgs e)
  {
    base.OnPreRender (e);

  }

  public string GetRating(int rate){
    string[] item={ "", 
           "Very Bad", 
           "Bad", 
           "Normal",
		       "Good", 
           "Very Good" };
		// For example, rate 4 gives "Good" and 0 gives an empty string; values outside 0–5 throw
		// IndexOutOfRangeException.
		return item[rate]; 
  }

}
