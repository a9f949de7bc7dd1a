<%@ Page Language="C#" AutoEventWireup="false" %>
<html>
<head><title>系统提示</title></head>
<body>
<p><%= HttpUtility.HtmlEncode(Request.Params["Information"] ?? Request.Params["sStr"]) %></p>
<p><a href="Default.aspx">返回首页</a></p>
</body>
</html>
