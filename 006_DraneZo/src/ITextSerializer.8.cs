/*
 * Text export contract. ExportText returns a string and ExportTextTo writes to a TextWriter, and
 * each is overloaded with an optional ISizedSource, a formatted flag, or tis settings.
 */
using System.IO;

internal interface ITextSerializer
{
    string ExportText(INodeOptions options);
    string ExportText(INodeOptions options, ISizedSource source);
    string ExportText(INodeOptions options, bool formatted);
    string ExportText(INodeOptions options, ISizedSource source, bool formatted);
    /// <summary>
    /// The tis settings overloads stand alone and never combine with a source or a formatting flag.
    /// </summary>
    string ExportText(INodeOptions options, tis settings);
    void ExportTextTo(INodeOptions options, TextWriter writer);
    void ExportTextTo(INodeOptions options, TextWriter writer, ISizedSource source);
    void ExportTextTo(INodeOptions options, TextWriter writer, bool formatted);
    void ExportTextTo(INodeOptions options, TextWriter writer, ISizedSource source, bool formatted);
    void ExportTextTo(INodeOptions options, TextWriter writer, tis settings);
}
