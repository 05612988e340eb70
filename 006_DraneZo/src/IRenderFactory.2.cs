/*
 * Factory for a path transform, a layout provider, a text encoding source and a font byte stream.
 * The layout and encoding factory methods both take a comparer.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IRenderFactory
{
    IPathTransform CreateTransform(rez options);

    ILayoutProvider CreateLayout(IComparerBase comparer, pmm settings);

    ITextEncodingSource CreateEncoding(IComparerBase comparer);

    IByteSource3 CreateFontStream(vho font, CompositeFontProgram program);
}
