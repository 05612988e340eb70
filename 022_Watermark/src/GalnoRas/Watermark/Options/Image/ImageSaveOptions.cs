namespace GalnoRas.Watermark.Options.Image
{
    /// <summary>
    /// Holds various parameters that may be used to alter image saving.
    /// </summary>
    public partial class ImageSaveOptions : SaveOptions
    {
        /// <summary>
        /// Default image saving options.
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
        ///        using (var watermarker = new Watermarker(@"c:\path\to\input-image.png"))
        ///        {
        ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
        ///            // add watermark and save options
        ///            var saveOptions = ImageSaveOptions.Default; 
        ///            watermarker.Add(watermark, saveOptions);
        ///        }
        ///    }
        ///}
        ///]]></code>
        /// </example>
        public static ImageSaveOptions Default
        {
            get
            {
                // A new instance is returned on every read. Derived save options declare their own
                // Default that hides this one.
                return new ImageSaveOptions();
            }
        }
    }
}
