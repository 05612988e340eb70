/*
 * Writes a style sheet, a rule list, a single rule or a DOM element to a TextWriter; each call has
 * a twin that also takes an IFormState.
 */
using System.IO;

#nullable disable
#pragma warning disable CS1591
internal interface IWriter
{
  void Write(CssStyleSheet sheet, TextWriter writer);

  void Write(CssStyleSheet sheet, TextWriter writer, IFormState state);

  void Write(CssRuleList rules, TextWriter writer);

  void Write(CssRuleList rules, TextWriter writer, IFormState state);

  void Write(ICssRule rule, TextWriter writer);

  void Write(ICssRule rule, TextWriter writer, IFormState state);

  /// <summary>
  /// WriteNode takes WriteOptions before the writer, unlike the Write overloads, where the writer
  /// comes second.
  /// </summary>
  void WriteNode(DomElement element, WriteOptions options, TextWriter writer);

  void WriteNode(DomElement element, WriteOptions options, TextWriter writer, IFormState state);
}
