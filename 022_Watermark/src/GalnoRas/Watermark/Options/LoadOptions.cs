using System;
namespace GalnoRas.Watermark.Options
{
    /// <summary>
    /// <para>
    /// Holds various parameters that may be used to alter document loading.
    /// Used when working with both password-protected and non-controlled documents.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// The example below demonstrates how to add text
    /// watermark with custom loading options specified and
    /// save options not specified.
    /// <code language="cshtml"><![CDATA[
    /// 
    ///class Program
    ///{
    ///    static void Main(string[] args)
    ///    {
    ///        // load options specify loading parameters
    ///        var loadOptions = new LoadOptions();
    ///        loadOptions.Password = "awesome_password";
    ///        // create instance of the Watermarker class and pass custom load options
    ///        using (var watermarker = new Watermarker(@"c:\path\to\input-document.docx", loadOptions))
    ///        {
    ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
    ///            // do the job with default save options
    ///            watermarker.Add(watermark);
    ///        }
    ///    }
    ///}
    ///]]></code>
    /// </example>
    public partial class LoadOptions
    {
        /// <summary>
        /// The password is stored as given; null is accepted and nothing is validated.
        /// </summary>
        private string _password;
        /// <summary>
        /// This is one shared instance. Like the derived Default properties, LoadOptions.Default builds
        /// a new object per read, so a Password set on it, as in the example, is not seen by later users.
        /// </summary>
        private static LoadOptions _default;

        /// <summary>
        /// Initializes the instance of LoadOptions class.
        /// </summary>
        /// <param name="password">The load password.</param>
        public LoadOptions(string password)
        {
            Password = password;
        }

        /// <summary>
        /// <para>
        /// Gets or sets the password for load.
        /// </para>
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }


        /// <summary>
        /// Default load options.
        /// </summary>
        /// 
        /// <example>
        /// The example below demonstrates how to add text
        /// watermark with custom loading options specified and
        /// save options not specified.
        /// <code language="cshtml"><![CDATA[
        ///
        ///class Program
        ///{
        ///    static void Main(string[] args)
        ///    {
        ///        // load options specify loading parameters
        ///        var loadOptions = LoadOptions.Default;
        ///        loadOptions.Password = "awesome_password";
        ///        // create instance of the Watermarker class and pass custom load options
        ///        using (var watermarker = new Watermarker(@"c:\path\to\input-document.docx", loadOptions))
        ///        {
        ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
        ///            // do the job with default save options
        ///            watermarker.Add(watermark);
        ///        }
        ///    }
        ///}
        ///]]></code>
        /// </example>
        public static LoadOptions Default
        {
            // Returns a new object on each read, so callers may change it freely.
            get { return new LoadOptions(); }
        }

        static LoadOptions()
        {
            // The static constructor runs once, before the first use of the type, and creates this
            // single instance.
            _default = new LoadOptions();
        }
    }
}
