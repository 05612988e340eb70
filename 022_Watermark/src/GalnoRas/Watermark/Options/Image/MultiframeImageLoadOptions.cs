namespace GalnoRas.Watermark.Options.Image
{
    /// <summary>
    /// Holds common multiframe image loading parameters.
    /// Supported formats: GIF, TIF, TIFF.
    /// </summary>
    public partial class MultiframeImageLoadOptions : ImageLoadOptions
    {
        /// <summary>
        /// Default multiframe image loading options.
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
        ///        var loadOptions = MultiframeImageLoadOptions.Default;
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
        public static new MultiframeImageLoadOptions Default
        {
            get
            {
                // The new modifier hides ImageLoadOptions.Default. Reading Default through the
                // base type still returns a plain ImageLoadOptions.
                return new MultiframeImageLoadOptions();
            }
        }
    }
}
