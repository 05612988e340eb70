/*
 * A typed conversion job from XLSX to PDF, built from either a file path or a stream, with an
 * optional action applied to the load options. The load options it creates fix the format to XLSX,
 * and the convert options are left at their PDF defaults.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.IO;

internal sealed class SpreadsheetToPdfConverter2:TypedConversionJob<SpreadsheetLoadOptions,PdfConvertOptions>
{
public SpreadsheetToPdfConverter2(string filePath,Action<SpreadsheetLoadOptions>loadOptionsFunc=null)

:base(SpreadsheetFileType.Xlsx,PdfFileType.Pdf,filePath,loadOptionsFunc)
{
}

public SpreadsheetToPdfConverter2(Stream stream,Action<SpreadsheetLoadOptions>loadOptionsFunc=null)

:base(SpreadsheetFileType.Xlsx,PdfFileType.Pdf,stream,loadOptionsFunc,false)
{
}

protected internal override SpreadsheetLoadOptions CreateLoadOptions()
{
     return new SpreadsheetLoadOptions{Format=SpreadsheetFileType.Xlsx};
   }
protected internal override PdfConvertOptions CreateConvertOptions()
{
 return new PdfConvertOptions();
}
}
