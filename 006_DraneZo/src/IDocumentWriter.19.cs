/*
 * Writes style sheets, sources, rules, or a node together with a style, to a TextWriter. Every
 * target comes as two overloads, one of which also takes a RenderState.
 */
using System.IO;

internal interface IDocumentWriter
{
    void Write(ICssStyleSheet styleSheet, TextWriter writer);
    void Write(ICssStyleSheet styleSheet, TextWriter writer, RenderState state);
    void Write(qbu source, TextWriter writer);
    void Write(qbu source, TextWriter writer, RenderState state);
    void Write(ICssRule2 rule, TextWriter writer);
    void Write(ICssRule2 rule, TextWriter writer, RenderState state);
    void WriteWithStyle(Node node, lng style, TextWriter writer);
    void WriteWithStyle(Node node, lng style, TextWriter writer, RenderState state);
}
