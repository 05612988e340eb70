/*
 * Holds fixed print settings for a watermark annotation, kept in a dictionary attached to the
 * annotation under one resource key. GetFormDictionary creates that dictionary as an indirect
 * object the first time it is needed, if the annotation lacks it, and then caches it. Every setter
 * writes through it, so setting any property also brings the dictionary into existence. Matrix is
 * read lazily from the dictionary, while the translation getters return only values set on this
 * instance.
 */
using DraneZo.Annotations.XfdfCore;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Describes properties of page print, using fixed page settings
    /// </summary>
    public class FixedPrint
    {
        /// <summary>
        /// Cached Matrix, filled on the first successful get or by the setter.
        /// </summary>
        private Matrix matrix;
        /// <summary>
        /// Both translation fields start at 0 and are never loaded from the dictionary, so they
        /// reflect only values set through this object.
        /// </summary>
        private double horizontalTranslation;
        private double verticalTranslation;
        /// <summary>
        /// Cached result of GetFormDictionary; it stays null until the first call.
        /// </summary>
        private INamedObjectCollection formDictionary;
        private WatermarkAnnotation watermarkAnnotation;

        /// <summary>
        /// Constructor for FixedPrint class
        /// </summary>
        /// <param name="annotation">Watermark annotation</param>
        internal FixedPrint(WatermarkAnnotation annotation)
        {
            this.watermarkAnnotation = annotation;
        }


        /// <summary>
        /// When the entry is missing, builds a new dictionary and sets its own entry to a name made
        /// from the same resource string used as the lookup key. It then wraps the dictionary in a
        /// PdfIndirectObject, stores it on the annotation and reads it back through the indexer.
        /// Later calls return the cached value, even if the annotation's entry is replaced
        /// afterwards.
        /// </summary>
        internal INamedObjectCollection GetFormDictionary()
        {
            if (formDictionary == null)
            {
                if (!watermarkAnnotation.hcko().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(937217117)))
                {
                    INamedObjectCollection name = watermarkAnnotation.hcko();
                    PdfDictionary dict = new PdfDictionary(name);
                    INamedObjectCollection name1 = dict;
                    var gFormXmpman = new PdfIndirectObject(name, name.GetStyle().__n10a886427af2c2060bc77da3(), 0, name1);
                    IContentStream2 name2 = gFormXmpman;
                    dict.__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936656685), new PdfName(ResourceStrings.ezih(937217117)));
                    watermarkAnnotation.hcko().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(937217117), name2);
                }
                formDictionary = watermarkAnnotation.hcko()[ResourceStrings.ezih(937217117)].__nce988007bbac7410c647fb11();
            }
            return formDictionary;
        }

        private WatermarkAnnotation GetWatermarkAnnotation()
        {
            var fixedPrint = this;
            return fixedPrint.watermarkAnnotation;
        }

        /// <summary>
        /// Address to matrix transformation
        /// </summary>
        public Matrix Matrix
        {
            get
            {
                // Built only when the entry exists and GetLayout() is non-null. Otherwise null is
                // returned, and the lookup is tried again on the next get.
                if (matrix == null && GetFormDictionary().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936505038)) && GetFormDictionary()[ResourceStrings.ezih(936505038)].GetLayout() != null)
                {
                    matrix = new Matrix(GetFormDictionary()[ResourceStrings.ezih(936505038)].GetLayout());
                }
                return matrix;
            }
            set
            {
                matrix = value;
                // Stores matrix.hhup(GetFormDictionary()) under the entry, overwriting any earlier
                // one.
                GetFormDictionary().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936505038), matrix.hhup(GetFormDictionary()));
            }
        }

        /// <summary>
        /// Addres horizontal translation in fixed print
        /// </summary>
        public double HorizontalTranslation
        {
            get
            {
                return horizontalTranslation;
            }
            set
            {
                horizontalTranslation = value;
                // Written into the dictionary immediately, which creates the dictionary if it does
                // not exist yet.
                GetFormDictionary().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936799090), new PdfNumber(horizontalTranslation));
            }
        }

        /// <summary>
        /// Addres vertical translation in fixed print
        /// </summary>
        public double VerticalTranslation
        {
            get
            {
                return verticalTranslation;
            }
            set
            {
                verticalTranslation = value;
                // Written into the dictionary immediately, like the horizontal value.
                GetFormDictionary().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936799450), new PdfNumber(verticalTranslation));
            }
        }
    }

}
