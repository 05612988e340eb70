using System;
using System.Globalization;
using GalnoRas.Metadata.Formats.Raw;

/// <summary>
/// Timestamp value format implementation.
/// </summary>
internal sealed class AppleTimestampValue : BinaryPayload<DateTime>
{
    /// <summary>
    /// Base DateTime structure.
    /// </summary>
    private static readonly DateTime _baseDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Gets property type.
    /// </summary>
    public override ElementDataType PropertyType => ElementDataType.Date;

    /// <summary>
    /// Gets value from tag.
    /// </summary>
    /// <returns>
    /// Value of tag.
    /// </returns>
    public override DateTime GetSourceValue()
    {
        double rawValue = ByteConverter.ReadLong(__n821b3f7560c51130eace435a());
        // Dividing by 100 turns the stored count into 100 ns ticks, so one stored unit is one
        // nanosecond. For example, 1,000,000,000 becomes 10,000,000 ticks, one second after the
        // base date.
        rawValue = rawValue / ((double)100m);

        // The cast drops any fraction of a tick. Negative values land before 2001-01-01 UTC, and
        // results beyond the DateTime range throw ArgumentOutOfRangeException.
        return _baseDate.AddTicks((long)rawValue);
    }

    /// <summary>
    /// Provides string representation of property value.
    /// </summary>
    public override string GetIdentifier()
    {
        return GetSourceValue().ToString(CultureInfo.InvariantCulture);
    }
}
