<%@ Application Inherits="Aspose.Excel.Web.Demos.VisualBasic.Global" %>
