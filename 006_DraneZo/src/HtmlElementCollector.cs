/*
 * Finds matching elements under a document body and turns each into a descriptor for reporting.
 * GetChildren passes the body and the rule's enabled flag to Collect, then wraps every descriptor
 * as an encoding source tied to this provider. Collect keeps elements of one tag whose checked
 * attribute is null or empty, and skips any that sit inside an anchor with non-blank text. The
 * nested cache holds the filter and projection delegates, built on first use and reused after
 * that.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;

#nullable disable

internal sealed class HtmlElementCollector : ProviderBase3, IRule, IFrameReader
{
  /// <summary>
  /// The base call receives two decoded strings, then a title and a one-entry tag list are set;
  /// that tag is also the one Collect queries.
  /// </summary>
  public HtmlElementCollector()
    : base(StringDecoder2.GetString(1580488976), StringDecoder2.GetString(1580489002))
  {
    this.SetTitle(StringDecoder2.GetString(1580489018));
    this.SetTags(new string[1]{ StringDecoder2.GetString(1580669134) });
  }

  /// <summary>
  /// Returns an empty list when the root holds no elements of the tag.
  /// </summary>
  public IList<IFormatOptions> Collect(DomElement root, bool sharedResources)
  {
    List<IFormatOptions> objList1 = new List<IFormatOptions>();
    HtmlCollection elements = root.GetElementsByTagName(StringDecoder2.GetString(1580669134));
    if (elements.Length > 0)
    {
      // The filter keeps elements whose attribute reads as null or empty, despite the name
      // HasText; the projection casts with as, so an element that is not a DomElement becomes
      // null.
      IEnumerable<DomElement> candidates = elements.Where<Element6>(HtmlElementCollector.ElementFilterCache.hasTextFilter ?? (HtmlElementCollector.ElementFilterCache.hasTextFilter = new Func<Element6, bool>(HtmlElementCollector.ElementFilterCache.Instance.HasText))).Select<Element6, DomElement>(HtmlElementCollector.ElementFilterCache.asElementSelector ?? (HtmlElementCollector.ElementFilterCache.asElementSelector = new Func<Element6, DomElement>(HtmlElementCollector.ElementFilterCache.Instance.AsElement)));
      foreach (DomElement element in candidates)
      {
        // An element inside an anchor is reported only when the anchor's text content is blank;
        // every other kept element is reported without that check.
        if (element.ParentElement is AnchorElement)
        {
          if (StringSlices.IsBlank(element.ParentElement.TextContent))
            objList1.Add(DescriptorBase2.Create(sharedResources, (IRule) new ContentWrapper2(element), this.GetDescription()));
        }
        else
          objList1.Add(DescriptorBase2.Create(sharedResources, (IRule) new ContentWrapper2(element), this.GetDescription()));
      }
    }
    return (IList<IFormatOptions>) objList1;
  }

  /// <summary>
  /// The enabled flag is passed to Collect as the shared-resources argument, so it reaches each
  /// created descriptor.
  /// </summary>
  internal override IList<EncodingSource> GetChildren(Document8 combinedPackage)
  {
    List<EncodingSource> objList = new List<EncodingSource>();
    objList.AddRange(this.Collect(combinedPackage.Body, this.IsEnabled()).Select<IFormatOptions, EncodingSource>(new Func<IFormatOptions, EncodingSource>(this.ToSource)));
    return (IList<EncodingSource>) objList;
  }

  private EncodingSource ToSource(IFormatOptions options)
  {
    return new EncodingSource((ProviderBase3) this, options);
  }

  /// <summary>
  /// The delegate fields start null and are assigned the first time Collect needs them; later calls
  /// reuse them.
  /// </summary>
  [Serializable]
  private sealed class ElementFilterCache
  {
    public static readonly HtmlElementCollector.ElementFilterCache Instance = new HtmlElementCollector.ElementFilterCache();
    public static Func<Element6, bool> hasTextFilter;
    public static Func<Element6, DomElement> asElementSelector;

    internal bool HasText(Element6 element)
    {
      return string.IsNullOrEmpty(element.GetAttribute(StringDecoder2.GetString(1580653315)));
    }

    internal DomElement AsElement(Element6 element)
    {
      return element as DomElement;
    }
  }
}
