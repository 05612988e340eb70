/*
 * Reports elements of one decoded tag name whose text is blank once a decoded substring is
 * removed. GetChildren pulls those elements from the document. It returns one EncodingSource,
 * carrying this provider and its description, for each such element with no child elements. It
 * also returns one for each parent element whose matching children end with one that lacks a
 * decoded attribute. ElementPredicates supplies the filter and projection delegates, cached in
 * static fields so each is built on first use and reused by later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#nullable disable

internal sealed class DocumentSectionProvider : ProviderBase3, IRule
{
    /// <summary>
    /// The base receives two decoded strings; the title and a single tag are set afterwards, and
    /// the tag uses the same decoded value that GetChildren queries.
    /// </summary>
    public DocumentSectionProvider()
      : base(StringDecoder2.GetString(1580445424), StringDecoder2.GetString(1580445322))
    {
      this.SetTitle(StringDecoder2.GetString(1580445333));
      this.SetTags(new string[1]
      {
        StringDecoder2.GetString(1580443982)
      });
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
      List<EncodingSource> sourceList = new List<EncodingSource>();
      // Elements of the decoded name; when there are none, the empty list is returned.
      HtmlCollection elements = document.epvq(StringDecoder2.GetString(1580443982));
      if (((IEnumerable<Element6>) elements).Any<Element6>())
      {
        // source is lazy, so both loops below rerun the blank-text filter and the cast.
        IEnumerable<DomElement> source = ((IEnumerable<Element6>) elements)
          .Where<Element6>(DocumentSectionProvider.ElementPredicates.BlankTextTest ?? (DocumentSectionProvider.ElementPredicates.BlankTextTest = new Func<Element6, bool>(DocumentSectionProvider.ElementPredicates.Instance.IsBlankText)))
          .Select<Element6, DomElement>(DocumentSectionProvider.ElementPredicates.ElementSelector ?? (DocumentSectionProvider.ElementPredicates.ElementSelector = (Func<Element6, DomElement>) (element => element as DomElement)));
        // Blank elements with no child elements are reported as they stand.
        foreach (ContentWrapper2 wrapper in source
          .Where<DomElement>(DocumentSectionProvider.ElementPredicates.NoChildrenTest ?? (DocumentSectionProvider.ElementPredicates.NoChildrenTest = new Func<DomElement, bool>(DocumentSectionProvider.ElementPredicates.Instance.HasNoChildElements)))
          .Select<DomElement, ContentWrapper2>(DocumentSectionProvider.ElementPredicates.ElementRefSelector ?? (DocumentSectionProvider.ElementPredicates.ElementRefSelector = new Func<DomElement, ContentWrapper2>(DocumentSectionProvider.ElementPredicates.Instance.ToElementRef))))
          sourceList.Add(new EncodingSource(this, this.GetDescription(), wrapper));
        foreach (DomElement element in source.Where<DomElement>(DocumentSectionProvider.ElementPredicates.ChildrenTest ?? (DocumentSectionProvider.ElementPredicates.ChildrenTest = new Func<DomElement, bool>(DocumentSectionProvider.ElementPredicates.Instance.HasChildElements))))
        {
          // Starts true, so a parent with no matching child is skipped; each matching child
          // overwrites it, so only the last one's attribute decides. Example: a child with the
          // attribute set, then one without it, leaves false and the parent is reported.
          bool flag = true;
          foreach (Element6 child in element.Children)
          {
            if (child.TagName.ToLower() == StringDecoder2.GetString(1580669134))
              flag = !string.IsNullOrEmpty(child.GetAttribute(StringDecoder2.GetString(1580653315)));
          }
          if (!flag)
            sourceList.Add(new EncodingSource(this, this.GetDescription(), new ContentWrapper2(element)));
        }
      }
      return sourceList;
    }

    [Serializable]
    private sealed class ElementPredicates
    {
      public static readonly DocumentSectionProvider.ElementPredicates Instance = new DocumentSectionProvider.ElementPredicates();
      public static Func<Element6, bool> BlankTextTest;
      public static Func<Element6, DomElement> ElementSelector;
      public static Func<DomElement, bool> NoChildrenTest;
      public static Func<DomElement, ContentWrapper2> ElementRefSelector;
      public static Func<DomElement, bool> ChildrenTest;

      internal bool IsBlankText(Element6 element) => string.IsNullOrEmpty(element.TextContent.Replace(StringDecoder2.GetString(1580694430), string.Empty).Trim());

      internal bool HasNoChildElements(DomElement element) => element.ChildElementCount == 0;

      internal ContentWrapper2 ToElementRef(DomElement element) => new ContentWrapper2(element);

      internal bool HasChildElements(DomElement element) => element.ChildElementCount > 0;
    }
}
