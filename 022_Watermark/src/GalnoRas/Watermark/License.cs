using System;
using System.IO;
using GalnoRas.Watermark.Common;
namespace GalnoRas.Watermark
{
    /// <summary>
    /// <para>
    /// A file-based license of GalnoRas.Watermark.
    /// </para>
    /// <para>
    /// Use this type to check in a <b>.lic</b> file or
    /// use the <see cref="Stream"/> to create an on-the-fly,
    /// in-memory license.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// The example demonstrates how to set a license
    /// from
    /// <see href="https://docs.microsoft.com/en-us/dotnet/api/system.io.filestream">System.IO.FileStream</see>. If no
    /// license is set, GalnoRas.Watermark renders evaluation watermark.
    /// <code language="cshtml"><![CDATA[
    /// 
    ///License license = new License();
    ///license.SetLicense(@"watermark.lic");
    ///]]></code>
    /// </example>
    public sealed class License
    {
        /// <summary>
        /// All license work is delegated to this LookupKeys instance; License itself holds no other
        /// state.
        /// </summary>
        private readonly LookupKeys _impl;

        /// <summary>
        /// Initializes an instance of the <see cref="License"/>
        /// </summary>
        public License()
        {
            // Each License object gets its own LookupKeys instance.
            _impl = new LookupKeys();
        }

        /// <summary>
        /// Sets Watermark for .NET license from the file system.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="filePath"/> is null.</exception>
        /// <exception cref="FormatException">Thrown when license file contains invalid data.</exception>
        /// <exception cref="IOException">There is a problem opening the stream, for example,
        /// the file couldn't be found. For more details check the 
        /// <a href="https://docs.microsoft.com/en-us/dotnet/api/system.io.filestream.-ctor">FileStream constructor docs</a>.
        /// </exception>
        /// 
        /// <example>
        /// The example demonstrates how to set a license
        /// from
        /// <see href="https://docs.microsoft.com/en-us/dotnet/api/system.io.filestream">System.IO.FileStream</see>. If no
        /// license is set, GalnoRas.Watermark renders evaluation watermark.
        /// <code language="cshtml"><![CDATA[
        /// 
        ///License license = new License();
        ///license.SetLicense(@"watermark.lic");
        ///]]></code>
        /// </example>
        public void SetLicense(string filePath)
        {
            // The documented ArgumentNullException, FormatException and IOException come from the
            // delegated call; nothing is checked in this method.
            _impl.SetLicense(filePath);
        }

        /// <summary>
        /// Sets Watermark for .NET license.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="stream"/> is null.</exception>
        /// <exception cref="FormatException">Thrown when license file contains invalid data.</exception>
        /// 
        /// <example>
        /// The example demonstrates how to set a license
        /// from
        /// <see href="https://docs.microsoft.com/en-us/dotnet/api/system.io.filestream">System.IO.FileStream</see>. If no
        /// license is set, GalnoRas.Watermark renders evaluation watermark.
        /// <code language="cshtml"><![CDATA[
        /// 
        ///FileStream stream = new FileStream(@"c:\path\to\your\license.lic",
        ///        FileMode.Open, FileAccess.Read);
        ///License license = new License();
        ///license.SetLicense(stream);
        ///]]></code>
        /// </example>
        public void SetLicense(Stream stream)
        {
            // This overload delegates the same way as the path overload, and no argument checks
            // happen in this class either.
            _impl.SetLicense(stream);
        }
    }
}
