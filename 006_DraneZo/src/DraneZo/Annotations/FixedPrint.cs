/*
 * Exposes a watermark annotation's fixed-print settings, which live in a separate dictionary that
 * is created on demand and referenced from the watermark's dictionary. GetAppearance finds or
 * creates that dictionary once and caches it. Every setter writes through GetAppearance, so
 * setting any property creates the entry if it is missing. The matrix getter reads back from the
 * dictionary, while the two translation getters return only the field values set through this
 * instance.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents FixedPrint annotation.
    /// </summary>
    public class FixedPrint
    {
        /// <summary>
        /// Cached matrix, filled from the dictionary on first read or by the setter.
        /// </summary>
        private Matrix matrix;
        /// <summary>
        /// Both translation fields start at 0 and are never loaded from the dictionary, so they
        /// reflect only values assigned through this object.
        /// </summary>
        private double horizontalTranslation;
        private double verticalTranslation;
        private INamedValueMap appearance;
        private WatermarkAnnotation watermark;

        internal FixedPrint(WatermarkAnnotation watermark)
        {
            this.watermark = watermark;
        }

        /// <summary>
        /// If the watermark lacks the entry, creates a dictionary under a new object number, gives
        /// it a constant name entry, and stores a reference to it under the same key that is read
        /// back right after. Later calls return the cached dictionary.
        /// </summary>
        internal INamedValueMap GetAppearance()
        {
            if (appearance == null)
            {
                if (!watermark.GetDictionaryObject().ContainsKey(StringDecoder2.DecodeString(1581205264)))
                {
                    INamedValueMap dictionary = watermark.GetDictionaryObject();
                    DictionaryNode fixedPrintDictionary = new DictionaryNode((DocumentContext)dictionary);
                    LazyPdfObject reference = new LazyPdfObject((DocumentContext)dictionary, dictionary.GetObjectTable().AllocateObjectNumber(), 0, (IStreamObject)fixedPrintDictionary);
                    fixedPrintDictionary.AddChild(StringDecoder2.DecodeString(1580725613), new PathReference(StringDecoder2.DecodeString(1581205264)));
                    watermark.GetDictionaryObject().AddChild(StringDecoder2.DecodeString(1581205264), (IStreamObject)reference);
                }
                appearance = watermark.GetDictionaryObject()[StringDecoder2.DecodeString(1581205264)].ToDictionary();
            }
            return appearance;
        }

        /// <summary>
        /// Describes a matrix that maps the form’s coordinate space into default user space. If the value is not set, returns null.
        /// </summary>
        public Matrix Matrix
        {
            get
            {
                // Returns null when the entry is absent or GetSdl yields null. Because the result
                // is cached, later changes to the dictionary are not seen.
                if ((matrix == null) && GetAppearance().ContainsKey(StringDecoder2.DecodeString(1580336656)) && (GetAppearance()[StringDecoder2.DecodeString(1580336656)].GetSdl() != null))
                {
                    matrix = new Matrix(GetAppearance()[StringDecoder2.DecodeString(1580336656)].GetSdl());
                }
                return this.matrix;
            }
            set
            {
                // The setter needs a non-null matrix, which is converted to an array object for
                // the dictionary.
                matrix = value;
                GetAppearance().AddChild(
                    StringDecoder2.DecodeString(1580336656), this.matrix.ToArrayObject(GetAppearance()));
            }
        }

        /// <summary>
        /// Amount to translate on x-axis while positioning watermark.
        /// </summary>
        public double HorizontalTranslation
        {
            get
            {
                return this.horizontalTranslation;
            }
            set
            {
                // The value is stored both in the field and as a number entry, but the getter
                // reads only the field.
                horizontalTranslation = value;
                GetAppearance().AddChild(
                    StringDecoder2.DecodeString(1580565810),
                    new NumericValue4(this.horizontalTranslation));
            }
        }

        /// <summary>
        /// Amount to translate on y-axis while positioning watermark.
        /// </summary>
        public double VerticalTranslation
        {
            get
            {
                return this.verticalTranslation;
            }
            set
            {
                verticalTranslation = value;
                GetAppearance().AddChild(
                    StringDecoder2.DecodeString(1580565914),
                    new NumericValue4(this.verticalTranslation));
            }
        }
    }
}
