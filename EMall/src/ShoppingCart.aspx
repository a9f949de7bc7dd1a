<%@ Page Language="C#" AutoEventWireup="false" Inherits="EMall.ShoppingCart" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="UserControls/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<html>
<head><title>购物车</title></head>
<body>
<form runat="server">
<uc:Header id="Header1" runat="server" />
<p><asp:Label id="lbMsg" runat="server" /></p>
<asp:Panel id="Panel1" runat="server">
	<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="Quantity">
		<Columns>
			<asp:TemplateColumn HeaderText="删除">
				<ItemTemplate><asp:CheckBox id="cbRemove" runat="server" /></ItemTemplate>
			</asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="商品编号">
				<ItemTemplate><asp:Label id="lbProductID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ProductID") %>' /></ItemTemplate>
			</asp:TemplateColumn>
			<asp:BoundColumn DataField="ModelName" HeaderText="商品名称" />
			<asp:BoundColumn DataField="UnitCost" HeaderText="单价" DataFormatString="{0:c}" />
			<asp:TemplateColumn HeaderText="数量">
				<ItemTemplate><asp:TextBox id="txtQuantity" runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "Quantity") %>' /></ItemTemplate>
			</asp:TemplateColumn>
			<asp:BoundColumn DataField="Cost" HeaderText="小计" DataFormatString="{0:c}" />
		</Columns>
	</asp:DataGrid>
	合计: <asp:Label id="lbTotal" runat="server" />
	<asp:Button id="Button1" runat="server" Text="全部选中" />
	<asp:Button id="Button2" runat="server" Text="全部取消" />
	<asp:ImageButton id="ImageButton1" runat="server" AlternateText="更新购物车" />
</asp:Panel>
<asp:ImageButton id="ImageButton2" runat="server" AlternateText="结帐" />
<uc:Footer id="Footer1" runat="server" />
</form>
</body>
</html>
