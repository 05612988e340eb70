/*
 * Wraps a sub-dictionary of a watermark annotation that holds a matrix and two translation values.
 * Every access goes through GetOrCreateEntry, which on first use adds the entry as an indirect
 * object carrying a type name if the annotation lacks it, then caches it. The setters write both a
 * field and the dictionary. The translation getters return only the fields, so values already
 * stored in the dictionary read as 0 until they are set through this object.
 */
using System;
using System.Linq;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents Print settings of the watermark.
    /// </summary>
    public class FixedPrint
    {
        private Matrix matrix;
        private double horizontalTranslation;
        private double verticalTranslation;
        /// <summary>
        /// Null until GetOrCreateEntry first runs.
        /// </summary>
        private INamedNodeCollection printDict;
        private WatermarkAnnotation annotation;

        internal FixedPrint(WatermarkAnnotation annotation)
        {
            this.annotation = annotation;
        }

        internal INamedNodeCollection GetOrCreateEntry()
        {
            if (printDict == null)
            {
                if (!annotation.EngineDict().Contains(StringTable.Get(516502737)))
                {
                    INamedNodeCollection parent = annotation.EngineDict();
                    ExtGStateDictionary entry = new ExtGStateDictionary(parent);
                    // The new entry gets the next object number and generation 0.
                    PdfEntryBuilder builder = new PdfEntryBuilder(parent, parent.GetStyle().NextObjectNumber(),
                        0, entry);
                    IGraphicsNode node = builder;
                    entry.Set(StringTable.Get(516014273), new PdfName(StringTable.Get(516502737)));
                    annotation.EngineDict().Set(StringTable.Get(516502737), node);
                }
                // The entry is cached whether it was just created or already present.
                printDict = annotation.EngineDict()[StringTable.Get(516502737)].GetOwner2();
            }
            return printDict;
        }

        /// <summary>
        /// Gets or sets the matrix.
        /// </summary>
        /// <value>The matrix.</value>
        public Matrix Matrix
        {
            get
            {
                // The matrix is built only when the entry exists with non-null metadata; otherwise
                // the getter returns null.
                if (matrix == null && GetOrCreateEntry().Contains(StringTable.Get(516166233)) &&
                    GetOrCreateEntry()[StringTable.Get(516166233)].GetMetadata() != null)
                {
                    this.matrix =
                        new DraneZo.Matrix(GetOrCreateEntry()[StringTable.Get(516166233)].GetMetadata());
                }
                return matrix;
            }
            set
            {
                matrix = value;
                // value must not be null, since ToEngineArray is called on it.
                GetOrCreateEntry().Set(StringTable.Get(516166233), matrix.ToEngineArray(GetOrCreateEntry()));
            }
        }

        /// <summary>
        /// Gets or sets the horizontal translation.
        /// </summary>
        /// <value>The horizontal translation.</value>
        public double HorizontalTranslation
        {
            get { return horizontalTranslation; }
            set
            {
                horizontalTranslation = value;
                GetOrCreateEntry().Set(StringTable.Get(516134016), new PdfNumber(horizontalTranslation));
            }
        }

        /// <summary>
        /// Gets or sets the vertical translation.
        /// </summary>
        /// <value>The vertical translation.</value>
        public double VerticalTranslation
        {
            get { return verticalTranslation; }
            set
            {
                verticalTranslation = value;
                GetOrCreateEntry().Set(StringTable.Get(516134104), new PdfNumber(verticalTranslation));
            }
        }
    }
}
