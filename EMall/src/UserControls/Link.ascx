<%@ Control Language="C#" AutoEventWireup="false" Inherits="EMall.UserControls.Link" %>
<b>合作厂商</b>
<asp:DataList id="DataList1" runat="server">
	<ItemTemplate><a href='<%# DataBinder.Eval(Container.DataItem, "URL") %>'><%# DataBinder.Eval(Container.DataItem, "Name") %></a></ItemTemplate>
</asp:DataList>
<b>友情链接</b>
<asp:DataList id="Datalist2" runat="server">
	<ItemTemplate><a href='<%# DataBinder.Eval(Container.DataItem, "URL") %>'><%# DataBinder.Eval(Container.DataItem, "Name") %></a></ItemTemplate>
</asp:DataList>
