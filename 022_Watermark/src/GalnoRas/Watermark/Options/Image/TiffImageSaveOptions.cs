namespace GalnoRas.Watermark.Options.Image
{
    /// <summary>
    /// Holds various parameters that may be used to alter TIFF image saving.
    /// </summary>
    public sealed partial class TiffImageSaveOptions : ImageSaveOptions
    {
        /// <summary>
        /// Default TIFF image saving options.
        /// </summary>
        /// 
        /// <example>
        /// The example below demonstrates how to add text
        /// watermark with custom saving options.
        /// <code language="cshtml"><![CDATA[
        /// 
        ///class Program
        ///{
        ///    static void Main(string[] args)
        ///    {
        ///        // create instance of the Watermarker class
        ///        using (var watermarker = new Watermarker(@"c:\path\to\input-image.tiff"))
        ///        {
        ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
        ///            // add watermark and save options
        ///            var saveOptions = TiffImageSaveOptions.Default;
        ///            watermarker.Add(watermark, saveOptions);
        ///        }
        ///    }
        ///}
        ///]]></code>
        /// </example>
        public static TiffImageSaveOptions Default
        {
            get
            {
                // Hides ImageSaveOptions.Default and returns a new object on every read.
                return new TiffImageSaveOptions();
            }
        }
    }
}
