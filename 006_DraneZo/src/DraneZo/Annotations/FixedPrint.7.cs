/*
 * Gives a watermark annotation's FixedPrint dictionary a typed view: a matrix and horizontal and
 * vertical translations. EnsureDictionary creates that dictionary when first needed, links it
 * under the annotation's FixedPrint key and caches it, so every setter writes into the same
 * dictionary. Matrix is read from the dictionary once and then cached, while the translations are
 * kept in fields and pushed to the H and V entries when set.
 */
using System;
namespace DraneZo.Annotations
{
    /// <summary>
    /// Implementation FixedPring operations for Watermark
    /// </summary>
    public class FixedPrint
    {
        private Matrix matrix = null;
        private double dx = 0;
        private double dy = 0;
        private IPdfDictionary2 fixprintDic = null;
        private WatermarkAnnotation m_watermarkAnnotation;

        internal FixedPrint(WatermarkAnnotation anno)
        {
            this.m_watermarkAnnotation = anno;
        }

        internal IPdfDictionary2 EnsureDictionary()
        {
            // After the first call the cached dictionary is returned without looking at the
            // annotation again.
            if (fixprintDic == null)
            {
                if (!this.getWatermarkAnnotation().Get().ContainsKey("FixedPrint"))
                {
                    IPdfDictionary2 dic = this.getWatermarkAnnotation().Get();
                    IPdfDictionary2 fixedPrint = new DictionaryObject(dic);
                    // The new dictionary is wrapped as an indirect object with the next free
                    // object number and generation 0, so the annotation holds a reference to it.
                    IElementNode2 dicVal = new IndirectObject(dic, dic.GetCollection().retrieveNextObject(), 0, fixedPrint);
                    fixedPrint.Set("Type", new NameValue("FixedPrint"));
                    dic.Set("FixedPrint", dicVal);
                }
                // Read back through the key in both branches, so an existing FixedPrint entry is
                // reused rather than replaced.
                fixprintDic = getWatermarkAnnotation().Get()["FixedPrint"].GetContent();
            }
            return fixprintDic;
        }

        private WatermarkAnnotation getWatermarkAnnotation()
        {
            return this.m_watermarkAnnotation;
        }
        /// <summary>
        /// The Matrix of FixPrint annotation
        /// </summary>
        public Matrix Matrix
        {
            get
            {
                if (matrix == null)
                {
                    if (EnsureDictionary().ContainsKey("Matrix"))
                    {
                        // If the entry has no owner, null is returned and nothing is cached, so
                        // the next read looks it up again.
                        if (EnsureDictionary()["Matrix"].GetOwner() != null)
                        {
                            matrix = new Matrix(EnsureDictionary()["Matrix"].GetOwner());
                        }
                    }
                }
                return matrix;
            }
            set
            {
                matrix = value;
                EnsureDictionary().Set("Matrix", this.matrix.ToPdfObject(this.EnsureDictionary()));
            }
        }
        /// <summary>
        /// Horizontal translation for watermark
        /// </summary>
        public double HorizontalTranslation
        {
            // Returns the field, which starts at 0; an H value already stored in the dictionary is
            // not read here.
            get { return dx; }
            set
            {
                dx = value;
                this.EnsureDictionary().Set("H", new PdfNumber(dx));
            }
        }
        /// <summary>
        /// Vertical translation for watermark
        /// </summary>
        public double VerticalTranslation
        {
            get { return dy; }
            set
            {
                dy = value;
                this.EnsureDictionary().Set("V", new PdfNumber(dy));
            }

        }
    }
}
