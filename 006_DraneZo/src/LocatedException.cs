/*
 * Exception that carries a source name, a line, a column and an optional snippet alongside its
 * message. The location comes from the constructor, from SetLocation, or from an IViewportInfo,
 * whose vendor, width and height are stored as the name, line and column.
 */
using System;

#nullable enable
internal class LocatedException : global::System.Exception
{
  private string? sourceName;
  private int line;
  private int column;
  private string? snippet;

  public LocatedException(string message, string sourceName, int line, int column)
    : base(message)
  {
    this.sourceName = sourceName;
    this.line = line;
    this.column = column;
  }

  public LocatedException(string message, IViewportInfo info)
    : base(message)
  {
    this.LoadFrom(info);
  }

  public void LoadFrom(IViewportInfo info)
  {
    if (info == null)
      return;
    this.sourceName = info.GetVendor();
    this.line = info.GetWidth();
    this.column = info.GetHeight();
  }

  public void SetLocation(string sourceName, int line, int column)
  {
    this.sourceName = sourceName;
    this.line = line;
    this.column = column;
  }

  public bool HasLine() => this.line > 0;

  public virtual string Describe()
  {
    // A line of 0 or less yields just the message. Otherwise the name, line and column are joined
    // with separator strings from StringDecoder2 and placed before the message.
    return !this.HasLine() ? base.Message : this.sourceName + StringDecoder2.GetString(1580706436) + this.line.ToString() + StringDecoder2.GetString(1580706436) + this.column.ToString() + StringDecoder2.GetString(1580445852) + base.Message;
  }

  public void SetSnippet(string snippet) => this.snippet = snippet;

  public string GetSnippet() => this.snippet != null ? this.snippet : base.Message;
}
