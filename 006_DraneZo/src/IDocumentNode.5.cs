/*
 * Extends the visual element, PdfObject and PdfContext interfaces with three accessors: a workbook
 * context, a header layer item and an ssq sheet.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IDocumentNode : IVisualElement, PdfObject, PdfContext
{
    IWorkbookContext GetWorkbook();

    ILayerItem GetHeader();

    ssq GetSheet();
}
