/*
 * JPEG conversion options that build a JpegDevice from the output resolution and a quality value,
 * which defaults to 100.
 */
using DraneZo.Devices;

namespace DraneZo.Plugins
{
    public sealed class JpegOptions : PdfToImageOptions
    {
        private int _quality = 100;

        public JpegOptions() : base()
        {
        }

        public override string OperationName => "JpegDevice";

        internal override PageDevice GetDevice()
        {
            int OutputImageResolution = 0;
            // A zero or negative OutputResolution falls back to defaultOutputImageResolution,
            // while a value of 150 gives Resolution(150).
            OutputImageResolution = this.OutputResolution <= 0 ? defaultOutputImageResolution : this.OutputResolution;
            Resolution resolution = new Resolution(OutputImageResolution);
            return new JpegDevice(resolution, Quality);
        }

        public int Quality { get => _quality; set => _quality = value; }
    }
}
