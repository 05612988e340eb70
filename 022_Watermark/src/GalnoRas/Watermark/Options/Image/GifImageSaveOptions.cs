namespace GalnoRas.Watermark.Options.Image
{
    /// <summary>
    /// Holds various parameters that may be used to alter GIF image saving.
    /// </summary>
    public sealed partial class GifImageSaveOptions : ImageSaveOptions
    {
        /// <summary>
        /// Default GIF image saving options.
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
        ///        using (var watermarker = new Watermarker(@"c:\path\to\input-image.gif"))
        ///        {
        ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
        ///            // add watermark and save options
        ///            var saveOptions = GifImageSaveOptions.Default;
        ///            watermarker.Add(watermark, saveOptions);
        ///        }
        ///    }
        ///}
        ///]]></code>
        /// </example>
        public static GifImageSaveOptions Default
        {
            get
            {
                // Hides ImageSaveOptions.Default. Each read creates a new object, so the example's
                // saveOptions is private to that call.
                return new GifImageSaveOptions();
            }
        }
    }
}
