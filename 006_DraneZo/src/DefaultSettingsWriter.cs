/*
 * Wraps the buffered lines with one line inserted at the front and one appended at the end, then
 * lets the base class write all of them.
 */
using System.Text;

/// <summary>
/// Writes the default settings lines.
/// </summary>
internal sealed class DefaultSettingsWriter : LineBuffer
{
    internal bool IsEnabled()
    {
        return true;
    }

    internal override void AppendTo(StringBuilder builder)
    {
        InsertLine(0, StringDecoder2.GetString(1580710715), false);
        AddLine(StringDecoder2.GetString(1580710868), false);

        base.AppendTo(builder);
    }
}
