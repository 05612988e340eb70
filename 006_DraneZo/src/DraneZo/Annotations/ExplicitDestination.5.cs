using System;
namespace DraneZo.Annotations
{
	/// <summary>
	/// Abstract class for explicit destination.
	/// </summary>
	public abstract class ExplicitDestination : IAppointment
    {
        private readonly Page page;
        private readonly int pageNumber;
        private readonly PdfArray destination;

        /// <summary>
        /// Returns a string that represents the destination.
        /// </summary>
        /// <returns>String representation.</returns>
        public abstract override string ToString();

        /// <summary>
        /// Invariant culture keeps number formatting independent of the current thread's culture.
        /// </summary>
        internal readonly System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExplicitDestination"/> class.
		/// </summary>
		/// <param name="page">The link page.</param>
		/// <param name="type">The explicit destination type.</param>
		/// <param name="values">The values.</param>
		protected ExplicitDestination(Page page, ExplicitDestinationType type, params double[] values)
		{
			this.destination = ExplicitDestination.BuildArray(page, type, values);
			this.page = page;
			this.pageNumber = page.Number;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExplicitDestination"/> class.
		/// </summary>
		/// <param name="pageNumber">The link page number (the first page of the document has the number 1).</param>
		/// <param name="type">The explicit destination type.</param>
		/// <param name="values">The values.</param>
		protected ExplicitDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
		{
			// No page object is kept, only the number; the array stores it zero-based.
			this.destination = ExplicitDestination.BuildArray(pageNumber, type, values);
			this.page = (Page)null;
			this.pageNumber = pageNumber;
		}

		/// <summary>
		/// The first array element is either a zero-based page index (0 gives PageNumber 1) or a
		/// page reference. For a reference, Page and PageNumber are set only when it points to a
		/// dictionary whose type entry has the expected name and the reader is valid. Otherwise
		/// Page stays null and PageNumber stays 0.
		/// </summary>
		internal ExplicitDestination(PdfArray array)
		{
            this.culture = System.Globalization.CultureInfo.InvariantCulture;
            this.destination = array;
            if (array[0].AsNumber() != null)
			{
				this.pageNumber = array[0].AsNumber().ToInt32() + 1;
			}
			else
			{
				if (array[0].GetOwnerStyle() == null || array[0].GetCollection() == null)
					return;
				IObjectDictionary dictionary = array[0].GetCollection();
				if (!dictionary.ContainsKey(StringTable2.GetString2(-1499676679)))
					return;
				IDocumentNode2 typeNode = dictionary[StringTable2.GetString2(-1499676679)];
				if (typeNode.GetChildren2() == null || !(typeNode.GetChildren2().GetName() == StringTable2.GetString2(-1499515840)))
					return;
				DestinationArrayReader reader = new DestinationArrayReader(array[0].GetOwnerStyle());
				if (!reader.IsValid())
					return;
				this.page = new Page(reader);
				this.pageNumber = this.page.Number;
			}
		}

		internal PdfArray GetDestinationArray()
		{
			return this.destination;
		}

		/// <summary>
		/// Gets the link page.
		/// </summary>
		/// <value>The link page.</value>
		public Page Page
		{
			get
			{
				return this.page;
			}
		}

		/// <summary>
		/// Gets the link page number.
		/// </summary>
		public int PageNumber
		{
			get
			{
				return this.pageNumber;
			}
		}

		/// <summary>
		/// Gets the number.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>Number.</returns>
		protected double GetNumber(int index)
		{
			// Entries that are out of range, null or not numeric read as 0.0, so absent parameters
			// default to zero.
			if (index < this.destination.GetCount())
			{
				IDocumentNode2 node = this.destination[index];
				if (node != null)
				{
					IntegerValue2 number = node.AsNumber();
					if (number != null)
						return number.ToDouble();
				}
			}
			return 0.0;
		}

		/// <summary>
		/// Arrays with fewer than two elements carry no type name and become a custom destination.
		/// The second element selects the concrete class; an unrecognised type throws.
		/// </summary>
		internal static ExplicitDestination FromArray(PdfArray array)
		{
			if (array.GetCount() < 2)
				return (ExplicitDestination)new CustomExplicitDestination(array);
			string str = array[1].ToString();
			if (str == null)
				throw new ArgumentException(StringTable2.GetString2(-1500236168));
			ExplicitDestinationType result = DestinationTypeConverter.Parse(str);
            switch (result)
			{
				case ExplicitDestinationType.XYZ:
					return (ExplicitDestination)new XYZExplicitDestination(array);
				case ExplicitDestinationType.Fit:
					return (ExplicitDestination)new FitExplicitDestination(array);
				case ExplicitDestinationType.FitH:
					return (ExplicitDestination)new FitHExplicitDestination(array);
				case ExplicitDestinationType.FitV:
					return (ExplicitDestination)new FitVExplicitDestination(array);
				case ExplicitDestinationType.FitR:
					return (ExplicitDestination)new FitRExplicitDestination(array);
				case ExplicitDestinationType.FitB:
					return (ExplicitDestination)new FitBExplicitDestination(array);
				case ExplicitDestinationType.FitBH:
					return (ExplicitDestination)new FitBHExplicitDestination(array);
				case ExplicitDestinationType.FitBV:
					return (ExplicitDestination)new FitBVExplicitDestination(array);
				default:
					throw new PdfException(StringTable2.GetString2(-1500236225));
			}
		}

		/// <summary>
		/// The layout is page reference, type name, then the values in order, e.g. page, XYZ, 100,
		/// 200, 0. A null values array adds nothing.
		/// </summary>
		private static PdfArray BuildArray(
		  Page page,
		  ExplicitDestinationType type,
		  double[] values)
		{
			PdfArray pdfArray = new AnnotationReference((IDocumentNode)page.EnginePage);
			pdfArray.Add((IDocumentNode2)page.EnginePage);
			pdfArray.Add((IDocumentNode2)new PdfName(DestinationTypeConverter.ToName(type)));
			int num = values == null ? 0 : values.Length;
			for (int index = 0; index < num; ++index)
				pdfArray.Add((IDocumentNode2)new PdfNumberObject(values[index]));
			return pdfArray;
		}

		private static PdfArray BuildArray(
		  int pageNumber,
		  ExplicitDestinationType type,
		  double[] values)
		{
			PdfArray pdfArray = new AnnotationReference((IDocumentNode)DocumentProvider.GetCurrent());
			// Stored zero-based, so page 3 is written as 2.
			pdfArray.Add((IDocumentNode2)new PdfNumberObject((double)(pageNumber - 1)));
			pdfArray.Add((IDocumentNode2)new PdfName(DestinationTypeConverter.ToName(type)));
			int num = values == null ? 0 : values.Length;
			for (int index = 0; index < num; ++index)
				pdfArray.Add((IDocumentNode2)new PdfNumberObject(values[index]));
			return pdfArray;
		}

		/// <summary>
		/// Creates the destination.
		/// </summary>
		/// <param name="page">The link page.</param>
		/// <param name="type">The explicit destination type.</param>
		/// <param name="values">The values.</param>
		/// <returns>Instance of a Explicit destination class.</returns>
		public static ExplicitDestination CreateDestination(
		  Page page,
		  ExplicitDestinationType type,
		  params double[] values)
		{
			// Goes through FromArray so the caller gets the concrete subclass for the type.
			return ExplicitDestination.FromArray(ExplicitDestination.BuildArray(page, type, values));
		}

		/// <summary>
		/// Creates the destination.
		/// </summary>
		/// <param name="doc">The doc.<br />
		/// Notice: parameter is not used</param>
		/// <param name="pageNumber">The link page number (the first page of the document has the number 1).</param>
		/// <param name="type">The explicit destination type.</param>
		/// <param name="values">The values.</param>
		/// <returns>Instance of a Explicit destination class.</returns>
		[Obsolete("Use the method without Document argument.")]
		public static ExplicitDestination CreateDestination(
		  Document doc,
		  int pageNumber,
		  ExplicitDestinationType type,
		  params double[] values)
		{
			// The document argument is ignored; this forwards to the overload without it.
			return DraneZo.Annotations.ExplicitDestination.CreateDestination(pageNumber, type, values);
		}

		/// <summary>
		/// Creates the destination.
		/// </summary>
		/// <param name="pageNumber">The link page number (the first page of the document has the number 1).</param>
		/// <param name="type">The explicit destination type.</param>
		/// <param name="values">The values.</param>
		/// <returns>Instance of a Explicit destination class.</returns>
		public static ExplicitDestination CreateDestination(
		  int pageNumber,
		  ExplicitDestinationType type,
		  params double[] values)
		{
			return ExplicitDestination.FromArray(ExplicitDestination.BuildArray(pageNumber, type, values));
		}
	}
}
