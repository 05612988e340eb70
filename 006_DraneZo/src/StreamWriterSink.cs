/*
 * Feeds layout nodes and identified items into a document writer that is created for a chosen
 * format and bound to an output stream. A node is written at once when the writer reports closed
 * and the node has items. Otherwise it waits in a pending queue that is drained in order. Items
 * are routed by code, and Finish forces out all pending nodes, then the held items, and saves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

#nullable disable
internal sealed class StreamWriterSink : ItemSequence2
{
  protected IDocumentWriter2 writer;
  protected List<LayoutNode9> PendingItems = new List<LayoutNode9>();
  private List<IIdentified> deferredItems = new List<IIdentified>();
  private List<IIdentified> trailingItems = new List<IIdentified>();

  /// <summary>
  /// Settings must freeze their index before the output is bound, or construction throws. I/O
  /// errors while binding are rethrown as LocatedException.
  /// </summary>
  public StreamWriterSink(DocumentContext2 context, string format, FontRegistry3 settings, Stream output)
  {
    this.writer = context.GetEngineCatalog().CreateWriter(context, format);
    try
    {
      this.writer.SetSettings(settings);
      if (!settings.TryFreezeIndex())
        throw new LocatedException(StringDecoder2.GetString(1579568874));
      this.writer.WriteTo(output);
    }
    catch (IOException ex)
    {
      throw new LocatedException(ex.Message);
    }
  }

  public override void OnCultureChanged(CultureInfo culture)
  {
    this.writer.SetCulture(culture);
  }

  public override void OpenList(SourceItemList list)
  {
    base.OpenList(list);
    if (!this.writer.IsClosed())
      return;
    this.writer.OpenList(this.GetLastFragment());
  }

  public override void LinkPosition(LayoutNode9 node)
  {
    base.LinkPosition(node);
    // An I/O error while writing the node is reported to the resolved service and processing goes
    // on. A LocatedException becomes an InvalidOperationException that carries the node's type
    // name.
    if (this.writer.IsClosed() && node.HasItems())
    {
      if (!this.writer.IsClosed() && node.GetOwner().Contains(node))
        this.writer.OpenList(this.GetLastFragment());
      try
      {
        this.writer.RemovePage(node);
      }
      catch (IOException ex)
      {
        ServiceLocator4.ResolveService(this.writer.GetSettings().GetStateHolder()).ReportError(this, ex);
      }
      catch (LocatedException ex)
      {
        string position = StringDecoder2.GetString(1579568789) + node.GetTypeName();
        throw new InvalidOperationException(StringDecoder2.GetString(1579568823) + ex.GetType().Name + StringDecoder2.GetString(1580445852) + position);
      }
      node.ClearStyleTree();
    }
    else
      this.Enqueue(node);
    // Deferred items are released only once the flush reports the writer closed or the queue
    // empty, so they land after all earlier nodes.
    if (!this.FlushPending(node, false))
      return;
    this.WriteAll(this.deferredItems);
    this.deferredItems.Clear();
  }

  protected bool FlushPending(LayoutNode9 node, bool force)
  {
    ICursor2<LayoutNode9> cursor = new ListCursor3<LayoutNode9>(this.PendingItems);
    while (cursor.MoveNext())
    {
      LayoutNode9 pending = cursor.Next();
      // With force set, every pending node is written. Otherwise, while the writer is not closed,
      // a node without items stops the drain so queue order is kept.
      if (pending.HasItems() | force)
      {
        if (!this.writer.IsClosed() && pending.GetOwner().Contains(pending))
          this.writer.OpenList(pending.GetOwner());
        this.WriteSingle(pending);
        pending.ClearStyleTree();
        cursor.RemoveCurrent();
      }
      else if (!this.writer.IsClosed())
        break;
    }
    return this.writer.IsClosed() || this.PendingItems.Count == 0;
  }

  protected void WriteSingle(LayoutNode9 node)
  {
    this.writer.RemovePage(node);
    // A node with items is done once written. A node without items reports each of its names as
    // missing.
    if (node.HasItems())
      return;
    string[] namespaces = node.Names();
    for (int index = 0; index < namespaces.Length; ++index)
      ServiceResolver.ResolveService(this.writer.GetSettings().GetStateHolder()).ReportMissing(this, node.GetTypeName(), namespaces[index]);
  }

  protected void Enqueue(LayoutNode9 node)
  {
    // The node is always added to the local queue, and it is also handed to the writer's page
    // queue when the writer reports closed.
    if (this.writer.IsClosed())
      this.writer.QueuePage(node);
    this.PendingItems.Add(node);
  }

  public override void Accept(IIdentified item)
  {
    // Code 0 is written now, code 1 waits for a drained queue, and code 2 waits for Finish. Any
    // other code throws.
    switch (item.GetCode())
    {
      case 0:
        this.writer.AddElement(item);
        break;
      case 1:
        this.deferredItems.Add(item);
        break;
      case 2:
        this.trailingItems.Add(item);
        break;
      default:
        throw new Exception();
    }
  }

  private void WriteAll(List<IIdentified> items)
  {
    foreach (IIdentified item in items)
      this.writer.AddElement(item);
  }

  public override void Finish()
  {
    this.FlushPending(null, true);
    this.WriteAll(this.deferredItems);
    this.deferredItems.Clear();
    this.WriteAll(this.trailingItems);
    try
    {
      this.writer.Save();
    }
    catch (IOException ex)
    {
      throw new BuildException(ex.Message);
    }
  }
}
