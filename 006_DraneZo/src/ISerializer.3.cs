/*
 * Writes CSS style sheets, CSS rule lists, source locations and HTML elements as text to a
 * TextWriter. Each of these has an overload that also takes IDocumentSettings2, so the output can
 * follow given document settings, and HTML elements are written through WriteAll together with
 * WriterOptions.
 */
using System.IO;

internal interface ISerializer
{
    void Write(ICssStyleSheet styleSheet, TextWriter writer);

    void Write(ICssStyleSheet styleSheet, TextWriter writer, IDocumentSettings2 settings);

    void Write(ICSSRuleList rules, TextWriter writer);

    void Write(ICSSRuleList rules, TextWriter writer, IDocumentSettings2 settings);

    void Write(SourceLocation location, TextWriter writer);

    void Write(SourceLocation location, TextWriter writer, IDocumentSettings2 settings);

    void WriteAll(HtmlElement element, WriterOptions options, TextWriter writer);

    void WriteAll(HtmlElement element, WriterOptions options, TextWriter writer, IDocumentSettings2 settings);
}
