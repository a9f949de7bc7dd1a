<%@ Page Language="C#" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="UserControls/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Bulletin" Src="UserControls/Bulletin.ascx" %>
<%@ Register TagPrefix="uc" TagName="Commend" Src="UserControls/Commend.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProductsClicksSaleTop" Src="UserControls/ProductsClicksSaleTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProductsTopDateTimed" Src="UserControls/ProductsTopDateTimed.ascx" %>
<%@ Register TagPrefix="uc" TagName="Link" Src="UserControls/Link.ascx" %>
<%@ Register TagPrefix="uc" TagName="SiteInfo" Src="UserControls/SiteInfo.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<html>
<head><title>首页</title></head>
<body>
<form runat="server">
<uc:Header id="Header1" runat="server" />
<table width="100%">
<tr valign="top">
	<td width="25%"><uc:Bulletin id="Bulletin1" runat="server" /></td>
	<td width="45%"><uc:Commend id="Commend1" runat="server" /></td>
	<td width="30%"><uc:ProductsClicksSaleTop id="ProductsClicksSaleTop1" runat="server" />
		<uc:ProductsTopDateTimed id="ProductsTopDateTimed1" runat="server" /></td>
</tr>
<tr valign="top">
	<td colspan="2"><uc:Link id="Link1" runat="server" /></td>
	<td><uc:SiteInfo id="SiteInfo1" runat="server" /></td>
</tr>
</table>
<uc:Footer id="Footer1" runat="server" />
</form>
</body>
</html>
