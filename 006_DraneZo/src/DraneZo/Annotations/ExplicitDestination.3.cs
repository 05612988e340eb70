/*
 * Models a link target made of a page and a view type, stored as an array of page, type name and
 * numbers. Destinations built from a Page hold the page object; those built from a page number
 * store it zero-based. FromArray reads the type name at index 1 and picks the matching subclass,
 * which reads its numbers through GetNumber. The CreateDestination factories build the array and
 * pass it through FromArray, so callers get the concrete subclass.
 */
namespace DraneZo.Annotations
{
  using System;
  using System.Globalization;

  public abstract class ExplicitDestination : IAppointment
  {
    private readonly Page m_page;
    private readonly int m_pageNumber;
    private readonly IItemList3 m_arr;
    internal readonly CultureInfo InvariantCulture = CultureInfo.InvariantCulture;

    protected ExplicitDestination(Page page, ExplicitDestinationType type, params double[] values)
    {
      this.m_arr = ExplicitDestination.CreateArray(page, type, values);
      this.m_page = page;
      this.m_pageNumber = page.Number;
    }

    protected ExplicitDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
    {
      this.m_arr = ExplicitDestination.CreateArray(pageNumber, type, values);
      this.m_page = (Page) null;
      this.m_pageNumber = pageNumber;
    }

    /// <summary>
    /// Reads an array taken from a document: a numeric first entry is a zero-based page index,
    /// otherwise the first entry must be a page dictionary.
    /// </summary>
    internal ExplicitDestination(IItemList3 arr)
    {
      this.m_arr = arr;
      if (arr[0].GetSource() != null)
      {
        // A stored index of 2 gives PageNumber 3; Page stays null on this path.
        this.m_pageNumber = arr[0].GetSource().AsInt32() + 1;
      }
      else
      {
        // Any failed check returns early, leaving Page null and PageNumber 0.
        if (arr[0].GetDocument() == null || arr[0].GetDictionary() == null)
          return;
        INamedObjectCollection dictionary = arr[0].GetDictionary();
        if (!dictionary.ContainsKey(ResourceStrings.GetString(936656685)))
          return;
        IDocumentObject type = dictionary[ResourceStrings.GetString(936656685)];
        if (type.GetAttributes() == null || !(type.GetAttributes().GetName() == "Page"))
          return;
        PageReference pageReference = new PageReference(arr[0].GetDocument());
        if (!pageReference.HasPage())
          return;
        this.m_page = new Page(pageReference);
        this.m_pageNumber = this.m_page.Number;
      }
    }

    internal IItemList3 GetDestinationArray() => this.m_arr;

    public Page Page => this.m_page;

    public int PageNumber => this.m_pageNumber;

    /// <summary>
    /// Returns 0.0 when the index is past the end, the entry is null or the entry is not numeric;
    /// for an XYZ array [page, XYZ, 100, 700, 0], GetNumber(2) is 100.
    /// </summary>
    protected double GetNumber(int index)
    {
      if (index < this.m_arr.GetCount())
      {
        IDocumentObject pdfObject = this.m_arr[index];
        if (pdfObject != null)
        {
          INumericValue number = pdfObject.GetSource();
          if (number != null)
            return number.AsDouble();
        }
      }
      return 0.0;
    }

    internal static ExplicitDestination FromArray(IItemList3 arr)
    {
      // Arrays with fewer than two entries carry no type name, so they become a custom destination
      // instead of failing.
      if (arr.GetCount() < 2)
        return (ExplicitDestination) new CustomExplicitDestination(arr);
      string str = arr[1].ToString();
      if (str == null)
        throw new ArgumentException("Explicit destination array is corrupted");
      switch (DestinationTypeMapper.Parse(str))
      {
        case ExplicitDestinationType.XYZ:
          return (ExplicitDestination) new XYZExplicitDestination(arr);
        case ExplicitDestinationType.Fit:
          return (ExplicitDestination) new FitExplicitDestination(arr);
        case ExplicitDestinationType.FitH:
          return (ExplicitDestination) new FitHExplicitDestination(arr);
        case ExplicitDestinationType.FitV:
          return (ExplicitDestination) new FitVExplicitDestination(arr);
        case ExplicitDestinationType.FitR:
          return (ExplicitDestination) new FitRExplicitDestination(arr);
        case ExplicitDestinationType.FitB:
          return (ExplicitDestination) new FitBExplicitDestination(arr);
        case ExplicitDestinationType.FitBH:
          return (ExplicitDestination) new FitBHExplicitDestination(arr);
        case ExplicitDestinationType.FitBV:
          return (ExplicitDestination) new FitBVExplicitDestination(arr);
        default:
          // A name that DestinationTypeMapper maps to any other type makes this throw rather than
          // return a base instance.
          throw new PdfException("Invalid destination type");
      }
    }

    /// <summary>
    /// Values follow the type name in the order given; a null values array adds no numbers.
    /// </summary>
    private static IItemList3 CreateArray(Page page, ExplicitDestinationType type, double[] values)
    {
      IItemList3 arr = new DirectPdfArray((INodeBase) page.EnginePage);
      arr.Add((IDocumentObject) page.EnginePage);
      arr.Add((IDocumentObject) new PdfName(DestinationTypeMapper.GetName(type)));
      int length = values != null ? values.Length : 0;
      for (int index = 0; index < length; ++index)
        arr.Add((IDocumentObject) new PdfNumber(values[index]));
      return arr;
    }

    private static IItemList3 CreateArray(int pageNumber, ExplicitDestinationType type, double[] values)
    {
      IItemList3 arr = new DirectPdfArray((INodeBase) HostProvider.GetDefaultHost());
      // Page numbers are one-based here but stored zero-based, so page 1 becomes 0; the array
      // constructor adds 1 back when reading it.
      arr.Add((IDocumentObject) new PdfNumber((double) (pageNumber - 1)));
      arr.Add((IDocumentObject) new PdfName(DestinationTypeMapper.GetName(type)));
      int length = values != null ? values.Length : 0;
      for (int index = 0; index < length; ++index)
        arr.Add((IDocumentObject) new PdfNumber(values[index]));
      return arr;
    }

    public static ExplicitDestination CreateDestination(
      Page page,
      ExplicitDestinationType type,
      params double[] values)
    {
      return ExplicitDestination.FromArray(ExplicitDestination.CreateArray(page, type, values));
    }

    /// <summary>
    /// The document argument is ignored; the call forwards to the page-number overload.
    /// </summary>
    [Obsolete("Use the method without Document argument.")]
    public static ExplicitDestination CreateDestination(
      Document doc,
      int pageNumber,
      ExplicitDestinationType type,
      params double[] values)
    {
      return ExplicitDestination.CreateDestination(pageNumber, type, values);
    }

    public static ExplicitDestination CreateDestination(
      int pageNumber,
      ExplicitDestinationType type,
      params double[] values)
    {
      return ExplicitDestination.FromArray(ExplicitDestination.CreateArray(pageNumber, type, values));
    }

    public abstract override string ToString();
  }
}
