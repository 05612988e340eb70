namespace GalnoRas.Watermark.Options.Image
{
    /// <summary>
    /// Holds various parameters that may be used to alter image loading.
    /// </summary>
    public partial class ImageLoadOptions : LoadOptions
    {
        /// <summary>
        /// Default image loading options.
        /// </summary>
        /// 
        /// <example>
        /// The example below demonstrates how to add text
        /// watermark with custom loading options.
        /// <code language="cshtml"><![CDATA[
        /// 
        ///class Program
        ///{
        ///    static void Main(string[] args)
        ///    {
        ///        // load options specify loading parameters
        ///        var loadOptions = ImageLoadOptions.Default;
        ///        loadOptions.Password = "awesome_password";
        ///        // create instance of the Watermarker class and pass custom load options
        ///        using (var watermarker = new Watermarker(@"c:\path\to\input-image.png", loadOptions))
        ///        {
        ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
        ///            // do the job
        ///            watermarker.Add(watermark);
        ///        }
        ///    }
        ///}
        ///]]></code>
        /// </example>
        public static ImageLoadOptions Default
        {
            get
            {
                // A new instance is returned on every read, so a Password set on it stays local,
                // as with LoadOptions.Default.
                return new ImageLoadOptions();
            }
        }
    }
}
