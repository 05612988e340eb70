/*
 * PdfObject exposing named Subtype and BaseFont values.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface ISizedCollection : PdfObject
{
INamedValue GetSubtype();
INamedValue GetBaseFont();
}
