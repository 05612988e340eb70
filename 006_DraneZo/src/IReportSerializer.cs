/*
 * Serializes CSS style sheets, rule lists, single rules, or an element with options, to a
 * TextWriter. Each overload has a twin that also takes IDocumentSettings2.
 */
using System.IO;

internal interface IReportSerializer
{
    void Serialize(ICssStyleSheet styleSheet, TextWriter writer);

    void Serialize(ICssStyleSheet styleSheet, TextWriter writer, IDocumentSettings2 settings);

    void Serialize(ICssRuleList rules, TextWriter writer);

    void Serialize(ICssRuleList rules, TextWriter writer, IDocumentSettings2 settings);

    void Serialize(ICssRule rule, TextWriter writer);

    void Serialize(ICssRule rule, TextWriter writer, IDocumentSettings2 settings);

    void SerializeTo(ElementNode element, qdh options, TextWriter writer);

    void SerializeTo(ElementNode element, qdh options, TextWriter writer, IDocumentSettings2 settings);
}
