/*
 * Builds and reads PDF explicit destination arrays, which say which page to show and how to fit it
 * in the view. The public constructors and the CreateDestination factories build the array from
 * either a page object or a one-based page number. FromArray reads the type name in the array's
 * second element and picks the matching subclass for it. The internal array constructor turns the
 * first element back into a page or page number. Subclasses read their numeric parameters by
 * position through GetNumber.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace DraneZo.Annotations;

/// <summary>Specifies the type of <see cref="T:DraneZo.Annotations.ExplicitDestination" />.</summary>
public abstract class ExplicitDestination : IAppointment
{
	private readonly Page page;

	private readonly int pageNumber;

	/// <summary>
	/// Element 0 holds the page object or a zero-based page index, element 1 holds the type name,
	/// and any later elements are the numeric parameters that GetNumber reads.
	/// </summary>
	private readonly IMutableNodeList destinationArray;

	internal readonly CultureInfo invariantCulture = CultureInfo.InvariantCulture;

	/// <summary>
	/// Returns the text representation of the destination.
	/// </summary>
	public abstract override string ToString();

	internal IMutableNodeList GetDestinationArray()
	{
		return destinationArray;
	}

	/// <summary>
	/// The array's first element is the page object itself. PageNumber is taken from the page.
	/// </summary>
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
	/// Gets <see cref="T:DraneZo.Annotations.ExplicitDestination" />'s page.
	/// </summary>
	public Page Page => page;

	/// <summary>
	/// Gets <see cref="T:DraneZo.Annotations.ExplicitDestination" />'s page number. Number of page.
	/// </summary>
	public int PageNumber => pageNumber;

	protected double GetNumber(int index)
	{
		// Missing parameters read as zero, so an index past the end, a null element or a
		// non-numeric element all give 0.0. For example, index 4 on a three-element array returns
		// 0.0.
		if (index < destinationArray.GetCount())
		{
			IStreamObject item = destinationArray[index];
			if (item != null)
			{
				INumericValue number = item.GetSm();
				if (number != null)
				{
					return number.DoubleValue();
				}
			}
		}
		return 0.0;
	}

	internal ExplicitDestination(IMutableNodeList array)
	{
		invariantCulture = CultureInfo.InvariantCulture;
		destinationArray = array;
		if (array[0].GetSm() != null)
		{
			// A numeric first element is a zero-based index, so a stored 2 becomes page number 3.
			pageNumber = array[0].GetSm().IntValue() + 1;
		}
		else if (array[0].GetWav() != null && array[0].GetDictionary() != null)
		{
			INamedValueMap pageDictionary = array[0].GetDictionary();
			if (pageDictionary.ContainsKey(StringDecoder2.GetString(1580725613)))
			{
				IStreamObject typeObject = pageDictionary[StringDecoder2.GetString(1580725613)];
				if (typeObject.GetYuv() != null && typeObject.GetYuv().GetValue() == StringDecoder2.GetString(1580483708))
				{
					PageTreeNode pageNode = new PageTreeNode(array[0].GetWav());
					if (pageNode.IsEmpty())
					{
						page = new Page(pageNode);
						pageNumber = page.Number;
					}
				}
			}
		}
	}

	internal static ExplicitDestination FromArray(IMutableNodeList array)
	{
		// An array with fewer than two elements has no type name to parse, so it becomes a custom
		// destination without any parsing.
		if (array.GetCount() < 2)
		{
			return new CustomExplicitDestination(array);
		}
		string text = array[1].ToString();
		if (text == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581204801));
		}
		ExplicitDestinationType explicitDestinationType = DestinationTypeConverter.ParseDestinationType(text);
		switch (explicitDestinationType)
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
		}
		// A parsed type that no case matches ends in a PdfException instead of a fallback
		// subclass.
		throw new PdfException(StringDecoder2.GetString(1581204764));
	}

	private static IMutableNodeList CreateArray(Page page, ExplicitDestinationType type, double[] values)
	{
		IMutableNodeList array = new JsonArrayNode(page.PageObject);
		array.Add(page.PageObject);
		array.Add(new PathReference(DestinationTypeConverter.ToDestinationName(type)));
		// A null values array counts as length zero, so the array then holds only the page and the
		// type name.
		for (int index = 0, length = values?.Length ?? 0; index < length; index++)
		{
			array.Add(new NumericValue4(values[index]));
		}
		return array;
	}

	private static IMutableNodeList CreateArray(int pageNumber, ExplicitDestinationType type, double[] values)
	{
		IMutableNodeList array = new JsonArrayNode(ServiceContainer4.GetInstance());
		// The page number is stored zero-based, so page 1 is written as 0.0. The array constructor
		// adds the one back when it reads the array.
		array.Add(new NumericValue4((double)(pageNumber - 1)));
		array.Add(new PathReference(DestinationTypeConverter.ToDestinationName(type)));
		for (int index = 0, length = values?.Length ?? 0; index < length; index++)
		{
			array.Add(new NumericValue4(values[index]));
		}
		return array;
	}

	///<summary>Retrieves the destination from document.
	/// Returns created destination.</summary>
	public static ExplicitDestination CreateDestination(Page page, ExplicitDestinationType type, params double[] values)
	{
		// Building the array and then passing it through FromArray means the returned object is
		// the subclass that matches type, not a direct instance of this abstract class.
		return FromArray(CreateArray(page, type, values));
	}

	///<summary>Retrieves the destination from document.
	/// Returns created destination.</summary>
	[Obsolete("Use the method without Document argument.")]
	public static ExplicitDestination CreateDestination(Document doc, int pageNumber, ExplicitDestinationType type, params double[] values)
	{
		// The document argument is ignored, and the call goes straight to the page-number
		// overload.
		return CreateDestination(pageNumber, type, values);
	}

	///<summary>Retrieves the destination from document.
	/// Returns created destination.</summary>
	public static ExplicitDestination CreateDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
	{
		return FromArray(CreateArray(pageNumber, type, values));
	}
}
