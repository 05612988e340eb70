namespace DraneZo.InteractiveFeatures.Annotations
{
    public sealed class Dash
    {
        private int onLength;
        private int offLength;
        internal PdfModel.IPdfArray ToPdfArray(PdfModel.IPdfContext context)
        {
            PdfModel.IPdfArray a = new PdfModel.PdfArray(context);
            // Equal on and off lengths are written as one number, and 0/0 as an empty array, which
            // draws a solid line.
            if (onLength == offLength)
            {
                if (onLength == 0)
                {
                    return a;
                }
                a.imethod_40(new DorroNix.PdfNumber((double) onLength));
                return a;
            }
            a.imethod_40(new DorroNix.PdfNumber((double) onLength));
            a.imethod_40(new DorroNix.PdfNumber((double) offLength));
            return a;
        }

        /// <summary>
        /// Gets or sets the on value.
        /// </summary>
        public int On
        {
            get { return onLength; }
            set {
                onLength = value;
            }
        }
        /// <summary>
        /// Gets or sets the off value.
        /// </summary>
        public int Off
        {
            get { return offLength; }
            set
            {
                offLength = value;
            }
        }
        /// <summary>
        /// Initializes new instance of <see cref="Dash"/>
        /// </summary>
        /// <param name="on">Length of on dashes in points</param>
        /// <param name="off">Length of off dashes in points.</param>
        public Dash(int on, int off)
        {
            onLength = on;
            offLength = off;
        }
      
        /// <summary>
        /// Unlike ToPdfArray, this always writes both lengths, even when they are equal or zero.
        /// </summary>
        internal PdfModel.IPdfArray ToDashArray(ns5.IPage page)
        {
            PdfModel.IPdfArray interface2 = new PdfModel.PdfArray(page);
            PdfModel.IPdfValue[] interfaceArray1 = new PdfModel.IPdfValue[] { new DorroNix.PdfNumber((double) onLength), new DorroNix.PdfNumber((double) offLength) };
            interface2.imethod_41(interfaceArray1);
            return interface2;
        }
    }
}
