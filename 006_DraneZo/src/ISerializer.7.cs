/*
 * Writes CSS to a TextWriter at three levels: a whole style sheet, a rule list or a single rule.
 * It also exports a Context in an obf format. Each method has a twin overload that adds
 * IDocumentOptions.
 */
using System.IO;

internal interface ISerializer
{
    void Serialize(ICssStyleSheet styleSheet, TextWriter writer);
    void Serialize(ICssStyleSheet styleSheet, TextWriter writer, IDocumentOptions options);
    void Serialize(ICssRuleList rules, TextWriter writer);
    void Serialize(ICssRuleList rules, TextWriter writer, IDocumentOptions options);
    void Serialize(CssRule rule, TextWriter writer);
    void Serialize(CssRule rule, TextWriter writer, IDocumentOptions options);
    void Export(Context context, obf format, TextWriter writer);
    void Export(Context context, obf format, TextWriter writer, IDocumentOptions options);
}
