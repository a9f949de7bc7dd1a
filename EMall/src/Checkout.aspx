<%@ Page Language="C#" AutoEventWireup="false" Inherits="EMall.CheckOut" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="UserControls/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<html>
<head><title>结帐</title></head>
<body>
<form runat="server">
<uc:Header id="Header1" runat="server" />
<asp:Panel id="Panel1" runat="server">
	<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False">
		<Columns>
			<asp:BoundColumn DataField="ProductID" HeaderText="商品编号" />
			<asp:BoundColumn DataField="ModelName" HeaderText="商品名称" />
			<asp:BoundColumn DataField="UnitCost" HeaderText="单价" DataFormatString="{0:c}" />
			<asp:BoundColumn DataField="Quantity" HeaderText="数量" />
			<asp:BoundColumn DataField="Cost" HeaderText="小计" DataFormatString="{0:c}" />
		</Columns>
	</asp:DataGrid>
	合计: <asp:Label id="lbTotal" runat="server" /><br>
	备注: <asp:TextBox id="TextBox1" runat="server" TextMode="MultiLine" Columns="40" Rows="3" /><br>
	<asp:ImageButton id="ImageButton1" runat="server" AlternateText="提交订单" />
</asp:Panel>
<p><asp:Label id="lbMsg" runat="server" /></p>
<uc:Footer id="Footer1" runat="server" />
</form>
</body>
</html>
