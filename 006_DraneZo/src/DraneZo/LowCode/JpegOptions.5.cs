/*
 * JPEG image options: GetDevice builds a JpegDevice from a resolution and Quality.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    public sealed class JpegOptions : PdfToImageOptions
    {
        public JpegOptions()
        {
        }

        public override string OperationName
        {
            get
            {
                return "Jpeg";
            }
        }

        private int quality = 100;

        /// <summary>
        /// A positive OutputResolution is used as given, and zero or less falls back to
        /// defaultOutputImageResolution; for example 150 gives 150, and 0 gives the default.
        /// </summary>
        internal override PageDevice GetDevice()
        {
            int resolution;
            if (OutputResolution > 0)
            {
                resolution = OutputResolution;
            }
            else
            {
                resolution = defaultOutputImageResolution;
            }

            Resolution res = new Resolution(resolution);
            JpegDevice jpegDevice = new JpegDevice(res, Quality);
            return jpegDevice;
        }

        /// <summary>
        /// Defaults to 100 and has no range check: any int is stored and reaches JpegDevice as is.
        /// </summary>
        public int Quality
        {
            get
            {
                return quality;
            }
            set
            {
                quality = value;
            }
        }
    }
}
