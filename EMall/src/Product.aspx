<%@ Page Language="C#" AutoEventWireup="false" Inherits="EMall.Product" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="UserControls/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<html>
<head><title>商品明细</title></head>
<body>
<form runat="server">
<uc:Header id="Header1" runat="server" />
<asp:Label id="lbMsg" runat="server" />
<asp:DataList id="DataList1" runat="server">
	<ItemTemplate>
		<h3><%# DataBinder.Eval(Container.DataItem, "ModelName") %></h3>
		货号: <%# DataBinder.Eval(Container.DataItem, "ModelNumber") %><br>
		类别: <%# DataBinder.Eval(Container.DataItem, "CategoryName") %><br>
		厂商: <%# DataBinder.Eval(Container.DataItem, "Vendor") %><br>
		单价: <%# DataBinder.Eval(Container.DataItem, "UnitCost", "{0:c}") %><br>
		点击: <span class="clicks"><%# DataBinder.Eval(Container.DataItem, "Clicks") %></span><br>
		<p><%# DataBinder.Eval(Container.DataItem, "Description") %></p>
		<a href='AddToCart.aspx?ProductID=<%# DataBinder.Eval(Container.DataItem, "ID") %>'>放入购物车</a>
	</ItemTemplate>
</asp:DataList>
<uc:Footer id="Footer1" runat="server" />
</form>
</body>
</html>
