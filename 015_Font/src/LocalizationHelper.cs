/// <summary>
/// Turns a MessageFormatter's template into text, filling placeholders with string.Format when
/// arguments are given.
/// </summary>
internal static class LocalizationHelper
{
    public static string Format(MessageFormatter message)
    {
        return message.GetTemplate();
    }

    public static string Format(MessageFormatter message, object[] args)
    {
        return string.Format(message.GetTemplate(), args);
    }
}
