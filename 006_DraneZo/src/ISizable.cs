/*
 * Reads and writes a System.Drawing.SizeF, a float width and height, through Size and SetSize.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface ISizable
{
    System.Drawing.SizeF Size();

    void SetSize(System.Drawing.SizeF size);
}
