/*
 * Holds JPEG conversion settings and turns them into a JpegDevice whose resolution and quality
 * come from these options.
 */
using DraneZo.Devices;

#pragma warning disable 1591
namespace DraneZo.LowCode
{
    /// <summary>
    /// Use this Class to set options for JpegDevice.
    /// </summary>
    public sealed class JpegOptions : PdfToImageOptions
    {
        /// <summary>
        /// Defaults to 100 and is passed unchanged to JpegDevice; the setter does no range check.
        /// </summary>
        private int _quality = 100;

        public JpegOptions() { }

        #region Properties

        public override string OperationName
        {
            get { return StringResource.JpegConversion; }
        }
        #endregion Properties

        internal override DraneZo.Devices.PageDevice CreatePageDevice()
        {
            // An OutputResolution of zero or below falls back to the default, e.g. 0 gives
            // defaultOutputImageResolution and 150 stays 150.
            var resolution = new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution);
            var pageDevice = new JpegDevice(resolution, Quality);
            return pageDevice;
        }

        #region Properties
        public int Quality
        {
            get { return _quality; }
            set { _quality = value; }
        }
        #endregion Properties
    }
}
