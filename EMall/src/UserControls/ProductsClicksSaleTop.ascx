<%@ Control Language="C#" AutoEventWireup="false" Inherits="EMall.UserControls.ProductsClicksSaleTop" %>
<b><%= sMsg %>商品点击排行</b>
<asp:DataList id="DataList1" runat="server">
	<ItemTemplate><%# Container.ItemIndex + 1 %>. <a href='Product.aspx?ProductID=<%# DataBinder.Eval(Container.DataItem, "ID") %>'><%# DataBinder.Eval(Container.DataItem, "ModelName") %></a></ItemTemplate>
</asp:DataList>
<a href="ProductsTop.aspx?OrderBy=Clicks">更多...</a>
<br><b><%= sMsg %>商品销售排行</b>
<asp:DataList id="Datalist2" runat="server">
	<ItemTemplate><%# Container.ItemIndex + 1 %>. <a href='Product.aspx?ProductID=<%# DataBinder.Eval(Container.DataItem, "ID") %>'><%# DataBinder.Eval(Container.DataItem, "ModelName") %></a></ItemTemplate>
</asp:DataList>
<a href="ProductsTop.aspx?OrderBy=Sales">更多...</a>
