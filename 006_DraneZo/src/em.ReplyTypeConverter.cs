/*
 * Converts ReplyType values to and from two string forms, a name and a label, each taken from
 * decoded strings. ParseReplyType accepts either form, so it reverses both GetReplyTypeName and
 * GetReplyTypeLabel.
 */
using System;
using DraneZo.Annotations;

internal sealed class ReplyTypeConverter
{
    /// <summary>
    /// Undefined maps to null. Any value other than the three listed members, such as an integer
    /// cast to ReplyType, throws NotSupportedException.
    /// </summary>
    public static string GetReplyTypeName(ReplyType replyType)
    {
        switch (replyType)
        {
            case ReplyType.Undefined:
                return null;
            case ReplyType.Reply:
                return StringDecoder2.GetString(1580666656);
            case ReplyType.Group:
                return StringDecoder2.GetString(1581210437);
            default:
                throw new NotSupportedException(StringDecoder2.GetString(1581219492));
        }
    }

    /// <summary>
    /// Covers the same cases as GetReplyTypeName but returns the second string of each pair, with
    /// the same null result and the same exception.
    /// </summary>
    public static string GetReplyTypeLabel(ReplyType replyType)
    {
        switch (replyType)
        {
            case ReplyType.Undefined:
                return null;
            case ReplyType.Reply:
                return StringDecoder2.GetString(1581210457);
            case ReplyType.Group:
                return StringDecoder2.GetString(1581210477);
            default:
                throw new NotSupportedException(StringDecoder2.GetString(1581219492));
        }
    }

    /// <summary>
    /// Uses ordinal, case-sensitive equality, so input that differs only in case or spacing does
    /// not match. Anything unmatched returns Undefined instead of throwing. Example: the label that
    /// GetReplyTypeLabel gives for Group parses back to Group.
    /// </summary>
    public static ReplyType ParseReplyType(string value)
    {
        if (value == StringDecoder2.GetString(1580666656) || value == StringDecoder2.GetString(1581210457))
            return ReplyType.Reply;
        if (value == StringDecoder2.GetString(1581210437) || value == StringDecoder2.GetString(1581210477))
            return ReplyType.Group;
        return ReplyType.Undefined;
    }
}
