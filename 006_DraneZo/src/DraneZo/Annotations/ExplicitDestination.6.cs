namespace DraneZo.Annotations
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Destinations with ExplicitDestinationType produced docs
    /// </summary>
    public abstract class ExplicitDestination : IAppointment
    {
        private readonly Page page;
        private readonly int pageNumber;
        private readonly IPdfArray destination;

        /// <summary>
        /// Gets a string representation of current object.
        /// </summary>
        /// <returns>A string representation of current object.</returns>
        public abstract override string ToString();

        /// <summary>
        /// Invariant culture keeps number formatting independent of the current thread culture.
        /// </summary>
        internal readonly CultureInfo culture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplicitDestination"/> class.
        /// </summary>
        /// <param name="page">The page that this destination refers to.</param>
        /// <param name="type">The page fitting type for this destination.</param>
        /// <param name="values">Destination parameters.</param>
        protected ExplicitDestination(Page page, ExplicitDestinationType type, params double[] values)
        {
            destination = BuildArray(page, type, values);
            this.page = page;
            pageNumber = page.Number;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplicitDestination"/> class.
        /// </summary>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="type">The page fitting type for this destination.</param>
        /// <param name="values">Destination parameters.</param>
        protected ExplicitDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
        {
            destination = BuildArray(pageNumber, type, values);
            page = null;
            this.pageNumber = pageNumber;
        }

        /// <summary>
        /// The first array element is either a 0-based page index or a page reference. For example,
        /// index 0 gives PageNumber 1. If neither form matches, Page stays null and PageNumber
        /// stays 0.
        /// </summary>
        internal ExplicitDestination(IPdfArray array)
        {
            destination = array;

            if (array[0].__ne0ed6a0e31708bedd3f22f73() != null)
            {
                pageNumber = array[0].__ne0ed6a0e31708bedd3f22f73().ReadInt() + 1;
            }
            else if (array[0].GetAttributeSet() != null && array[0].GetOwner2() != null)
            {
                INamedNodeCollection pageDictionary = array[0].GetOwner2();
                // A referenced dictionary is accepted as a page only when its type entry has the
                // expected name.
                if (pageDictionary.Contains(StringTable.bcuv(516014273)))
                {
                    IDocumentNode typeNode = pageDictionary[StringTable.bcuv(516014273)];
                    if (typeNode.GetNamedItem() != null && typeNode.GetNamedItem().GetTag() == StringTable.bcuv(516051971))
                    {
                        PageReference reference = new PageReference(array[0].GetAttributeSet());
                        // A Page object is built only when this reference check passes. Otherwise
                        // the destination stays unresolved.
                        if (reference.__nc1d5683caa810ed485d79d62())
                        {
                            page = new Page(reference);
                            pageNumber = page.Number;
                        }
                    }
                }
            }

            culture = CultureInfo.InvariantCulture;
        }

        internal IPdfArray GetDestinationArray()
        {
            return destination;
        }

        /// <summary>
        /// Gets the specified page.
        /// </summary>
        /// <value>The page.</value>
        public Page Page
        {
            get
            {
                return page;
            }
        }

        /// <summary>
        /// Gets the number of the specified page.
        /// </summary>
        /// <value>The number of the page.</value>
        public int PageNumber
        {
            get
            {
                return pageNumber;
            }
        }

        /// <summary>
        /// Gets double value by index from destination parameters.
        /// </summary>
        /// <param name="index">A location of the expected value in destination parameters.</param>
        /// <returns>The expected value.</returns>
        protected double GetNumber(int index)
        {
            // An index out of range, a null entry or a non-numeric entry yields 0 instead of
            // throwing.
            if (index < destination.__nae8e395f03884c0bc80e44e4())
            {
                IDocumentNode node = destination[index];
                if (node != null)
                {
                    IMeasurable2 number = node.__ne0ed6a0e31708bedd3f22f73();
                    if (number != null)
                    {
                        return number.ReadDouble();
                    }
                }
            }

            return 0D;
        }

        /// <summary>
        /// An array with fewer than 2 elements has no fit type and is wrapped as a custom
        /// destination. Otherwise the name in element 1 selects the subclass.
        /// </summary>
        internal static ExplicitDestination FromArray(IPdfArray array)
        {
            if (array.__nae8e395f03884c0bc80e44e4() < 2)
            {
                return new CustomExplicitDestination(array);
            }

            string item = array[1].ToString();
            // A type element whose string form is null is rejected before name lookup.
            if (item == null)
            {
                throw new ArgumentException(StringTable.bcuv(516503170));
            }

            ExplicitDestinationType type = DestinationNames.FromName(item);

            switch (type)
            {
                default:
                    // Any name that does not map to a listed fit type raises PdfException.
                    throw new PdfException(StringTable.bcuv(516503245));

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
        }

        /// <summary>
        /// The layout is [page, /Type, values...]. Values are appended in the given order, and
        /// their count is not checked against the type. A null values array adds no parameters. For
        /// example, XYZ with (100, 700, 0) gives [page /XYZ 100 700 0].
        /// </summary>
        private static IPdfArray BuildArray(Page page, ExplicitDestinationType type, double[] values)
        {
            IPdfArray destination = new PdfArray((INodeBase)page.hhjn);

            destination.Put((IDocumentNode)page.hhjn);
            destination.Put(new PdfName(DestinationNames.ToName(type))); // destination type

            int valueCount = (values == null ? 0 : values.Length);

            // add destination parameters
            for (int index = 0; index < valueCount; index++)
            {
                destination.Put(new PdfNumber(values[index]));
            }

            return destination;
        }

        private static IPdfArray BuildArray(int page, ExplicitDestinationType type, double[] values)
        {
            IPdfArray destination = new PdfArray((INodeBase)PdfDocumentFactory.gptg());

            // Pages are stored 0-based, so page number 3 is written as 2. FromArray adds 1 back
            // when reading.
            destination.Put(new PdfNumber((double)(page - 1)));
            destination.Put(new PdfName(DestinationNames.ToName(type))); // destination type

            int valueCount = (values == null ? 0 : values.Length);

            // add destination parameters
            for (int index = 0; index < valueCount; index++)
            {
                destination.Put(new PdfNumber(values[index]));
            }

            return destination;
        }

        /// <summary>
        /// Creates the destination.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="type">The type.</param>
        /// <param name="values">The values.</param>
        /// <returns>Created link.</returns>
        public static ExplicitDestination CreateDestination(Page page, ExplicitDestinationType type,
            params double[] values)
        {
            // The array is round-tripped through FromArray so that the returned object is the
            // subclass matching the type.
            return FromArray(BuildArray(page, type, values));
        }

        /// <summary>
        /// Creates the destination.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="type">The type.</param>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        [System.Obsolete("Use the method without Document argument.")]
        public static ExplicitDestination CreateDestination(Document doc, int pageNumber, ExplicitDestinationType type, params double[] values)
        {
            return CreateDestination(pageNumber, type, values);
        }

        /// <summary>
        /// Creates the destination.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="type">The type.</param>
        /// <param name="values">The values.</param>
        /// <returns>Created link.</returns>
        public static ExplicitDestination CreateDestination(int pageNumber, ExplicitDestinationType type,
            params double[] values)
        {
            return FromArray(BuildArray(pageNumber, type, values));
        }
    }
}
