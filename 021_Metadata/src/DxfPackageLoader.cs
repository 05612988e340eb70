/*
 * Checks the stream's detected format against a fixed set and, on a match, wraps the stream in a
 * DxfRootPackage; otherwise it returns null.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Cad;
using GalnoRas.Metadata.Options;
using System;
using System.IO;

internal sealed class DxfPackageLoader : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()=> FileFormat.Dxf;

    protected override RootMetadataPackage LoadPackage(Stream s,LoadOptions o)
    {
        var format = ZenviNor.Image.GetFileFormat(s);

        try
        {
            // Any of twelve numeric format codes is accepted; every other detected format gets
            // null.
            if (format == (ZenviNor.FileFormat)65575 || format == (ZenviNor.FileFormat)65576 || format == (ZenviNor.FileFormat)65577 || format == (ZenviNor.FileFormat)65578 ||
                format == (ZenviNor.FileFormat)65579 || format == (ZenviNor.FileFormat)65571 || format == (ZenviNor.FileFormat)65562 || format == (ZenviNor.FileFormat)65563 ||
                format == (ZenviNor.FileFormat)65564 || format == (ZenviNor.FileFormat)65572 || format == (ZenviNor.FileFormat)65573 || format == (ZenviNor.FileFormat)65574)
            {
                return new DxfRootPackage(s);
            }
            return null;
        }
        catch (Exception ex)
        {
            // A failure while building the package is printed and yields null, the same result as
            // an unmatched format.
            Console.WriteLine(ex);
            return null;
        }
    }
}
