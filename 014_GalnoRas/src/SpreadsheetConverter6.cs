using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class SpreadsheetConverter6 : ConverterFactoryBase
{
    private static bool _fontsSet;

    public static readonly System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanLoad = new GalnoRas.Conversion.FileTypes.FileType[13]
    {
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xls,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsx,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsm,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsb,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Ods,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Ots,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xltx,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xltm,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlt,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlam,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Fods,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Sxc,
        GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Numbers
    };

    private static readonly object FontsSetLock = new object();

    private SpreadsheetConverter6(GalnoRas.Conversion.ConverterSettings settings) : base(settings, typeof(ExcelDocumentLoader))
    {
    }

    private static void RegisterFonts(System.Collections.Generic.List<string> fonts)
    {
        lock (FontsSetLock)
        {
            if (!_fontsSet)
            {
                try
                {
                    FontLoader.RegisterCellsFonts(fonts);
                    _fontsSet = true;
                }
                catch
                {
                    // Ignore errors setting folder
                }
            }
        }
    }

    public static SpreadsheetConverter6 Create(GalnoRas.Conversion.ConverterSettings settings)
    {
        RegisterFonts(settings.FontDirectories);
        return new SpreadsheetConverter6(settings);
    }
}
