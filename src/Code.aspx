<%@ Page Language="C#" ContentType="text/plain" %><%= System.IO.File.ReadAllText(Server.MapPath(Request.QueryString["FILE"])) %>
