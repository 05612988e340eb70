<%@ Page Language="C#" AutoEventWireup="false" Inherits="Aspose.Excel.Web.Demos.VisualBasic.WebForm1" %>
<%@ Register TagPrefix="ew" Namespace="Aspose.Excel.Web" Assembly="Aspose.Excel.Web" %>
<!DOCTYPE html>
<html>
<head><title>ExcelWeb demo</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True">
    <asp:ListItem Value="Standard">Standard</asp:ListItem>
    <asp:ListItem Value="Colorful1">Colorful 1</asp:ListItem>
    <asp:ListItem Value="Colorful2">Colorful 2</asp:ListItem>
    <asp:ListItem Value="Professional1">Professional 1</asp:ListItem>
    <asp:ListItem Value="Professional2">Professional 2</asp:ListItem>
    <asp:ListItem Value="Traditional1">Traditional 1</asp:ListItem>
  </asp:DropDownList>
  <asp:CheckBox id="CheckBox1" runat="server" AutoPostBack="True" Text="Edit mode" />
  <asp:Button id="Button1" runat="server" Text="Import List.xls" />
  <asp:Button id="Button2" runat="server" Text="Import Categories" />
  <asp:Button id="Button3" runat="server" Text="Order form" />
  <ew:ExcelWeb id="ExcelWeb1" runat="server" Width="700px" />
</form>
</body>
</html>
