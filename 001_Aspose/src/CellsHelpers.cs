/*
 * Static helpers that build CellsException instances, forward font settings to TextBodyReader, and
 * write decimal or DateTimeOffset values into a CellRecord4.
 */
using System;
using System.Globalization;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

internal sealed class CellsHelpers
{
    public static CellsException CreateCellsException(ExceptionType type, string message)
    {
        return new CellsException(type, message);
    }

    public static CellsException CreateCellsExceptionWithInner(ExceptionType type, string message, Exception inner)
    {
        return new CellsException(type, message, inner);
    }

    internal static void ApplyFontSettings(FontTarget target, FontSettingCollection settings)
    {
        TextBodyReader.ReadRunProperties(target, settings);
    }

    /// <summary>
    /// Returns false and writes nothing for any value that is neither a decimal nor a
    /// DateTimeOffset.
    /// </summary>
    internal static bool TryWriteNumeric(CellRecord4 record, TypeCode typeCode, object value, bool flag)
    {
        if (typeCode == TypeCode.Decimal)
        {
            // Invariant culture keeps '.' as the decimal separator, e.g. 1234.5m becomes "1234.5"
            // whatever the current culture is.
            NumberCodec2.SetParsedValue(((decimal)value).ToString(CultureInfo.InvariantCulture), record);
            return true;
        }
        if (value is DateTimeOffset)
        {
            // Only the DateTime part is stored; the offset is dropped.
            record.SetValue(TypeCode.DateTime, ((DateTimeOffset)value).DateTime, flag);
            return true;
        }
        return false;
    }
}
