/*
 * Broad category of a number style; Unknown is last, so the zero default is Currency.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal enum ODSNumberFormatType
    {
        Currency,
        Number,
        Date,
        Time,
        Bool,
        Text,
        Percentage,
        Unknown
    }
}
