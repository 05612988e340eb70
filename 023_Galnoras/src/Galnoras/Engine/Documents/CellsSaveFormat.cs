/*
 * Spreadsheet save formats with explicit gaps: Excel97To2003 is 5, TabDelimited 11, Jpeg and Jpg
 * both 17, Unknown 255.
 */
namespace Galnoras.Engine.Documents
{
    public enum CellsSaveFormat
    {
        Auto = 0,

        CSV,

        Excel97To2003 = 5,

        Xlsx,

        Xlsm,

        TabDelimited = 11,

        Html,
        
        Pdf,
        
        ODS,
        
        SpreadsheetML,
        
        Xlsb,

        Jpeg,

        Jpg = 17,

        Unknown = 255
    }
}
