/*
 * Wraps a string as a SharpZipLib static data source: each GetSource call returns a new UTF-8
 * MemoryStream of it, or null when the string is null.
 */
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace officeCompress
{
    class StateDataSource : IStaticDataSource
    {
        string source;
        public StateDataSource(string source)
        {
            this.source = source;
        }
        public Stream GetSource()
        {
            if (source == null)
                return null;
            else
                return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(source));
        }
    }
}
