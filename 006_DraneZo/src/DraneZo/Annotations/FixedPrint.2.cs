/*
 * Keeps the dictionary that says how a watermark annotation's appearance content is translated,
 * scaled or rotated for printing, creating it on first use. EnsureFormDictionary adds the
 * dictionary to the annotation as an indirect object when it is absent, then caches the resolved
 * dictionary. The Matrix getter and every setter go through it, so constructing this object
 * changes nothing until one of them is called.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Dictionary that specifies how to translate, scale or rotate appearance stream content in a print manner.
    /// </summary>
    public class FixedPrint
    {
        /// <summary>
        /// Cached matrix. It stays null until it is found in the dictionary or assigned.
        /// </summary>
        private Matrix matrix;

        /// <summary>
        /// The translation getters return only these fields. They start at 0 and change only
        /// through the setters, not from values already in the dictionary.
        /// </summary>
        private double horizontalTranslation = 0;

        private double verticalTranslation = 0;

        private INamedNodeCollection fixedPrintDictionary = null;

        private readonly WatermarkAnnotation annotation;

        internal FixedPrint(WatermarkAnnotation annotation)
        {
            this.annotation = annotation;
        }

        internal INamedNodeCollection EnsureFormDictionary()
        {
            if (this.fixedPrintDictionary == null)
            {
                // When the annotation lacks the entry, a new dictionary is created whose type name
                // uses the same table string as the key. It is wrapped as an indirect object with
                // the next object number and generation 0.
                if (!this.GetAnnotation().GetAnnotationDictionary().Contains(StringTable5.Lookup(-844187408)))
                {
                    INamedNodeCollection dict = this.GetAnnotation().GetAnnotationDictionary();
                    INamedNodeCollection printDict = new PdfDictionary((INodeContainer)dict);
                    IFlowNode printingDict = new IPropertyOwner((INodeContainer)dict, dict.GetStyle().NextObjectNumber(), 0, (PdfObject)printDict);
                    printDict.Set(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-844187408)));
                    dict.Set(StringTable5.Lookup(-844187408), (PdfObject)printingDict);
                }

                // The dictionary is read back through the annotation whether it was just created
                // or already existed. The cache then stops later replacements of that entry from
                // being seen.
                this.fixedPrintDictionary = this.annotation.GetAnnotationDictionary()[StringTable5.Lookup(-844187408)].ToDictionary();
            }

            return this.fixedPrintDictionary;
        }

        private WatermarkAnnotation GetAnnotation()
        {
            return this.annotation;
        }

        /// <summary>
        /// Gets or sets the matrix array (page 1075, 1.7 (3rd ed.)).
        /// </summary>
        public Matrix Matrix
        {
            get
            {
                // The matrix is built only when the entry exists and converts to an array.
                // Otherwise null is returned and the lookup is retried on the next read.
                if (this.matrix == null && this.EnsureFormDictionary().Contains(StringTable5.Lookup(-844916127)) && this.EnsureFormDictionary()[StringTable5.Lookup(-844916127)].ToArray() != null)
                {
                    this.matrix = new Matrix(this.EnsureFormDictionary()[StringTable5.Lookup(-844916127)].ToArray());
                }

                return this.matrix;
            }
            set
            {
                this.matrix = value;
                // The matrix is written to the dictionary as a PDF array.
                this.EnsureFormDictionary().Set(StringTable5.Lookup(-844916127), this.matrix.ToPdfArray(this.EnsureFormDictionary()));
            }
        }

        /// <summary>
        /// Gets or sets the horizontal translation.
        /// </summary>
        public double HorizontalTranslation
        {
            get
            {
                return this.horizontalTranslation;
            }
            set
            {
                this.horizontalTranslation = value;
                this.EnsureFormDictionary().Set(StringTable5.Lookup(-844882019), new PdfNumber(this.horizontalTranslation));
            }
        }

        /// <summary>
        /// Gets or sets the vertical translation.
        /// </summary>
        public double VerticalTranslation
        {
            get
            {
                return this.verticalTranslation;
            }
            set
            {
                this.verticalTranslation = value;
                this.EnsureFormDictionary().Set(StringTable5.Lookup(-844883851), new PdfNumber(this.verticalTranslation));
            }
        }
    }
}
