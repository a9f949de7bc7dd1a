<%@ Page Language="C#" AutoEventWireup="false" Inherits="EMall.ProductsTop" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="UserControls/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<%@ Register TagPrefix="elri" Namespace="ElriRel.WebControls" Assembly="ElriRel.WebControls" %>
<html>
<head><title>商品排行</title></head>
<body>
<form runat="server">
<uc:Header id="Header1" runat="server" />
<asp:Label id="lbMsg" runat="server" />
<elri:DisPage id="DisPage1" runat="server" PageSize="2">
	<DataTemplate>
		<asp:DataList id="DataList1" runat="server">
			<ItemTemplate><a href='Product.aspx?ProductID=<%# DataBinder.Eval(Container.DataItem, "ID") %>'><%# DataBinder.Eval(Container.DataItem, "ModelName") %></a>
				货号: <%# DataBinder.Eval(Container.DataItem, "ModelNumber") %>
				类别: <%# DataBinder.Eval(Container.DataItem, "CategoryName") %>
				厂商: <%# DataBinder.Eval(Container.DataItem, "Vendor") %>
				单价: <%# DataBinder.Eval(Container.DataItem, "UnitCost", "{0:c}") %>
				<a href='AddToCart.aspx?ProductID=<%# DataBinder.Eval(Container.DataItem, "ID") %>'>放入购物车</a></ItemTemplate>
		</asp:DataList>
	</DataTemplate>
</elri:DisPage>
<uc:Footer id="Footer1" runat="server" />
</form>
</body>
</html>
