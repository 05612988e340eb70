namespace GalnoRas.Watermark.Options
{
    /// <summary>
    /// <para>
    /// Holds various parameters that may be used to alter OOXML document loading.
    /// Used when working with OOXML documents.
    /// </para>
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
    ///        // Load options
    ///        var loadOptions = OoxmlLoadOptions.Default;
    ///        loadOptions.Password = "awesome_password";
    /// 
    ///        // Create instance of the Watermarker class and pass custom load options type
    ///        using (var watermarker = new Watermarker(@"c:\path\to\document.docx", loadOptions))
    ///        {
    ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
    ///            watermarker.Add(watermark);
    ///        }
    ///    }
    ///}
    ///]]></code>
    /// </example>
    public partial class OoxmlLoadOptions : LoadOptions
    {
        /// <summary>
        /// Load options for OOXML documents.
        /// </summary>
        public static OoxmlLoadOptions Default
        {
            get { return new OoxmlLoadOptions(); }
        }
    }
}
