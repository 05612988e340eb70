/*
 * Builds the exception raised when an optional dependency is missing, wrapping the original
 * failure; Initialize does nothing.
 */
using System;
using System.Text;

/// <summary>
/// Создание исключения об отсутствующей необязательной зависимости.
/// </summary>
internal static class OptionalDependencyHelper
{
    internal static void Initialize()
    {
    }

    internal static DraneZo.MissingOptionalDependencyException CreateDependencyException(Exception innerException)
    {
        // A null inner exception is rejected, so the created exception always carries its cause.
        if (innerException == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580946800));
        }

        // The message is assembled from decoded strings: a heading, a line break, two formatted
        // lines that share one argument, and a closing line.
        StringBuilder message = new StringBuilder(StringDecoder2.GetString(1580946693));
        message.AppendLine();
        message.AppendLine(string.Format(StringDecoder2.GetString(1580946881), (object)StringDecoder2.GetString(1580946843)));
        message.AppendLine(string.Format(StringDecoder2.GetString(1580946863), (object)StringDecoder2.GetString(1580946843)));
        message.AppendLine(StringDecoder2.GetString(1580946470));
        return new DraneZo.MissingOptionalDependencyException(message.ToString(), innerException);
    }
}
