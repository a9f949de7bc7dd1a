<%@ Control Language="C#" AutoEventWireup="false" Inherits="EMall.UserControls.Commend" %>
<%@ Register TagPrefix="elri" Namespace="ElriRel.WebControls" Assembly="ElriRel.WebControls" %>
<b>推荐商品</b> <asp:Label id="lbMsg" runat="server" />
<elri:DisPage id="DisPage1" runat="server" PageSize="3" TitleState="Bottom">
	<DataTemplate>
		<asp:DataList id="DataList1" runat="server">
			<ItemTemplate><a href='Product.aspx?ProductID=<%# DataBinder.Eval(Container.DataItem, "ID") %>'><%# DataBinder.Eval(Container.DataItem, "ModelName") %></a>
				<%# DataBinder.Eval(Container.DataItem, "UnitCost", "{0:c}") %>
				<a href='AddToCart.aspx?ProductID=<%# DataBinder.Eval(Container.DataItem, "ID") %>'>放入购物车</a></ItemTemplate>
		</asp:DataList>
	</DataTemplate>
</elri:DisPage>
