/*
 * A mutable set of four integer margins. TiffDevice copies these values into the encoder margins
 * each time it builds its TIFF save options, so changes made before a Process call take effect on
 * that call.
 */
namespace DraneZo.Devices
{
    public sealed class Margins
    {
        private int left;

        private int right;

        private int top;

        private int bottom;

        public int Left
        {
            get
            {
                return left;
            }

            set
            {
                left = value;
            }
        }

        public int Right
        {
            get
            {
                return right;
            }

            set
            {
                right = value;
            }
        }

        public int Top
        {
            get
            {
                return top;
            }

            set
            {
                top = value;
            }
        }

        public int Bottom
        {
            get
            {
                return bottom;
            }

            set
            {
                bottom = value;
            }
        }

        /// <summary>
        /// Arguments are given as left, right, top, bottom, not in clockwise order; TiffDevice
        /// reads them back in the same order.
        /// </summary>
        public Margins(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }
}
