using System;
using System.Globalization;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines an explicit destination to go to when an associated document-level Open or Go To action is performed.
    /// </summary>
    public abstract class ExplicitDestination : IAppointment
    {
        /// <summary>
        /// Page stays null for destinations built from a page number, and also when the array's
        /// first element is not a valid page reference.
        /// </summary>
        private readonly Page page;
        private readonly int pageNumber;
        private readonly INodeList destinationArray;
        internal readonly CultureInfo invariantCulture = CultureInfo.InvariantCulture;

        protected ExplicitDestination(Page page, ExplicitDestinationType type, params double[] values)
        {
            destinationArray = GetDestinationArray(page, type, values);
            this.page = page;
            this.pageNumber = page.Number;
        }

        /// <summary>
        /// pageNumber is 1-based, while the array stores a zero-based index: page 3 is written as
        /// 2.
        /// </summary>
        protected ExplicitDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
        {
            destinationArray = GetDestinationArray(pageNumber, type, values);
            this.page = null;
            this.pageNumber = pageNumber;
        }

        /// <summary>
        /// Initializes an instance of the ExplicitDestination class from the given 'destinationArray'
        /// </summary>
        /// <param name="destinationArray">Should be an array cosObject</param>
        internal ExplicitDestination(INodeList destinationArray)
        {
            invariantCulture = CultureInfo.InvariantCulture;
            this.destinationArray = destinationArray;

            // A numeric first element is a zero-based page index: 0 gives PageNumber 1. The method
            // returns early, so Page stays null.
            if (destinationArray[0].ToNumber() != null)// reference to a PDF page by its consecutive index.
            {
                pageNumber = destinationArray[0].ToNumber().IntValue() + 1;
                return;
            }

            // Otherwise the first element must refer to a dictionary whose type entry has the
            // expected name. If any check fails, Page is null and PageNumber is 0.
            if (destinationArray[0].GetValue() != null && destinationArray[0].GetCanvas() != null) // physical page object
            {
                PdfDictionary pageObj = destinationArray[0].GetCanvas();
                if (pageObj.ContainsKey(StringTable.GetString(-293233686)))
                {
                    // The /Page name should be defined as well.
                    IStyleContext2 type = pageObj[StringTable.GetString(-293233686)];
                    if (type.GetFont() != null && type.GetFont().GetName() == StringTable.GetString(-293207389))
                    {
                        PdfPageReference objRef = new PdfPageReference(destinationArray[0].GetValue());
                        if (objRef.IsValid())
                        {
                            page = new Page(objRef);
                            pageNumber = page.Number;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the DestinationArray object, that represents this destination.
        /// </summary>
        internal INodeList GetDestinationArray()
        {
            return destinationArray;
        }

        /// <summary>
        /// Gets the explicit destination's page.
        /// </summary>
        public Page Page
        {
            get { return page; }
        }

        /// <summary>
        /// Gets the explicit destination's page number.
        /// </summary>
        public int PageNumber
        {
            get { return pageNumber; }
        }

        /// <summary>
        /// Gets the number at the given index of the destination array.
        /// </summary>
        protected double GetNumber(int index)
        {
            // Returns 0 for an index past the end, a null element, or a non-numeric element, so
            // callers cannot tell a real 0 from an absent value.
            if (index < destinationArray.GetLength())
            {
                IStyleContext2 p = destinationArray[index];
                if (p != null)
                {
                    INumericValue pan = p.ToNumber();
                    if (pan != null) return pan.DoubleValue();
                }
            }
            return 0d;
        }

        /// <summary>
        /// Factory method to produce ExplicitDestination subclass instance based on
        /// explicit destination type.
        /// </summary>
        /// <param name="destinationArray">Array cos objects</param>
        /// <returns>If the type is unknown, then CustomExplicitDestination is created.</returns>
        /// <exception cref="System.ArgumentException">If the destination array is malformed.</exception>
        internal static ExplicitDestination CreateFromArray(INodeList destinationArray)
        {
            // according to implementation note #154 in PDF 1.7 specs
            if (destinationArray.GetLength() < 2)
            {
                // An array with fewer than two elements has no type name, so it becomes a custom
                // destination instead of an error.
                return new CustomExplicitDestination(destinationArray);
            }

            string s = destinationArray[1].ToString();
            if (s == null) throw new System.ArgumentException(StringTable.GetString(-292717981));
            var type = DestinationTypeConverter.FromString(s);
            // Only these eight type names are accepted; any other converted type throws
            // PdfException.
            switch (type)
            {
                case ExplicitDestinationType.XYZ:
                    return new XYZExplicitDestination(destinationArray);
                case ExplicitDestinationType.Fit:
                    return new FitExplicitDestination(destinationArray);
                case ExplicitDestinationType.FitH:
                    return new FitHExplicitDestination(destinationArray);
                case ExplicitDestinationType.FitV:
                    return new FitVExplicitDestination(destinationArray);
                case ExplicitDestinationType.FitR:
                    return new FitRExplicitDestination(destinationArray);
                case ExplicitDestinationType.FitB:
                    return new FitBExplicitDestination(destinationArray);
                case ExplicitDestinationType.FitBH:
                    return new FitBHExplicitDestination(destinationArray);
                case ExplicitDestinationType.FitBV:
                    return new FitBVExplicitDestination(destinationArray);
                default:
                    throw new PdfException(StringTable.GetString(-292717896));
            }
        }

        /// <summary>
        /// Static method for generating appropriated Array object.
        /// </summary>
        private static INodeList GetDestinationArray(Page page, ExplicitDestinationType type, double[] values)
        {
            // The array is owned by the page's engine object, so page must not be null.
            INodeList destinationArray = new PdfArrayImpl(page.EnginePage);

            destinationArray.Add(page.EnginePage);
            destinationArray.Add(new PdfName(DestinationTypeConverter.ToName(type)));

            // Null values are allowed and give an array holding only the page and the type name.
            int count = values == null ? 0 : values.Length;

            for (int i = 0; i < count; i++)
            {
                destinationArray.Add(new PdfNumberObject(values[i]));
            }

            return destinationArray;
        }

        /// <summary>
        /// Static method for generating appropriated Array object.
        /// </summary>
        private static INodeList GetDestinationArray(int pageNumber, ExplicitDestinationType type, double[] values)
        {
            // A number-based array belongs to the default provider document, not to any particular
            // document.
            INodeList destinationArray = new PdfArrayImpl(PdfDocumentProvider.GetDefault());
            destinationArray.Add(new PdfNumberObject(pageNumber - 1));
            destinationArray.Add(new PdfName(DestinationTypeConverter.ToName(type)));
            int count = values == null ? 0 : values.Length;

            for (int i = 0; i < count; i++)
            {
                destinationArray.Add(new PdfNumberObject(values[i]));
            }

            return destinationArray;
        }

        /// <summary>
        /// Factory static method for explicit destination creation.
        /// </summary>
        /// <param name="page">Page.</param>
        /// <param name="type">Type.</param>
        /// <param name="values">Values.</param>
        /// <returns>ExplicitDestination object.</returns>
        /// <example>
        /// This example shows how you can use <see cref="ExplicitDestination"/>
        /// to create an explicit or named destination that can be referenced from other parts of PDF file or another PDF file and use it
        /// as a destination for 2 remote-goto type actions.
        /// <code source="Examples/CSharp/Annotations/WorkingWithDocumentLevelExplicitDestinations.cs" region="AddingAnExplicitDestinationToA4LandscapePage" lang="C#" />
        /// </example>
        public static ExplicitDestination CreateDestination(Page page, ExplicitDestinationType type, params double[] values)
        {
            // The built array is parsed again, so the subclass is chosen by type name and Page or
            // PageNumber is recovered from the first element. For page number 5, the array stores
            // 4 and PageNumber comes back as 5.
            return CreateFromArray(GetDestinationArray(page, type, values));
        }

        /// <summary>
        /// Factory static method for explicit destination creation.
        /// </summary>
        /// <param name="doc">Args for backward compatible</param>
        /// <param name="pageNumber">The page out of those that present in the file, starting with 1.</param>
        /// <param name="type">Type.</param>
        /// <param name="values">Values.</param>
        /// <returns>ExplicitDestination object.</returns>
        /// <example>
        /// This example shows how you can use <see cref="ExplicitDestination"/>
        /// to create an explicit or named destination that can be referenced from other parts of PDF file or another PDF file and use it
        /// as a destination for 2 remote-goto type actions.
        /// <code source="Examples/CSharp/Annotations/WorkingWithDocumentLevelExplicitDestinations.cs" region="AddingAnExplicitDestinationToA4LandscapePage" lang="C#" />
        /// </example>
        [Obsolete("Use the method without Document argument.")]
        public static ExplicitDestination CreateDestination(Document doc, int pageNumber, ExplicitDestinationType type, params double[] values)
        {
            // The document argument is ignored.
            return CreateDestination(pageNumber, type, values);
        }

        /// <summary>
        /// Factory static method for explicit destination creation.
        /// </summary>
        /// <param name="pageNumber">The page out of those that present in the file, starting with 1.</param>
        /// <param name="type">Type.</param>
        /// <param name="values">Values.</param>
        /// <returns>ExplicitDestination object.</returns>
        /// <example>
        /// This example shows how you can use <see cref="ExplicitDestination"/>
        /// to create an explicit or named destination that can be referenced from other parts of PDF file or another PDF file and use it
        /// as a destination for 2 remote-goto type actions.
        /// <code source="Examples/CSharp/Annotations/WorkingWithDocumentLevelExplicitDestinations.cs" region="AddingAnExplicitDestinationToA4LandscapePage" lang="C#" />
        /// </example>
        public static ExplicitDestination CreateDestination(int pageNumber, ExplicitDestinationType type,
                                                            params double[] values)
        {
            return CreateFromArray(GetDestinationArray(pageNumber, type, values));
        }

        /// <summary>
        /// Return string ExplicitDestination, which will reflect the contents of destinationArray of this explicit destination
        /// </summary>
        /// <returns>string</returns>
        public abstract override string ToString();
    }
}
