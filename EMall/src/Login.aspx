<%@ Page Language="C#" AutoEventWireup="false" Inherits="EMall.Login" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="UserControls/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<html>
<head><title>登录</title></head>
<body>
<form runat="server">
<uc:Header id="Header1" runat="server" />
Email: <asp:TextBox id="txtEmail" runat="server" /><br>
密码: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" /><br>
<asp:Button id="Button1" runat="server" Text="登录" />
<p><asp:Label id="lbMsg" runat="server" /></p>
<uc:Footer id="Footer1" runat="server" />
</form>
</body>
</html>
