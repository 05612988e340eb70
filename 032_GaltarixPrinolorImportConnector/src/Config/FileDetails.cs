/*
 * Plain holder pairing a file extension with a length, set through the constructor or the fields.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class FileDetails
    {
        public string Extension;
        public int Length;
        public FileDetails()
        {
        }
        public FileDetails(string ext, int len)
        {
            Extension = ext;
            Length = len;
        }
    }
}
