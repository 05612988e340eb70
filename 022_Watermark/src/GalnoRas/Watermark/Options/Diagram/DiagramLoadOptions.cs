namespace GalnoRas.Watermark.Options.Diagram
{
    /// <summary>
    /// Holds various parameters that may be used to alter diagram loading.
    /// </summary>
    public sealed partial class DiagramLoadOptions : LoadOptions
    {
        /// <summary>
        /// Default diagram loading options.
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
        ///        var loadOptions = DiagramLoadOptions.Default;
        ///        loadOptions.Password = "awesome_password";
        ///        // create instance of the Watermarker class and pass custom load options
        ///        using (var watermarker = new Watermarker(@"c:\path\to\input-egg.vdx", loadOptions))
        ///        {
        ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
        ///            // do the job
        ///            watermarker.Add(watermark);
        ///        }
        ///    }
        ///}
        ///]]></code>
        /// </example>
        public static DiagramLoadOptions Default
        {
            get
            {
                // A new instance is returned on every read. Setting Password on it, as in the
                // example, does not affect any other caller.
                return new DiagramLoadOptions();
            }
        }
    }
}
