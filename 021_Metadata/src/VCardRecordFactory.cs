/*
 * Turns one vCard content line into a typed record. CreateRecord gets the content types allowed
 * for the parameter name. For each type that has a builder, it normalizes the line through the
 * PropertyMapper and passes it, with the mapper's shared value state, to that builder. Any failure
 * ends in a custom record that holds the raw line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalnoRas.Metadata.Formats.BusinessCard;

internal static class VCardRecordFactory
{
    /// <summary>
    /// Exact patterns that ParseDateTimeRecord tries in invariant culture; a line matching none of
    /// them becomes a text record.
    /// </summary>
    private static readonly string[] _dateTimeFormatsLine =
    {
        StringTable.GetTagName(-510280451),
        StringTable.GetTagName(-510280492),
        StringTable.GetTagName(-510280531),
        StringTable.GetTagName(-510280570),
        StringTable.GetTagName(-510280607),
        StringTable.GetTagName(-510280578),
        StringTable.GetTagName(-510280613),
        StringTable.GetTagName(-510267809)
    };

    /// <summary>
    /// Content types without an entry are skipped, and Agent lines become plain text records.
    /// </summary>
    private static readonly Dictionary<VCardContentType, RecordBuilder> _parsers = new Dictionary<VCardContentType, RecordBuilder>
    {
        { VCardContentType.Text, ParseTextRecord },
        { VCardContentType.DateTime, ParseDateTimeRecord },
        { VCardContentType.Binary, ParseBinaryRecord },
        { VCardContentType.Agent, ParseTextRecord },
        { VCardContentType.Custom, ParseCustomRecord }
    };

    public static VCardAgentRecord CreateAgentRecord(string content, VCardCard card)
    {
        return new VCardAgentRecord(content, card);
    }

    public static VCardRecord CreateRecord(string paramName, string contentLine, PropertyMapper mapper)
    {
        try
        {
            var contentTypes = VCardContentTypes.GetContentTypes(paramName);
            // Each builder returns a non-null record, so the first content type with a builder
            // decides the result.
            foreach (var contentType in contentTypes)
            {
                if (!_parsers.TryGetValue(contentType, out var parser))
                    continue;

                var content = mapper.NormalizeValue(paramName, contentType, contentLine);
                var record = parser(content, mapper.state);
                if (record != null)
                    return record;
            }
        }
        catch
        {
        }

        // Reached when no type has a builder or something throws, such as invalid Base64 in
        // ParseBinaryRecord; the try spans the loop, so an exception skips the remaining types.
        return ParseCustomRecord(contentLine, mapper.state);
    }

    private static VCardRecord ParseCustomRecord(string contentLine, PropertyMapper.ValueState state)
    {
        var record = new VCardCustomRecord(state.GetParam(), contentLine);
        return record;
    }

    private static VCardRecord ParseTextRecord(string contentLine, PropertyMapper.ValueState state)
    {
        var record = new VCardTextRecord(state.GetParam(), contentLine);
        return record;
    }

    private static VCardRecord ParseDateTimeRecord(string contentLine, PropertyMapper.ValueState state)
    {
        // AdjustToUniversal converts a parsed value that carries an offset to UTC.
        if (DateTime.TryParseExact(contentLine, _dateTimeFormatsLine, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var date))
        {
            var record = new VCardDateTimeRecord(state.GetParam(), date);
            return record;
        }

        return ParseTextRecord(contentLine, state);
    }

    private static VCardRecord ParseBinaryRecord(string contentLine, PropertyMapper.ValueState state)
    {
        // Unless the shared state marks the value as Base64, the line is kept as text instead of
        // being decoded.
        if (!state.IsBase64())
            return ParseTextRecord(contentLine, state);

        var bytes = Convert.FromBase64String(contentLine);
        return new VCardBinaryRecord(state.GetParam(), bytes);
    }

    private delegate VCardRecord RecordBuilder(string content, PropertyMapper.ValueState state);
}
