/*
 * Wraps a destination array. Its first element is a page object or a zero-based page index, its
 * second is the destination type name, and the rest are numeric parameters. The public factories
 * build this array with CreateArray and hand it to FromArray, which picks the subclass for the
 * type name. Subclasses read their parameters back through GetNumber. PageNumber is one-based
 * while the array stores the index zero-based.
 */
using System;
using System.Globalization;

namespace DraneZo.Annotations;

public abstract class ExplicitDestination : IAppointment
{
    private readonly Page page;

    private readonly int pageNumber;

    private readonly IItemList2 destinationArray;

    /// <summary>
    /// Invariant culture, so numbers formatted with it do not depend on the thread's culture.
    /// </summary>
    internal readonly CultureInfo Culture = CultureInfo.InvariantCulture;

    public Page Page => page;

    public int PageNumber => pageNumber;

    protected ExplicitDestination(Page page, ExplicitDestinationType type, params double[] values)
    {
        destinationArray = CreateArray(page, type, values);
        this.page = page;
        pageNumber = page.Number;
    }

    protected ExplicitDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
    {
        destinationArray = CreateArray(pageNumber, type, values);
        page = null;
        this.pageNumber = pageNumber;
    }

    /// <summary>
    /// The page comes from the first element: a number is taken as a zero-based index, so 2 gives
    /// page 3. A dictionary whose type entry holds the expected name is resolved to a Page when its
    /// reference is valid. In any other case page stays null and pageNumber stays 0.
    /// </summary>
    internal ExplicitDestination(IItemList2 array)
    {
        destinationArray = array;
        if (array[0].AsNumber() != null)
        {
            pageNumber = array[0].AsNumber().ToInt32() + 1;
        }
        else if (array[0].AsTreeNode() != null && array[0].AsDictionary() != null)
        {
            IPdfDictionary dictionary = array[0].AsDictionary();
            if (dictionary.ContainsKey(ResourceStrings.GetString(643887610)))
            {
                IDocumentNode3 typeNode = dictionary[ResourceStrings.GetString(643887610)];
                if (typeNode.AsName() != null && typeNode.AsName().GetName() == ResourceStrings.GetString(644049705))
                {
                    PageReference reference = new PageReference(array[0].AsTreeNode());
                    if (reference.IsValid())
                    {
                        page = new Page(reference);
                        pageNumber = page.Number;
                    }
                }
            }
        }
    }

    internal IItemList2 GetDestinationArray()
    {
        return destinationArray;
    }

    /// <summary>
    /// Returns 0.0 for an index past the end or for a non-numeric element, so absent optional
    /// parameters read as zero.
    /// </summary>
    protected double GetNumber(int index)
    {
        if (index < destinationArray.GetCount())
        {
            IDocumentNode3 node = destinationArray[index];
            if (node != null && node.AsNumber() != null)
            {
                return destinationArray[index].AsNumber().ToDouble();
            }
        }
        return 0.0;
    }

    public abstract override string ToString();

    /// <summary>
    /// An array with fewer than two elements has no type name and becomes a
    /// CustomExplicitDestination. Otherwise the second element's text selects one of eight
    /// subclasses, and a parsed type outside them throws PdfException.
    /// </summary>
    internal static ExplicitDestination FromArray(IItemList2 array)
    {
        if (array.GetCount() < 2)
        {
            return new CustomExplicitDestination(array);
        }
        string value = array[1].ToString();
        if (value == null)
        {
            throw new ArgumentException(ResourceStrings.GetString(644357314));
        }
        switch (DestinationTypeNames.Parse(value))
        {
            case ExplicitDestinationType.XYZ:
                return new XYZExplicitDestination(array);
            case ExplicitDestinationType.Fit:
                return new FitExplicitDestination(array);
            case ExplicitDestinationType.FitH:
                return new FitHExplicitDestination(array);
            case ExplicitDestinationType.FitV:
                return new FitVExplicitDestination(array);
            case ExplicitDestinationType.FitR:
                return new FitRExplicitDestination(array);
            case ExplicitDestinationType.FitB:
                return new FitBExplicitDestination(array);
            case ExplicitDestinationType.FitBH:
                return new FitBHExplicitDestination(array);
            case ExplicitDestinationType.FitBV:
                return new FitBVExplicitDestination(array);
            default:
                throw new PdfException(ResourceStrings.GetString(644357439));
        }
    }

    /// <summary>
    /// Appends the values in order after the page object and the type name; a null values array
    /// adds none.
    /// </summary>
    private static IItemList2 CreateArray(Page page, ExplicitDestinationType type, double[] values)
    {
        IItemList2 array = new PdfArray(page.EnginePage);
        array.Add(page.EnginePage);
        array.Add(new NativeNameObject(DestinationTypeNames.ToName(type)));
        int num = ((values != null) ? values.Length : 0);
        for (int i = 0; i < num; i++)
        {
            array.Add(new NativeNumberObject(values[i]));
        }
        return array;
    }

    private static IItemList2 CreateArray(int pageNumber, ExplicitDestinationType type, double[] values)
    {
        IItemList2 array = new PdfArray(ContextProvider.GetContext());
        // Stored zero-based: page 1 is written as 0, and the array constructor adds 1 back when
        // reading.
        array.Add(new NativeNumberObject(pageNumber - 1));
        array.Add(new NativeNameObject(DestinationTypeNames.ToName(type)));
        int num = ((values != null) ? values.Length : 0);
        for (int i = 0; i < num; i++)
        {
            array.Add(new NativeNumberObject(values[i]));
        }
        return array;
    }

    /// <summary>
    /// Round-trips through FromArray, so the returned object is the subclass that matches type.
    /// </summary>
    public static ExplicitDestination CreateDestination(Page page, ExplicitDestinationType type, params double[] values)
    {
        return FromArray(CreateArray(page, type, values));
    }

    /// <summary>
    /// The document argument is ignored; the call goes straight to the page-number overload.
    /// </summary>
    [Obsolete("Use the method without Document argument.")]
    public static ExplicitDestination CreateDestination(Document doc, int pageNumber, ExplicitDestinationType type, params double[] values)
    {
        return CreateDestination(pageNumber, type, values);
    }

    public static ExplicitDestination CreateDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
    {
        return FromArray(CreateArray(pageNumber, type, values));
    }
}
