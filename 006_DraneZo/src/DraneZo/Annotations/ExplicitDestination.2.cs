using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class instance defines the destination that is located on the specific page.
    /// </summary>
    public abstract class ExplicitDestination : IAppointment
    {
        /// <summary>
        /// The destination array holds the page first, then the fit type name, then that type's
        /// numeric parameters.
        /// </summary>
        private readonly Page destinationPage;

        private readonly int destinationPageNumber;

        private readonly IItemList3 destinationArray;

        /// <summary>
        /// The invariant culture.
        /// </summary>
        internal readonly System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Creates an instance of the ExplicitDestination within the script based on current page and save it to PDF document
        /// </summary>
        /// <param name="page">Current page</param>
        /// <param name="type">ExplicitDestinationType </param>
        /// <param name="values">Double value of the ExplicitDestinationType </param>
        protected ExplicitDestination(Page page, ExplicitDestinationType type, params double[] values)
        {
            destinationArray = CreateArray(page, type, values);
            destinationPage = page;
            destinationPageNumber = page.Number;
        }

        /// <summary>
        /// Creates an instance of the ExplicitDestination within the script and save it to PDF document
        /// </summary>
        /// <param name="pageNumber">Number of the page where you need to create destination point</param>
        /// <param name="type">Type of ExplicitDesctination value</param>
        /// <param name="values">Double value of the ExplicitDestinationType </param>
        protected ExplicitDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
        {
            // Only the number is known here, so Page is null.
            destinationArray = CreateArray(pageNumber, type, values);
            destinationPage = null;
            destinationPageNumber = pageNumber;
        }

        /// <summary>
        /// Creates an instance of the ExplicitDestination within the script and save it to PDF document
        /// </summary>
        /// <param name="map">Destination array</param>
        internal ExplicitDestination(IItemList3 map)
        {
            invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            destinationArray = map;
            // The first element is either a zero-based page index, turned into a one-based number
            // (0 becomes page 1), or a reference to a page dictionary.
            if (map[0].AsNumber() != null)
            {
                destinationPageNumber = map[0].AsNumber().GetInt() + 1;
            }
            else if (map[0].AsReference() != null && map[0].AsDictionary() != null)
            {
                var dic = map[0].AsDictionary();
                // A Page is built only when the dictionary's entry under the looked-up key is the
                // expected name and the reference is valid. Otherwise Page is null and PageNumber
                // is 0.
                if (dic.Contains(StringTable5.Lookup(-844737472)) == true)
                {
                    var obj = dic[StringTable5.Lookup(-844737472)];
                    if (obj.AsName() != null && obj.AsName().GetName() == StringTable5.Lookup(-844767457))
                    {
                        var pageRef = new PageNodeWriter(map[0].AsReference());
                        if (pageRef.IsValid())
                        {
                            destinationPage = new Page(pageRef);
                            destinationPageNumber = destinationPage.Number;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Destination array.
        /// </summary>
        internal IItemList3 GetDestinationArray()
        {
            return destinationArray;
        }

        /// <summary>
        /// Page where destination points.
        /// </summary>
        public Page Page
        {
            get
            {
                return destinationPage;
            }
        }

        /// <summary>
        /// Number of the page.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return destinationPageNumber;
            }
        }

        /// <summary>
        /// Returns Number certain position in the array 
        /// </summary>
        /// <param name="index">Element's position</param>
        /// <returns>Element's value</returns>
        protected double GetNumber(int index)
        {
            // A missing or non-numeric entry reads as 0, so subclasses can read optional
            // parameters without bounds checks. For example, a two-element array gives 0 for index
            // 2.
            if (index < destinationArray.Count())
            {
                var eObj = destinationArray[index];
                if (eObj != null)
                {
                    var vl = eObj.AsNumber();
                    if (vl != null)
                    {
                        return vl.GetDouble();
                    }
                }
            }

            return 0;
        }

        internal static ExplicitDestination CreateFromArray(IItemList3 map)
        {
            // An array shorter than two elements has no fit type, so it becomes a custom
            // destination instead of raising an error.
            if (map.Count() < 2)
            {
                return new CustomExplicitDestination(map);
            }
            // The text of the second element picks the subclass. An unknown type throws
            // PdfException.
            string destType = map[1].ToString();
            if (destType == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844186079));
            }
            ExplicitDestinationType type = ExplicitDestinationNames.ParseDestinationType(destType);
            switch (type)
            {
                case ExplicitDestinationType.XYZ:
                    return new XYZExplicitDestination(map);

                case ExplicitDestinationType.Fit:
                    return new FitExplicitDestination(map);

                case ExplicitDestinationType.FitH:
                    return new FitHExplicitDestination(map);

                case ExplicitDestinationType.FitV:
                    return new FitVExplicitDestination(map);

                case ExplicitDestinationType.FitR:
                    return new FitRExplicitDestination(map);

                case ExplicitDestinationType.FitB:
                    return new FitBExplicitDestination(map);

                case ExplicitDestinationType.FitBH:
                    return new FitBHExplicitDestination(map);

                case ExplicitDestinationType.FitBV:
                    return new FitBVExplicitDestination(map);

                default:
                    throw new PdfException(StringTable5.Lookup(-844185876));
            }
        }

        /// <summary>
        /// Builds [page object, type name, values...], owned by the page. Null values count as no
        /// parameters.
        /// </summary>
        private static IItemList3 CreateArray(Page page, ExplicitDestinationType type, double[] values)
        {
            IItemList3 map = new PdfArray2(page.PageObject);
            map.Append(page.PageObject);
            map.Append(new PdfName(ExplicitDestinationNames.ToDestinationName(type)));
            int len = values != null ? values.Length : 0;
            for (int i = 0; i < len; i++)
            {
                map.Append(new PdfNumber(values[i]));
            }
            return map;
        }
        /// <summary>
        /// Stores a zero-based index, so page 3 is written as 2. Reading it back adds 1 again.
        /// </summary>
        private static IItemList3 CreateArray(int pageNum, ExplicitDestinationType type, double[] values)
        {
            IItemList3 map = new PdfArray2(ServiceHost2.GetInstance());
            map.Append(new PdfNumber(pageNum - 1));
            map.Append(new PdfName(ExplicitDestinationNames.ToDestinationName(type)));
            int len = values != null ? values.Length : 0;
            for (int i = 0; i < len; i++)
            {
                map.Append(new PdfNumber(values[i]));
            }
            return map;
        }

        /// <summary>
        /// Creates an instance of the ExplicitDestination within the script based on certain page and save it to PDF document
        /// </summary>
        /// <param name="page">Page where you need to create destination point</param>
        /// <param name="type">Type of ExplicitDesctination value</param>
        /// <param name="values">Double value of the ExplicitDestinationType </param>
        /// <returns>New ExplicitDestination instance.</returns>
        public static ExplicitDestination CreateDestination(Page page, ExplicitDestinationType type, params double[] values)
        {
            // Both factories pass through CreateFromArray, so the result is the concrete subclass
            // for the type and not a bare base instance.
            return CreateFromArray(CreateArray(page, type, values));
        }

        [Obsolete("Use the method without Document argument.")]
        public static ExplicitDestination CreateDestination(Document doc, int pageNumber, ExplicitDestinationType type, params double[] values)
        {
            return CreateDestination(pageNumber, type, values);
        }

        /// <summary>
        /// Creates an instance of the ExplicitDestination within the script based on certain page and save it to PDF document
        /// </summary>
        /// <param name="pageNumber">Number of the page where you need to create destination point</param>
        /// <param name="type">Type of ExplicitDesctination value</param>
        /// <param name="values">Double value of the ExplicitDestinationType </param>
        public static ExplicitDestination CreateDestination(int pageNumber, ExplicitDestinationType type, params double[] values)
        {
            return CreateFromArray(CreateArray(pageNumber, type, values));
        }

        /// <summary>
        /// Converts value to string.
        /// </summary>
        /// <returns>String value</returns>
        public abstract override string ToString();
    }
}
