using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

/// <summary>
/// Supplies a content filter for a segment. Row sets, column sets and decoded images are each
/// looked up by an integer index.
/// </summary>
internal interface ISegmentSource
{
    IContentFilter GetFilter(wpc segment);

    RowSet GetRows(int index);

    RowSet GetColumns(int index);

    DecodedImage GetImage(int index);
}
