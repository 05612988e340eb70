using System;
using System.Globalization;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Specifies explicitly in the document where a destination should be displayed (which page and what zoom level).
    /// </summary>
    public abstract class ExplicitDestination : IAppointment
    {
        /// <summary>
        /// Set only when built from a Page object or from an indirect page reference. Otherwise it
        /// is null and only PageNumber is known.
        /// </summary>
        private readonly Page page;
        private readonly int pageNumber;
        private IItemCollection2 array;
        /// <summary>
        /// Invariant culture, so numbers formatted with it use '.' as the decimal separator
        /// whatever the thread culture is.
        /// </summary>
        internal readonly CultureInfo culture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplicitDestination"/> class.
        /// </summary>
        /// <param name="page">A destination page.</param>
        /// <param name="type">An explicit destination type.</param>
        /// <param name="values">The parameters for an explicit destination.</param>
        protected ExplicitDestination(Page page, ExplicitDestinationType type, params double[] values)
        {
            this.array = CreateArray(page, type, values);
            this.page = page;
            this.pageNumber = page.Number;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplicitDestination"/> class.
        /// </summary>
        /// <param name="pageNumber">A number of a destination page.</param>
        /// <param name="type">An explicit destination type.</param>
        /// <param name="values">The parameters for an explicit destination.</param>
        protected ExplicitDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
        {
            // PageNumber is one-based here; CreateArray stores it zero-based, so page 3 is written
            // as 2.
            this.array = CreateArray(pageNumber, type, values);
            this.page = null;
            this.pageNumber = pageNumber;
        }

        /// <summary>
        /// Reads an existing destination array. A numeric first element is a zero-based index, so 0
        /// gives PageNumber 1. For any first element that is neither a number nor a reference to a
        /// Page dictionary, Page stays null and PageNumber stays 0.
        /// </summary>
        internal ExplicitDestination(IItemCollection2 array)
        {
            this.array = array;

            // determine the field PageNumber and Page
            if (array[0].ToNumber() != null)
            {
                this.pageNumber = array[0].ToNumber().ToInt() + 1;
                return;
            }

            if (array[0].ToIndirectObject() != null && array[0].ToDictionary() != null)
            {
                var dict = array[0].ToDictionary();
                if (dict.ContainsKey("Type"))
                {
                    var actionDict = dict["Type"];
                    if (actionDict.ToName() != null && actionDict.ToName().GetName() == "Page")
                    {
                        var pageArray = new PdfPageReference(array[0].ToIndirectObject());
                        if (pageArray.isPageArray())
                        {
                            this.page = new Page(pageArray);
                            this.pageNumber = this.page.Number;
                        }
                    }
                }
            }
        }

        internal IItemCollection2 GetDestinationArray()
        {
            return this.array;
        }

        /// <summary>
        /// Gets a destination page.
        /// </summary>
        public Page Page
        {
            get { return this.page; }
        }

        /// <summary>
        /// Gets a number of a destination page.
        /// </summary>
        public int PageNumber
        {
            get { return this.pageNumber; }
        }

        /// <summary>
        /// Returns a floating point param of the array for this destination
        /// </summary>
        /// <param name="index">param index</param>
        /// <returns>param value</returns>
        protected double GetNumber(int index)
        {
            // Missing, null or non-numeric parameters read as 0. A short array such as [page /XYZ]
            // gives 0 for every index from 2 on.
            if (index < array.GetCount())
            {
                var el = array[index];
                if (el != null)
                {
                    var num = el.ToNumber();
                    if (num != null)
                    {
                        return num.ToDouble();
                    }
                }
            }

            return 0;
        }

        internal static ExplicitDestination ParseDestination(IItemCollection2 array)
        {
            // Arrays with fewer than two elements carry no type name and are kept as a
            // CustomExplicitDestination.
            if (array.GetCount() < 2)
            {
                return new CustomExplicitDestination(array);
            }

            var tagType = array[1].ToString();
            if (tagType == null)
            {
                throw new ArgumentException(StringTable3.GetString(-1480393854));
            }

            var type = DestinationTypeMapper.FromPdfString(tagType);

            // Each type maps to its own subclass. Any other value from the mapper raises
            // PdfException.
            switch (type)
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
                    throw new PdfException(StringTable3.GetString(-1480394167));
            }
        }

        private static IItemCollection2 CreateArray(Page page, ExplicitDestinationType type, double[] values)
        {
            // The page object itself is the first element, so the destination refers to that page
            // directly.
            IItemCollection2 tmpArray = new AnnotationsChangedNotice((IDocumentContext)page.pageObj);
            tmpArray.Add(page.pageObj);
            tmpArray.Add(new PdfName(DestinationTypeMapper.ToPdfString(type)));
            // A null values array adds only the page and the type.
            for (int i = 0, n = values != null ? values.Length : 0; i < n; i++)
            {
                tmpArray.Add(new CosNumberObject(values[i]));
            }

            return tmpArray;
        }

        private static IItemCollection2 CreateArray(int pageNumber, ExplicitDestinationType type, double[] values)
        {
            IItemCollection2 tmpArray = new AnnotationsChangedNotice((IDocumentContext)DefaultObjectContext.EmptyDocument());
            // Page numbers are stored zero-based: pageNumber 1 becomes 0. The array uses an empty
            // document context, since no page object is at hand.
            tmpArray.Add(new CosNumberObject(pageNumber - 1));
            tmpArray.Add(new PdfName(DestinationTypeMapper.ToPdfString(type)));
            for (int i = 0, n = values != null ? values.Length : 0; i < n; i++)
            {
                tmpArray.Add(new CosNumberObject(values[i]));
            }

            return tmpArray;
        }

        /// <summary>
        /// Creates the destination.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="type">The explicit destination type.</param>
        /// <param name="values">The explicit destination parameters.</param>
        /// <returns>The <see cref="ExplicitDestination"/>.</returns>
        public static ExplicitDestination CreateDestination(Page page, ExplicitDestinationType type, params double[] values)
        {
            // Goes through ParseDestination so that the result is the subclass matching type,
            // reading its values back from the array.
            return ParseDestination(CreateArray(page, type, values));
        }

        [Obsolete("Use the method without Document argument.")]
        public static ExplicitDestination CreateDestination(Document doc, int pageNumber,
            ExplicitDestinationType type, params double[] values)
        {
            return CreateDestination(pageNumber, type, values);
        }

        /// <summary>
        /// Creates the destination.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="type">The explicit destination type.</param>
        /// <param name="values">The explicit destination parameters.</param>
        /// <returns>The <see cref="ExplicitDestination"/>.</returns>
        public static ExplicitDestination CreateDestination(int pageNumber, ExplicitDestinationType type,
            params double[] values)
        {
            return ParseDestination(CreateArray(pageNumber, type, values));
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
        public abstract override string ToString();
    }
}
