<%@ Control Language="C#" AutoEventWireup="false" Inherits="EMall.UserControls.Header" %>
<style>a.selected { font-weight: bold; background-color: #FFCC66; }</style>
<div class="header">
<asp:DataList id="Datalist1" runat="server" RepeatDirection="Horizontal">
	<ItemTemplate><a href='<%# DataBinder.Eval(Container.DataItem, "URL") %>'><%# DataBinder.Eval(Container.DataItem, "Name") %></a></ItemTemplate>
</asp:DataList>
<asp:TextBox id="TextBox1" runat="server" Columns="40" />
<asp:Button id="Button1" runat="server" Text="搜索" />
<asp:DataList id="Datalist3" runat="server" RepeatDirection="Horizontal">
	<ItemTemplate><a href='SearchProducts.aspx?CategoryID=<%# DataBinder.Eval(Container.DataItem, "ID") %>&amp;CategoryName=<%# Server.UrlEncode((string)DataBinder.Eval(Container.DataItem, "Name")) %>&amp;SelectedID=<%# Container.ItemIndex %>' class='<%# Container.ItemIndex.ToString() == Request.Params["SelectedID"] ? "selected" : "" %>'><%# DataBinder.Eval(Container.DataItem, "Name") %></a></ItemTemplate>
</asp:DataList>
</div>
