<%@ Control Language="C#" AutoEventWireup="false" Inherits="EMall.Footer" %>
<hr><div class="footer">&copy; <asp:Label id="Label1" runat="server" /></div>
