namespace GalnoRas.Watermark.Options.Image
{
    /// <summary>
    /// Holds various parameters that may be used to alter TIFF image loading.
    /// </summary>
    public sealed partial class TiffImageLoadOptions : MultiframeImageLoadOptions
    {
        /// <summary>
        /// Default TIFF image loading options.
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
        ///        var loadOptions = TiffImageLoadOptions.Default;
        ///        loadOptions.Password = "awesome_password";
        ///        // create instance of the Watermarker class and pass custom load options
        ///        using (var watermarker = new Watermarker(@"c:\path\to\input-image.tiff", loadOptions))
        ///        {
        ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
        ///            // do the job
        ///            watermarker.Add(watermark);
        ///        }
        ///    }
        ///}
        ///]]></code>
        /// </example>
        public new static TiffImageLoadOptions Default
        {
            get
            {
                // Hides MultiframeImageLoadOptions.Default and returns a new object on every read.
                return new TiffImageLoadOptions();
            }
        }
    }
}
