<%@ Control Language="C#" AutoEventWireup="false" Inherits="EMall.UserControls.SiteInfo" %>
<b><asp:Label id="lbMsg" runat="server" /></b>
