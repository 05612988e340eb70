/*
 * Maps each comparison operator to two strings, a status text and a status label, through the
 * shared string decoder. Both methods switch over the same operator values and throw
 * InvalidOperationException for anything else, so a new operator has to be added to both switches
 * to be accepted by either.
 */
using System;

internal static class MessageCatalog
{
    internal static string GetStatusText(ImageFormat5 operatorVal)
    {
        switch (operatorVal)
        {
        default:
            throw new InvalidOperationException(StringDecoder2.GetString(1580722559));
        case ImageFormat5.GreaterThan:
            return StringDecoder2.GetString(1580723841);
        case ImageFormat5.LessThan:
            return StringDecoder2.GetString(1580723857);
        case ImageFormat5.Equal:
            return StringDecoder2.GetString(1580723872);
        case ImageFormat5.Unequal:
            return StringDecoder2.GetString(1580723888);
        case ImageFormat5.GreaterThanOrEqual:
            return StringDecoder2.GetString(1580722496);
        // In and Like share one status text here, whereas GetStatusLabel gives each of them its
        // own label.
        case ImageFormat5.In:
        case ImageFormat5.Like:
            return StringDecoder2.GetString(1580722515);
        }
    }

    internal static string GetStatusLabel(ImageFormat5 operatorVal)
    {
        switch (operatorVal)
        {
        // Reached for any value not listed below, including values added to the enum later.
        default:
            throw new InvalidOperationException(StringDecoder2.GetString(1580722559));
        case ImageFormat5.GreaterThan:
            return StringDecoder2.GetString(1580695772);
        case ImageFormat5.LessThan:
            return StringDecoder2.GetString(1580695761);
        case ImageFormat5.Equal:
            return StringDecoder2.GetString(1580695807);
        case ImageFormat5.Unequal:
            return StringDecoder2.GetString(1580695786);
        case ImageFormat5.GreaterThanOrEqual:
            return StringDecoder2.GetString(1580695792);
        case ImageFormat5.In:
            return StringDecoder2.GetString(1580695706);
        case ImageFormat5.Like:
            return StringDecoder2.GetString(1580695727);
        }
    }
}
