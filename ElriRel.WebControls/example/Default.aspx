<%@ Page Language="C#" %>
<%@ Register TagPrefix="elri" Namespace="ElriRel.WebControls" Assembly="ElriRel.WebControls" %>
<script runat="server">
	// DisPage runs its own SqlString on its ConnectionString; later pages query again.
	void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
			DisPage1.Open();
	}
</script>
<html>
<head><title>DisPage example</title></head>
<body>
<form runat="server">
<elri:DisPage id="DisPage1" runat="server" PageSize="5" TitleState="Top"
	ConnectionString="<%$ AppSettings:Conn %>"
	SqlString="SELECT ModelNumber, ModelName, UnitCost FROM dbo.Products ORDER BY ID">
	<DataTemplate>
		<asp:DataList id="DataList1" runat="server">
			<ItemTemplate><%# Eval("ModelNumber") %> <%# Eval("ModelName") %> <%# Eval("UnitCost") %></ItemTemplate>
		</asp:DataList>
	</DataTemplate>
</elri:DisPage>
</form>
</body>
</html>
