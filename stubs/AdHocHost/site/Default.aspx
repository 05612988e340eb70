<%@ Page Language="C#" AutoEventWireup="false" Inherits="AdHocHost.DefaultPage" %>
<%@ Register TagPrefix="ah" Namespace="Aspose.AdHoc" Assembly="Aspose.AdHoc" %>
<!DOCTYPE html>
<html>
<head><title>Query wizard host</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <ah:AdHoc id="AdHoc1" runat="server" />
  <p>SQL: <asp:Label id="Sql" runat="server" /></p>
  <p>Filter: <asp:Label id="Readable" runat="server" /></p>
  <asp:GridView id="Result" runat="server" />
</form>
</body>
</html>
