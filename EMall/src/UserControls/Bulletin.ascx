<%@ Control Language="C#" AutoEventWireup="false" Inherits="EMall.UserControls.Bulletin" %>
<%@ Register TagPrefix="elri" Namespace="ElriRel.WebControls" Assembly="ElriRel.WebControls" %>
<b>站内新闻</b>
<elri:DisPage id="DisPage1" runat="server" PageSize="3" TitleState="Bottom">
	<DataTemplate>
		<asp:DataList id="DataList1" runat="server">
			<ItemTemplate><%# pub.GetSubString((string)DataBinder.Eval(Container.DataItem, "Title"), 14) %> <small><%# pub.CheckDate((DateTime)DataBinder.Eval(Container.DataItem, "DateTimed")) %></small></ItemTemplate>
		</asp:DataList>
	</DataTemplate>
</elri:DisPage>
