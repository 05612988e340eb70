using System;
using System.Globalization;
namespace DraneZo.InteractiveFeatures
{
	/// <summary>
	/// Defines the explicit destination.
	/// </summary>
	public abstract class ExplicitDestination : IAppointment
	{
		private readonly Page page;
		private readonly int pageNumber;
		private readonly PdfModel.IPdfArray destinationArray;
		internal readonly CultureInfo Culture = CultureInfo.InvariantCulture;
		internal PdfModel.IPdfArray GetDestinationArray()
		{
			return this.destinationArray;
		}
		/// <summary>
		/// Gets the page.
		/// </summary>
		/// <value>The page.</value>
		public Page Page
		{
			get
			{
				return this.page;
			}
		}
		/// <summary>
		/// Gets the number of page.
		/// </summary>
		/// <value>Number of the page.</value>
		public int PageNumber
		{
			get
			{
				return this.pageNumber;
			}
		}
		/// <summary>
		/// The type name at slot 1 picks the subclass; an unknown name throws ApplicationException,
		/// so every new destination type needs a case here.
		/// </summary>
		internal static ExplicitDestination CreateFromArray(PdfModel.IPdfArray array)
		{
			string text = array[1].ToString();
			if (text == null)
			{
				throw new ArgumentException("An attempt to create excplicit destination from invalid array.");
			}
			switch (PdfConversion.Class1127.smethod_1(text))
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
				throw new ApplicationException("Unknown explicit destination type");
			}
		}
		/// <summary>
		/// Builds the array as page reference, type name, then one number per value; null values
		/// gives an array with no parameters.
		/// </summary>
		private static PdfModel.IPdfArray CreateArrayForPage(Page targetPage, ExplicitDestinationType type, double[] values)
		{
			PdfModel.IPdfArray array = new PdfModel.PdfArray((PdfModel.IPdfContext)targetPage.interface31_0);
			array.imethod_40(targetPage.interface31_0 as PdfModel.IAnnotationDictionary);
			array.imethod_40(new DorroNix.PdfName(PdfConversion.Class1127.smethod_0(type)));
			int num = (values != null) ? values.Length : 0;
			for (int i = 0; i < num; i++)
			{
				array.imethod_40(new DorroNix.PdfNumber(values[i]));
			}
			return array;
		}
		/// <summary>
		/// Stores the page as a zero-based number, so page 1 is written as 0; the constructor that
		/// reads arrays adds 1 back.
		/// </summary>
		private static PdfModel.IPdfArray CreateArrayForPageNumber(int targetPageNumber, ExplicitDestinationType type, double[] values)
		{
			PdfModel.IPdfArray array = new PdfModel.PdfArray((PdfModel.IPdfContext)new DorroNix.PdfContext());
			array.imethod_40(new DorroNix.PdfNumber((double)(targetPageNumber - 1)));
			array.imethod_40(new DorroNix.PdfName(PdfConversion.Class1127.smethod_0(type)));
			int num = (values != null) ? values.Length : 0;
			for (int i = 0; i < num; i++)
			{
				array.imethod_40(new DorroNix.PdfNumber(values[i]));
			}
			return array;
		}
		/// <summary>
		/// The page must not be null, since both the array and the page number are read from it.
		/// </summary>
		protected ExplicitDestination(Page page, ExplicitDestinationType type, params double[] values)
		{
			this.destinationArray = ExplicitDestination.CreateArrayForPage(page, type, values);
			this.page = page;
			this.pageNumber = page.Number;
		}
		/// <summary>
		/// The page stays null here; only the number is known, so Page returns null for such
		/// destinations.
		/// </summary>
		protected ExplicitDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
		{
			this.destinationArray = ExplicitDestination.CreateArrayForPageNumber(pageNumber, type, values);
			this.page = null;
			this.pageNumber = pageNumber;
		}
		/// <summary>
		/// A numeric first entry is a zero-based page index, so 4 gives page number 5 and no Page
		/// object; otherwise a page is built from the referenced dictionary. If neither holds, the
		/// page is null and the number stays 0.
		/// </summary>
		internal ExplicitDestination(PdfModel.IPdfArray array)
		{
			this.destinationArray = array;
			if (array[0].imethod_24() != null)
			{
				this.pageNumber = array[0].imethod_24().imethod_39() + 1;
				return;
			}
			if (array[0].imethod_22() != null && array[0].imethod_18() != null)
			{
				this.page = new Page(new PdfText.Class392(array[0].imethod_22()));
				this.pageNumber = this.page.Number;
			}
		}
		/// <summary>
		/// Factory method for ExplicitDestination class.
		/// </summary>
		/// <param name="page">Page to apply to.</param>
		/// <param name="type">Explicit destination type.</param>
		/// <param name="values">List of parameters depending on type.</param>
		/// <returns>Instance of the ExplicitDestination subclass.</returns>
		public static ExplicitDestination CreateDestination(Page page, ExplicitDestinationType type, params double[] values)
		{
			// Builds the array first and lets CreateFromArray pick the subclass, so the result
			// type follows the type argument rather than the caller.
			return ExplicitDestination.CreateFromArray(ExplicitDestination.CreateArrayForPage(page, type, values));
		}
		/// <summary>
		/// Factory method for ExplicitDestination class.
		/// </summary>
		/// <param name="doc">Document to apply to.</param>
		/// <param name="pageNumber">Number of page to apply to.</param>
		/// <param name="type">Explicit destination type.</param>
		/// <param name="values">List of parameters depending on type.</param>
		/// <returns>Instance of ExplicitDestination subclass.</returns>
		[Obsolete("Use the method without Document argument.")]
		public static ExplicitDestination CreateDestination(Document doc, int pageNumber, ExplicitDestinationType type, params double[] values)
		{
			return ExplicitDestination.CreateDestination(pageNumber, type, values);
		}
		/// <summary>
		/// Factory method for ExplicitDestination class.
		/// </summary>
		/// <param name="pageNumber">Number of page to apply to.</param>
		/// <param name="type">Explicit destination type.</param>
		/// <param name="values">List of parameters depending on type.</param>
		/// <returns>Instance of ExplicitDestination subclass.</returns>
		public static ExplicitDestination CreateDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
		{
			return ExplicitDestination.CreateFromArray(ExplicitDestination.CreateArrayForPageNumber(pageNumber, type, values));
		}
	}
}
