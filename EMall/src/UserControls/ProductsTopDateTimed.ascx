<%@ Control Language="C#" AutoEventWireup="false" Inherits="EMall.UserControls.ProductsTopDateTimed" %>
<b><%= sMsg %>最新商品</b>
<asp:DataList id="DataList1" runat="server">
	<ItemTemplate><%# Container.ItemIndex + 1 %>. <a href='Product.aspx?ProductID=<%# DataBinder.Eval(Container.DataItem, "ID") %>'><%# DataBinder.Eval(Container.DataItem, "ModelName") %></a></ItemTemplate>
</asp:DataList>
<a href="ProductsTop.aspx?OrderBy=DateTimed">更多...</a>
