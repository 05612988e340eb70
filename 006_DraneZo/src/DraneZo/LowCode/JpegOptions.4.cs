/*
 * JPEG image options that build a JpegDevice from the output resolution and the quality setting.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    public sealed class JpegOptions : PdfToImageOptions
    {
        /// <summary>
        /// Defaults to 100, and the setter stores any value as given.
        /// </summary>
        private int quality = 100;
        
        public override string OperationName => "PDF | to JPEG";

        internal override PageDevice CreatePageDevice()
        {
            // A resolution of zero or less falls back to defaultOutputImageResolution, for example
            // 0 uses the default and 150 stays 150.
            int resolution = OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution;
            
            return new JpegDevice(new Resolution(resolution), Quality);
        }

        public int Quality
        {
            get => quality;
            set => quality = value;
        }
    }
}
