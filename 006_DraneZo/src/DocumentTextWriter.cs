using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// A text writer that renders document elements to a destination writer.
/// </summary>
internal abstract class DocumentTextWriter : TextWriter
{
  /// <summary>
  /// Holds the destination writer.
  /// </summary>
  private readonly TextWriter _writer;

  /// <summary>
  /// Initializes a new instance of the <see cref="DocumentTextWriter"/> class.
  /// </summary>
  /// <param name="writer">
  /// The destination writer.
  /// </param>
  protected DocumentTextWriter(TextWriter writer)
  {
    // Every Write overload below forwards to this writer, and Encoding reports this writer's
    // encoding.
    _writer = writer;
  }

  /// <summary>
  /// Called when a heading starts.
  /// </summary>
  public virtual void OpenHeading(HeadingNode heading, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when a paragraph starts.
  /// </summary>
  public virtual void OpenParagraph(IPropertyBag2 paragraph, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when a link starts.
  /// </summary>
  public virtual void OpenLink(IDisplayNames link, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when an image starts.
  /// </summary>
  public virtual void OpenImage(NamedItemSet image, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when a table starts.
  /// </summary>
  public virtual void OpenTable(IAttributeReader table, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when an element starts.
  /// </summary>
  public virtual void OpenElement(ObjectKindWrapper element, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when a heading ends.
  /// </summary>
  public virtual void CloseHeading(HeadingNode heading, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when a paragraph ends.
  /// </summary>
  public virtual void CloseParagraph(IPropertyBag2 paragraph, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when list items start.
  /// </summary>
  public virtual void OpenListItems(IList<SignatureSet> items, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when list items end.
  /// </summary>
  public virtual void CloseListItems(IList<SignatureSet> items, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when a link ends.
  /// </summary>
  public virtual void CloseLink(IDisplayNames link, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when an image ends.
  /// </summary>
  public virtual void CloseImage(NamedItemSet image, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when a table ends.
  /// </summary>
  public virtual void CloseTable(IAttributeReader table, RenderContext4 context)
  {
  }

  /// <summary>
  /// Called when an element ends.
  /// </summary>
  public virtual void CloseElement(ObjectKindWrapper element, RenderContext4 context)
  {
  }

  /// <summary>
  /// Renders a heading.
  /// </summary>
  public virtual void RenderHeading(HeadingNode heading, RenderContext4 context)
  {
  }

  /// <summary>
  /// Renders a link.
  /// </summary>
  public virtual void RenderLink(IDisplayNames link, RenderContext4 context)
  {
  }

  /// <summary>
  /// Renders an image.
  /// </summary>
  public virtual void RenderImage(NamedItemSet image, RenderContext4 context)
  {
  }

  /// <summary>
  /// Renders a table.
  /// </summary>
  public virtual void RenderTable(IAttributeReader table, RenderContext4 context)
  {
  }

  /// <summary>
  /// Renders an element by writing its text.
  /// </summary>
  public virtual void RenderElement(ObjectKindWrapper element, RenderContext4 context)
  {
    // Writes through this writer's Write, so the text reaches the destination writer. A null
    // element or an unhandled kind writes an empty string.
    Write(GetElementText(element));
  }

  /// <inheritdoc/>
  public override void Write(string value)
  {
    _writer.Write(value);
  }

  /// <inheritdoc/>
  public override void Write(char value)
  {
    // The base TextWriter routes char-array writes through Write(char), so those also reach the
    // destination as one-character strings.
    _writer.Write(value.ToString());
  }

  /// <inheritdoc/>
  public override Encoding Encoding => _writer.Encoding;

  /// <summary>
  /// Gets the text of an element.
  /// </summary>
  /// <param name="element">
  /// The element.
  /// </param>
  protected string GetElementText(ObjectKindWrapper element)
  {
    if (element != null)
    {
      string name = string.Empty;
      // Kinds not listed here leave the name empty, and the method then returns an empty string.
      switch (element.GetKind())
      {
        case ElementKind9.Rule:
          name = ((ICssStyleRule)element.GetTarget()).CssText;
          // CSS rule text is capped at 500 characters. For example, an 800-character rule keeps
          // only its first 500.
          if (name.Length > 500)
          {
            name = name.Substring(0, 500);
          }

          break;
        case ElementKind9.StyleSheet:
          name = ((ICssStyleSheet)element.GetTarget()).Title;
          break;
        case ElementKind9.Element:
          string str = ((HtmlElement)element.GetTarget()).OuterHTML;
          var idx = str.IndexOf('>');
          // Markup longer than 500 characters, with a '>' after the first position, is cut to the
          // opening tag, '>' included. For example, "<div id=a>" followed by 600 characters yields
          // "<div id=a>". Shorter markup, or markup with no such '>', is kept whole and may exceed
          // 500 characters.
          if (str.Length > 500 && idx > 0)
          {
            name = str.Substring(0, idx + 1);
          }
          else
          {
            name = str;
          }

          break;
      }

      if (name.Length > 0)
      {
        return name;
      }
    }

    return string.Empty;
  }
}
