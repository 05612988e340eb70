/*
 * Gives a watermark annotation a sub-dictionary stored under key StringLookup.Get(392080301),
 * creating it on first use as a new form object whose own type entry holds a name built from that
 * same string. GetAppearanceDictionary caches the sub-dictionary, and every property setter writes
 * through it. Matrix is read lazily from the sub-dictionary and cached, while the two translations
 * are write-through only: their getters return the last value set on this instance, or 0 before
 * any set.
 */
using System;


namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fixed print.
    /// </summary>
    public class FixedPrint
    {
        /// <summary>
        /// Cached matrix; stays null until an array entry is found or a value is assigned.
        /// </summary>
        private Matrix matrix;
        private double horizontalTranslation;
        private double verticalTranslation;
        private PdfDictionaryBase fixedPrintDictionary;
        private WatermarkAnnotation annotation;
        internal FixedPrint(WatermarkAnnotation annotation)
        {
            this.annotation = annotation;
        }
        internal PdfDictionaryBase GetAppearanceDictionary()
        {
            // The cache is filled once, so a later replacement of the annotation's entry is not
            // picked up.
            if (fixedPrintDictionary == null)
            {
                if (!annotation.GetDictionary().HasKey(StringLookup.Get(392080301)))
                {
                    PdfDictionaryBase fixedPrintDict = annotation.GetDictionary();
                    Func<int, string> m1 = StringLookup.Get;
                    PdfDictionaryBase dictionary = new PdfDictionary(fixedPrintDict);
                    // New form object numbered from the registry with generation 0, holding the
                    // fresh dictionary.
                    PdfObject f = new PdfFormObject(fixedPrintDict, fixedPrintDict.GetRegistry().GetNextNumber(), 0, dictionary);
                    dictionary.Set(m1(391533387), new PdfName(m1(392080301)));
                    annotation.GetDictionary().Set(m1(392080301), f);
                }
                // Read back from the annotation either way, so a newly created entry and an
                // existing one take the same ToDictionary path.
                fixedPrintDictionary = annotation.GetDictionary()[StringLookup.Get(392080301)].ToDictionary();
            }

            return fixedPrintDictionary;
        }

        /// <summary>
        /// Gets or sets the matrix value.
        /// </summary>
        public Matrix Matrix
        {
            get
            {
                // Only a present, array-valued entry is cached; otherwise null is returned and the
                // lookup repeats on the next get.
                if (matrix == null)
                {
                    if (GetAppearanceDictionary().HasKey(StringLookup.Get(391353641)))
                    {
                        if (GetAppearanceDictionary()[StringLookup.Get(391353641)].ToArray() != null)
                        {
                            matrix = new Matrix(GetAppearanceDictionary()[StringLookup.Get(391353641)].ToArray());
                        }
                    }
                }
                return matrix;
            }
            set
            {
                matrix = value;
                // value must not be null, because ToPdfValue is called on it.
                GetAppearanceDictionary().Set(StringLookup.Get(391353641), matrix.ToPdfValue(GetAppearanceDictionary()));
            }
        }
        /// <summary>
        /// Gets or sets the horizontal translation.
        /// </summary>
        public double HorizontalTranslation
        {
            get { return horizontalTranslation; }
            set
            {
                // Written straight to the dictionary; the field serves only the getter.
                horizontalTranslation = value;
                GetAppearanceDictionary().Set(StringLookup.Get(391389965), new PdfNumber(horizontalTranslation));
            }
        }
        /// <summary>
        /// Gets or sets the vertical translation.
        /// </summary>
        public double VerticalTranslation
        {
            get { return verticalTranslation; }
            set
            {
                verticalTranslation = value;
                GetAppearanceDictionary().Set(StringLookup.Get(391390037), new PdfNumber(verticalTranslation));
            }
        }
    }
}
