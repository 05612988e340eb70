/*
 * Turns an exporter's node tree into a markup string and wraps it in a Document8. Render hands a
 * StringWriter to a private MarkupWriter visitor. Each Visit override decides which tags to open,
 * what text or attributes to write and where line breaks go, then usually lets the base visitor
 * walk the children. Open pushes each tag onto a stack and Close pops it, so every Open must be
 * matched by a Close in nesting order. Line breaks go through WriteNewLine, which uses the
 * atLineStart flag to avoid writing two in a row, and link-like nodes look up a matching section
 * with FindSymbol.
 */
using DraneZo.LLM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

#nullable disable
namespace DraneZo;

internal sealed class DocumentRenderer4
{
  /// <summary>
  /// Builds the whole markup in memory before constructing the result; the writer is disposed only
  /// after its text has been copied out with ToString.
  /// </summary>
  public Document8 Render(Exporter exporter, string name, ServiceHost host)
  {
    Document8 document;
    using (StringWriter writer = new StringWriter())
    {
      new DocumentRenderer4.MarkupWriter((TextWriter) writer).Visit(exporter);
      writer.Flush();
      document = new Document8(writer.ToString(), name, host);
    }
    return document;
  }

  private sealed class MarkupWriter : NodeVisitor7
  {
    /// <summary>
    /// Shared by all instances because it holds no state; FindSymbol passes it to CreateSegment to
    /// rank nodes.
    /// </summary>
    private static readonly DocumentRenderer4.MarkupWriter.SymbolKindSelector symbolKindSelector = new DocumentRenderer4.MarkupWriter.SymbolKindSelector();
    /// <summary>
    /// Scratch buffer for opening tags that carry attributes, reused through GetBuilder, so each
    /// caller must take ToString before any nested visit could call GetBuilder again.
    /// </summary>
    private readonly StringBuilder builder = new StringBuilder();
    /// <summary>
    /// Names of tags opened but not yet closed; Close writes the closing tag for the top entry, so
    /// tags close in reverse order of opening.
    /// </summary>
    private readonly Stack<string> openTags = new Stack<string>();
    private readonly TextWriter writer;
    /// <summary>
    /// True right after WriteNewLine wrote a break and false after any Write, even of empty text;
    /// it starts false, so a break at the very start is still written.
    /// </summary>
    private bool atLineStart;

    public MarkupWriter(TextWriter writer) => this.writer = writer;

    /// <summary>
    /// Returns the shared builder emptied, not a new one.
    /// </summary>
    private StringBuilder GetBuilder()
    {
      if (this.builder.Length > 0)
        this.builder.Clear();
      return this.builder;
    }

    public override void VisitTarget(TargetWrapper target)
    {
      // The target gets its own tag unless its parent is an enabled HandlerAdapter, in which case
      // the content is written unwrapped. When the target is the first child of an Await, one of
      // two prefixes chosen by IsEnabled7 is written before the children, inside the tag if there
      // is one.
      bool wrap;
      if (target.Parent() is HandlerAdapter)
        wrap = !((HandlerAdapter) target.Parent()).IsEnabled();
      else
        wrap = true;
      if (wrap)
      {
        this.NewLineBefore((TreeNode18) target);
        this.Open(StringDecoder2.GetString(1580716535));
        this.NewLineAfterOpen((TreeNode18) target);
      }
      if (target.Parent() is Await)
      {
        Await awaitNode = (Await) target.Parent();
        if ((object) awaitNode.FirstChild() == (object) target)
          this.Write(awaitNode.IsEnabled7() ? StringDecoder2.GetString(1580464882) : StringDecoder2.GetString(1580464856));
      }
      base.VisitTarget(target);
      if (wrap)
      {
        this.Close();
        this.NewLineAfter((TreeNode18) target);
      }
    }

    public override void VisitFont(CompositeOutput output)
    {
      this.NewLineBefore((TreeNode18) output);
      // The tag name is a fixed prefix followed by the source range length, so a range of length 3
      // gives the prefix plus "3"; Close writes that same computed name from the stack.
      this.Open(StringDecoder2.GetString(1580719636) + (object) output.GetSource().GetRange().GetLength());
      this.NewLineAfterOpen((TreeNode18) output);
      base.VisitFont(output);
      this.Close();
      this.NewLineAfter((TreeNode18) output);
    }

    public override void VisitLink(FormulaField field)
    {
      this.NewLineBefore((TreeNode18) field);
      // Same tag prefix as VisitFont, but suffixed with the string form of the prefix kind.
      this.Open(StringDecoder2.GetString(1580719636) + (object) field.GetPrefixKind());
      this.NewLineAfterOpen((TreeNode18) field);
      base.VisitLink(field);
      this.Close();
      this.NewLineAfter((TreeNode18) field);
    }

    public override void VisitMedia(ProxyAdapter adapter)
    {
      this.NewLineBefore((TreeNode18) adapter);
      // Written as one fixed string; the node's children are not visited.
      this.Write(StringDecoder2.GetString(1580464825));
      this.NewLineAfter((TreeNode18) adapter);
    }

    public override void VisitScript(FormulaNode node)
    {
      // Writes the node text after SanitizeFileName; children are not visited separately.
      this.Write(TextExtensions3.SanitizeFileName(node.BuildText()));
    }

    public override void VisitStyle(VisitableNode7 node)
    {
      this.Write(TextExtensions3.SanitizeFileName(node.BuildText()));
    }

    public override void VisitBookmark(MetadataBlock block)
    {
      this.Open(StringDecoder2.GetString(1580663181));
      this.NewLineAfterOpen((TreeNode18) block);
      // The metadata lines act as per-column alignments for every row in both groups.
      string[] array = ((IEnumerable<string>) block.GetMetadataLines()).ToArray<string>();
      // The first child becomes the single row of the first group, and the trailing children form
      // the second group, each group with its own group and cell tag.
      this.WriteRows(array, StringDecoder2.GetString(1580451148), StringDecoder2.GetString(1580631005), block, new ExpressionConverter[1]
      {
        block.GetFirstChild()
      });
      this.WriteRows(array, StringDecoder2.GetString(1580451136), StringDecoder2.GetString(1580449069), block, ((IEnumerable<ExpressionConverter>) block.GetTrailingChildren()).ToArray<ExpressionConverter>());
      this.Close();
      this.NewLineAfter((TreeNode18) block);
    }

    private void WriteRows(string[] alignments, string groupTag, string cellTag, MetadataBlock block, ExpressionConverter[] rows)
    {
      // Writes nothing, not even the group tag, when there are no rows.
      if (rows.Length == 0)
        return;
      this.Open(groupTag);
      this.NewLineAfterOpen((TreeNode18) block);
      foreach (ExpressionConverter row in rows)
      {
        this.Open(StringDecoder2.GetString(1580663290));
        this.NewLineAfterOpen((TreeNode18) row);
        // Cells are copied to an array so each index can be matched against the alignments.
        ExpressionFormatter[] array = ((IEnumerable<ExpressionFormatter>) row.EnumerateItems()).ToArray<ExpressionFormatter>();
        for (int index = 0; index < array.Length; ++index)
        {
          ExpressionFormatter cell = array[index];
          StringBuilder stringBuilder = this.GetBuilder();
          stringBuilder.Append('<');
          stringBuilder.Append(cellTag);
          // Cells are matched to alignments by position; cells beyond the last alignment get no
          // alignment attribute.
          if (index < alignments.Length && !string.IsNullOrEmpty(alignments[index]))
            stringBuilder.Append(StringDecoder2.GetString(1580451156) + alignments[index] + StringDecoder2.GetString(1580700880));
          stringBuilder.Append('>');
          // The cell is opened with custom text carrying the alignment attribute, while the bare
          // cellTag is pushed so Close writes the plain closing tag.
          this.Open(cellTag, stringBuilder.ToString());
          this.NewLineAfterOpen((TreeNode18) cell);
          this.Visit((TreeNode18) cell);
          this.Close();
          this.NewLineAfter((TreeNode18) cell);
        }
        // Pads short rows with empty cells up to the alignment count: with three alignments and a
        // two-cell row, one empty cell is written with the third alignment. A row as wide or wider
        // gets no padding.
        for (int index = array.Length; index < alignments.Length; ++index)
        {
          StringBuilder stringBuilder = this.GetBuilder();
          stringBuilder.Append('<');
          stringBuilder.Append(cellTag);
          if (!string.IsNullOrEmpty(alignments[index]))
            stringBuilder.Append(StringDecoder2.GetString(1580451156) + alignments[index] + StringDecoder2.GetString(1580700880));
          stringBuilder.Append('>');
          this.Open(cellTag, stringBuilder.ToString());
          this.Close();
          // An empty cell has no node to pass to NewLineAfter, so the break is written directly.
          this.WriteNewLine();
        }
        this.Close();
        this.NewLineAfter((TreeNode18) row);
      }
      this.Close();
      this.NewLineAfter((TreeNode18) block);
    }

    public override void VisitRule(WildcardPattern pattern)
    {
      // Prefix and Suffix kinds each get their own tag; any other kind falls back to a third tag.
      switch (pattern.ResolveKind())
      {
        case MatchKind.Prefix:
          this.Open(StringDecoder2.GetString(1580486897));
          break;
        case MatchKind.Suffix:
          this.Open(StringDecoder2.GetString(1580648180));
          break;
        default:
          this.Open(StringDecoder2.GetString(1580722358));
          break;
      }
      this.NewLineAfterOpen((TreeNode18) pattern);
      base.VisitRule(pattern);
      this.Close();
      this.NewLineAfter((TreeNode18) pattern);
    }

    public override void VisitDirective(VisitableElement element)
    {
      // Inside the first child of an Await the element text is always written. Elsewhere it is
      // written only when it has siblings on both sides and neither neighbour is a
      // TextOperatorBase, so elements at either end of their parent are dropped.
      TargetWrapper target = element.Parent() as TargetWrapper;
      Await awaitNode;
      if (target != null && (awaitNode = target.Parent() as Await) != null && (object) ((TreeNode18) awaitNode).FirstChild() == (object) target)
      {
        this.Write(element.BuildText());
        return;
      }
      if (element.PreviousSibling() == null || element.PreviousSibling() is TextOperatorBase || element.NextSibling() == null || element.NextSibling() is TextOperatorBase)
        return;
      this.Write(element.BuildText());
    }

    public override void VisitOption(TextElement element)
    {
      this.Write(element.GetLabel());
    }

    public override void VisitAnnotation(ExpressionNode4 node)
    {
      // The last sibling is dropped; only annotations followed by another node are written.
      if (node.NextSibling() == null)
        return;
      this.Write(node.Format());
    }

    public override void VisitAnnotation(DocumentWriterNode node)
    {
      // A trailing node writes a fixed string only when its formatted text begins with a
      // backslash; Format() must return at least one character here, since its first character is
      // indexed. A non-trailing node writes a different fixed string and then gets the usual
      // line-break check.
      if (node.NextSibling() == null)
      {
        if (node.Format()[0] != '\\')
          return;
        this.Write(StringDecoder2.GetString(1580711810));
      }
      else
      {
        this.Write(StringDecoder2.GetString(1580451173));
        this.NewLineAfter((TreeNode18) node);
      }
    }

    public override void VisitFormField(ElementReference reference)
    {
      StringBuilder stringBuilder = this.GetBuilder();
      stringBuilder.Append(StringDecoder2.GetString(1580451192));
      // The count attribute is added only when GetFirstCount is not 1; a count of 3, for example,
      // appears as 3 in the opening tag.
      if (reference.GetFirstCount() != 1)
        stringBuilder.Append(StringDecoder2.GetString(1580451186) + (object) reference.GetFirstCount() + StringDecoder2.GetString(1580700880));
      stringBuilder.Append('>');
      this.NewLineBefore((TreeNode18) reference);
      this.Open(StringDecoder2.GetString(1580493828), stringBuilder.ToString());
      this.NewLineAfterOpen((TreeNode18) reference);
      base.VisitFormField(reference);
      this.Close();
      this.NewLineAfter((TreeNode18) reference);
    }

    public override void VisitFormField(ElementNode4 node)
    {
      this.NewLineBefore((TreeNode18) node);
      this.Open(StringDecoder2.GetString(1580493855));
      this.NewLineAfterOpen((TreeNode18) node);
      base.VisitFormField(node);
      this.Close();
      this.NewLineAfter((TreeNode18) node);
    }

    public override void VisitSection(HandlerAdapter section)
    {
      // No break is written before a section; NewLineAfterOpen adds one after the opening tag only
      // for disabled sections holding some child that is not a ComScriptObject.
      this.Open(StringDecoder2.GetString(1580631168));
      this.NewLineAfterOpen((TreeNode18) section);
      base.VisitSection(section);
      this.Close();
      this.NewLineAfter((TreeNode18) section);
    }

    public override void VisitTable(SerializableStructure table)
    {
      this.NewLineBefore((TreeNode18) table);
      this.Open(StringDecoder2.GetString(1580451075));
      this.NewLineAfterOpen((TreeNode18) table);
      base.VisitTable(table);
      this.Close();
      this.NewLineAfter((TreeNode18) table);
    }

    public override void VisitPage(MarkupWriter2 page)
    {
      this.Open(StringDecoder2.GetString(1580671431));
      this.NewLineAfterOpen((TreeNode18) page);
      // Children are not visited; the page's formatted text is written as one piece.
      string text = page.ToFormattedText();
      this.Write(text);
      this.Close();
      this.NewLineAfter((TreeNode18) page);
    }

    public override void VisitIndentedText(IndentedTextNode node)
    {
      this.NewLineBefore((TreeNode18) node);
      // Open returns the writer, so the two tags nest, and Close().Close() closes the inner one
      // first.
      this.Open(StringDecoder2.GetString(1580694045)).Open(StringDecoder2.GetString(1580671431));
      this.Write(TextExtensions3.SanitizeFileName(node.GetTrimmedText()));
      this.Close().Close().NewLineAfter((TreeNode18) node);
    }

    public override void VisitWidget(PairedTextNode node)
    {
      StringBuilder stringBuilder = this.GetBuilder();
      stringBuilder.Append(StringDecoder2.GetString(1580451090));
      string str = node.GetSourceText();
      // Only the first word of the source text is used: "abc def" gives "abc". When the text is
      // empty or starts with a space or tab, the attribute is left out.
      int num = str.IndexOfAny(new char[2]{ ' ', '\t' });
      if (num > -1)
        str = str.Substring(0, num);
      if (!string.IsNullOrEmpty(str))
        stringBuilder.Append(StringDecoder2.GetString(1580451110) + str + StringDecoder2.GetString(1580700880));
      stringBuilder.Append('>');
      this.NewLineBefore((TreeNode18) node);
      // The outer tag is opened plainly and the inner one with the attribute-bearing text.
      this.Open(StringDecoder2.GetString(1580694045)).Open(StringDecoder2.GetString(1580671431), stringBuilder.ToString());
      this.Write(TextExtensions3.SanitizeFileName(node.Render()));
      this.Close().Close().NewLineAfter((TreeNode18) node);
    }

    public override void VisitAction(CompositeNode3 action)
    {
      // The plain text of the effective list is the name looked up among sections, while the
      // primary list supplies the visible content.
      string symbolName = TextExtensions3.ToPlainText((TreeNode18) action.GetEffectiveList());
      // FindSymbol can return null when no section matches; then only the content is written.
      DocumentSection2 section = this.FindSymbol(action.Owner(), symbolName);
      if (section == null)
      {
        this.Visit((TreeNode18) action.GetPrimaryList());
        return;
      }
      StringBuilder stringBuilder = this.GetBuilder();
      string str = section.GetHeader().GetText();
      // The header text is made URL-safe before it is placed in the attribute.
      string target = TextExtensions3.ToUrlSafe(str);
      stringBuilder.Append(StringDecoder2.GetString(1580451278) + target + StringDecoder2.GetString(1580700880));
      // The footer attribute is added whenever a footer exists, even if its text is empty, unlike
      // the resource check in VisitNote.
      if (section.GetFooter() != null)
      {
        FlatTextBuilder footer = section.GetFooter();
        stringBuilder.Append(StringDecoder2.GetString(1580451294) + footer.ToPlainText() + StringDecoder2.GetString(1580700880));
      }
      stringBuilder.Append('>');
      this.Open(StringDecoder2.GetString(1580565531), stringBuilder.ToString());
      this.NewLineAfterOpen((TreeNode18) action);
      this.Visit((TreeNode18) action.GetPrimaryList());
      this.Close();
      this.NewLineAfter((TreeNode18) action);
    }

    public override void VisitNote(ContentNode4 note)
    {
      StringBuilder stringBuilder = this.GetBuilder();
      // There is no lookup here; the options text directly supplies the target attribute.
      string str1 = note.GetOptions().GetText();
      string target = TextExtensions3.ToUrlSafe(str1);
      stringBuilder.Append(StringDecoder2.GetString(1580451278) + target + StringDecoder2.GetString(1580700880));
      if (note.GetResources() != null)
      {
        string str2 = note.GetResources().ToPlainText();
        // The resource attribute is written only for non-empty text.
        if (!string.IsNullOrEmpty(str2))
          stringBuilder.Append(StringDecoder2.GetString(1580451294) + str2 + StringDecoder2.GetString(1580700880));
      }
      stringBuilder.Append('>');
      this.Open(StringDecoder2.GetString(1580565531), stringBuilder.ToString());
      this.NewLineAfterOpen((TreeNode18) note);
      base.VisitNote(note);
      this.Close();
      this.NewLineAfter((TreeNode18) note);
    }

    public override void VisitSignature(Element5 element)
    {
      string symbolName = TextExtensions3.ToPlainText(element.RenderToString());
      // When no section matches, nothing at all is written for this element.
      DocumentSection2 section = this.FindSymbol(element.Owner(), symbolName);
      if (section == null)
        return;
      StringBuilder stringBuilder = this.GetBuilder();
      stringBuilder.Append(StringDecoder2.GetString(1580451311) + section.GetHeader().GetText() + StringDecoder2.GetString(1580700880));
      stringBuilder.Append(StringDecoder2.GetString(1580451326) + element.RenderWithScope() + StringDecoder2.GetString(1580700880));
      if (section.GetFooter() != null)
      {
        FlatTextBuilder footer = section.GetFooter();
        stringBuilder.Append(StringDecoder2.GetString(1580451294) + footer.ToPlainText() + StringDecoder2.GetString(1580700880));
      }
      stringBuilder.Append('>');
      // The tag is opened and closed at once, so all its information is in the attributes; the
      // element's children are not visited.
      this.Open(StringDecoder2.GetString(1580669134), stringBuilder.ToString());
      this.NewLineAfterOpen((TreeNode18) element);
      this.Close();
      this.NewLineAfter((TreeNode18) element);
    }

    public override void VisitLayer(DocumentSection3 section)
    {
      // Same shape as VisitSignature, but driven by the section's own layout, rendering and style
      // instead of a lookup.
      StringBuilder stringBuilder = this.GetBuilder();
      stringBuilder.Append(StringDecoder2.GetString(1580451311) + section.GetLayout().GetText() + StringDecoder2.GetString(1580700880));
      stringBuilder.Append(StringDecoder2.GetString(1580451326) + section.RenderToString() + StringDecoder2.GetString(1580700880));
      if (section.GetStyle() != null)
      {
        FlatTextBuilder style = section.GetStyle();
        if (style != null)
        {
          string str = style.ToPlainText();
          if (!string.IsNullOrEmpty(str))
            stringBuilder.Append(StringDecoder2.GetString(1580451294) + str + StringDecoder2.GetString(1580700880));
        }
      }
      stringBuilder.Append('>');
      this.Open(StringDecoder2.GetString(1580669134), stringBuilder.ToString());
      this.NewLineAfterOpen((TreeNode18) section);
      this.Close();
      this.NewLineAfter((TreeNode18) section);
    }

    public override void VisitNote(StyledTextOperation operation)
    {
      // The formatted text is written unchanged as the visible content; only the attribute value
      // is adjusted.
      string str1 = operation.FormatText();
      StringBuilder stringBuilder = this.GetBuilder();
      stringBuilder.Append(StringDecoder2.GetString(1580451213));
      string str2 = str1;
      // Text beginning with one marker gets a second marker prepended; otherwise relative
      // operations get a third marker unless it is already there. Any value then starting with the
      // second marker is made URL-safe, which always includes the first branch's result.
      if (str1.StartsWith(StringDecoder2.GetString(1580698501), StringComparison.InvariantCultureIgnoreCase))
        str2 = StringDecoder2.GetString(1580451204) + str1;
      else if (operation.IsRelative() && !str2.StartsWith(StringDecoder2.GetString(1580669680), StringComparison.InvariantCultureIgnoreCase))
        str2 = StringDecoder2.GetString(1580669680) + str1;
      if (str2.StartsWith(StringDecoder2.GetString(1580451204), StringComparison.InvariantCultureIgnoreCase))
        str2 = TextExtensions3.ToUrlSafe(str2);
      stringBuilder.Append(StringDecoder2.GetString(1580451226) + str2 + StringDecoder2.GetString(1580700880));
      stringBuilder.Append('>');
      this.Open(StringDecoder2.GetString(1580565531), stringBuilder.ToString());
      this.NewLineAfterOpen((TreeNode18) operation);
      this.Write(str1);
      this.Close();
      this.NewLineAfter((TreeNode18) operation);
    }

    public override void VisitMetadata(MetadataNode node)
    {
      // Leading items, content and trailing items are written back to back with no tags or
      // separators; NewLineAfter is not called here.
      this.NewLineBefore((TreeNode18) node);
      foreach (VisitableElement leading in node.LeadingItems())
        this.Write(leading.BuildText());
      this.Write(node.GetContent());
      foreach (VisitableElement trailing in node.TrailingItems())
        this.Write(trailing.BuildText());
    }

    private DocumentRenderer4.MarkupWriter WriteNewLine()
    {
      // Skips the break when the last output already was one, so consecutive calls write a single
      // break.
      if (this.atLineStart)
        return this;
      // The break text is the value returned by DocumentStorage.GetCurrentLocation().
      this.Write(DocumentStorage.GetCurrentLocation());
      this.atLineStart = true;
      return this;
    }

    private DocumentRenderer4.MarkupWriter Write(string text)
    {
      // Null or empty text writes nothing but still clears atLineStart, so a following
      // WriteNewLine will write a break.
      if (!string.IsNullOrEmpty(text))
        this.writer.Write(text);
      this.atLineStart = false;
      return this;
    }

    private DocumentRenderer4.MarkupWriter Open(string tag) => this.Open(tag, string.Empty);

    private DocumentRenderer4.MarkupWriter Open(string tag, string openingText)
    {
      // The tag is pushed even when custom opening text is supplied, so Close writes the closing
      // form of tag whatever attributes openingText carried.
      this.openTags.Push(tag);
      if (string.IsNullOrEmpty(openingText))
        this.Write(StringDecoder2.GetString(1580706448) + tag + StringDecoder2.GetString(1580706472));
      else
        this.Write(openingText);
      return this;
    }

    private DocumentRenderer4.MarkupWriter Close()
    {
      // Pop throws InvalidOperationException when no tag is open, so a Close without a matching
      // Open fails.
      string tag = this.openTags.Pop();
      this.Write(StringDecoder2.GetString(1580694180) + tag + StringDecoder2.GetString(1580706472));
      return this;
    }

    private DocumentRenderer4.MarkupWriter NewLineBefore(TreeNode18 node)
    {
      // A break goes before any node whose parent is a HandlerAdapter, directly or through an
      // intermediate NodeWrapper7.
      if (node.Parent() is HandlerAdapter || node.Parent() is NodeWrapper7 && node.Parent().Parent() is HandlerAdapter)
      {
        this.WriteNewLine();
      }
      else
      {
        ElementNode4 elementNode = node as ElementNode4;
        if (elementNode != null)
        {
          HandlerAdapter handler = ((TreeNode18) elementNode).Parent() as HandlerAdapter;
          if (handler != null && handler.IsEnabled() && ((TreeNode18) elementNode).PreviousSibling() is TargetWrapper)
            this.WriteNewLine();
        }
        else
        {
          ElementReference reference = node as ElementReference;
          if (reference != null)
          {
            HandlerAdapter handler = ((TreeNode18) reference).Parent() as HandlerAdapter;
            if (handler != null && handler.IsEnabled() && ((TreeNode18) reference).PreviousSibling() is TargetWrapper)
              this.WriteNewLine();
          }
          else if (node is PairedTextNode && node.Parent() is HandlerAdapter || node is IndentedTextNode && node.Parent() is HandlerAdapter)
            this.WriteNewLine();
        }
      }
      return this;
    }

    private DocumentRenderer4.MarkupWriter NewLineAfterOpen(TreeNode18 node)
    {
      bool flag;
      // Block-like nodes start their content on a new line. A HandlerAdapter does so only when
      // disabled and holding at least one child that is not a ComScriptObject; one with no
      // children counts as scripts only.
      if ((object) node is ElementNode4 || node is MetadataBlock || node is ExpressionConverter || node is ElementReference || node is SerializableStructure)
        flag = true;
      else if (node is HandlerAdapter)
      {
        HandlerAdapter handler = (HandlerAdapter) node;
        flag = !handler.IsEnabled() && !DocumentRenderer4.MarkupWriter.ContainsOnlyScripts((TreeNode18) handler);
      }
      else
        flag = false;
      if (flag)
        this.WriteNewLine();
      return this;
    }

    private DocumentRenderer4.MarkupWriter NewLineAfter(TreeNode18 node)
    {
      // MetadataNode gets a trailing break only when its parent is a VisitableNode2; the other
      // listed types always do.
      if ((object) node is ExcludingFilterBase || node is DocumentWriterNode || node is BindableNode || node is MetadataNode && node.Parent() is VisitableNode2)
        this.WriteNewLine();
      return this;
    }

    public DocumentSection2 FindSymbol(Exporter exporter, string name)
    {
      // Walks the segment backwards with MovePrevious and returns the first section whose body
      // text equals name, compared ordinally ignoring case. The loop also ends at the first item
      // that is not a DocumentSection2, since the as cast yields null. The enumerator is disposed
      // on every path, including the early return.
      using (StepEnumerator enumerator = exporter.CreateSegment((ValueProvider) DocumentRenderer4.MarkupWriter.symbolKindSelector))
      {
        DocumentSection2 section;
        while ((section = enumerator.MovePrevious() as DocumentSection2) != null)
        {
          if (string.Equals(name, TextExtensions3.ToPlainText((TreeNode18) section.GetBody()), StringComparison.OrdinalIgnoreCase))
            return section;
        }
      }
      return (DocumentSection2) null;
    }

    private static bool ContainsOnlyScripts(TreeNode18 node)
    {
      // True when every child is a ComScriptObject, and also when there are no children.
      for (TreeNode18 child = node.FirstChild(); child != null; child = child.NextSibling())
      {
        if (!(child is ComScriptObject))
          return false;
      }
      return true;
    }

    internal sealed class SymbolKindSelector : ValueProvider
    {
      /// <summary>
      /// Gives DocumentSection2 nodes priority 1 and all other nodes 3.
      /// </summary>
      public override short GetPriority(TreeNode18 node) => node is DocumentSection2 ? (short) 1 : (short) 3;
    }
  }
}
