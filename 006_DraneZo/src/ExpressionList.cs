/*
 * Keeps an ordered list of ScopeTable items that can be read from text or written out as events.
 * Writing emits a stream-start event, then each item in insertion order with the same host and
 * flag, then an end-of-stream token.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

#pragma warning disable 1591

internal sealed partial class ExpressionList : IEnumerable<ScopeTable>, IEnumerable
{
  private readonly IList<ScopeTable> items = (IList<ScopeTable>) new List<ScopeTable>();

  public ExpressionList()
  {
  }

  public ExpressionList(IEnumerable<ScopeTable> definitions)
  {
    foreach (ScopeTable definition in definitions)
      this.items.Add(definition);
  }

  /// <summary>
  /// Returns the live list itself, so a caller's changes alter this instance.
  /// </summary>
  internal IList<ScopeTable> Items() => this.items;

  public void Add(ScopeTable definition) => this.items.Add(definition);

  public void ReadFrom(TextReader reader) => this.ReadFrom((IStyleSource) new zxy(reader));

  /// <summary>
  /// Writing to a TextWriter defaults the flag to true and wraps the writer in a TextContentSink.
  /// </summary>
  public void WriteTo(TextWriter writer) => this.WriteTo(writer, true);

  public void WriteTo(TextWriter writer, bool flag) => this.WriteTo((IVisitorHost) new TextContentSink(writer), flag);

  public void WriteTo(IVisitorHost host, bool flag)
  {
    host.Host(new StreamStartEvent());
    foreach (ScopeTable definition in this.items)
      definition.WriteTo(host, flag);
    host.Host(new EndOfStreamToken());
  }

  public void Accept(IVisitor7 visitor) => visitor.Visit(this);

  public IEnumerator<ScopeTable> GetEnumerator() => this.items.GetEnumerator();

  IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}
