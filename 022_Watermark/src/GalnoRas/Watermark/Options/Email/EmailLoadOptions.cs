namespace GalnoRas.Watermark.Options.Email
{
    /// <summary>
    /// Holds various parameters that may be used to alter email message loading.
    /// </summary>
    public sealed partial class EmailLoadOptions : LoadOptions
    {
        /// <summary>
        /// Default email msg loading options.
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
        ///        var loadOptions = EmailLoadOptions.Default;
        ///        loadOptions.Password = "awesome_password";
        ///        // create instance of the Watermarker class and pass custom load options
        ///        using (var watermarker = new Watermarker(@"c:\path\to\input-message.msg", loadOptions))
        ///        {
        ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
        ///            // do the job
        ///            watermarker.Add(watermark);
        ///        }
        ///    }
        ///}
        ///]]></code>
        /// </example>
        public static EmailLoadOptions Default
        {
            get
            {
                // A new instance is returned on every read. A Password set on it, as in the
                // example, stays local to that object.
                return new EmailLoadOptions();
            }
        }
    }
}
