/*
 * Keeps file name length limits per extension in a shared static dictionary and passes temp-file
 * requests on to Messages.Attachment.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Galtarix.Security;
using Galtarix.Common.DORVOLINLog;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector
{
    public class Helper {
        /// <summary>
        /// Key of the entry that has no extension.
        /// </summary>
        public const string Default = "default";
        public const int MaxFileLength_Tiff = 126;
        public const int MaxFileLength_default = 259;
        public const int MaxFileLength_PDF = 259;
        public const int FileNameMaxLength = 259;

        public static string GetTempFile(string filename, int queueId)
        {
                return Messages.Attachment.GetTempFile(filename, queueId);
        }


        /// <summary>
        /// Fill file name lengths supported
        /// </summary>
        public static void FillMaxFileLengthList()
        {
            // Clearing first lets repeated calls refill the list, since Dictionary.Add throws on a
            // key that is already present.
            MaxFileLengthList.Clear();
            MaxFileLengthList.Add(".pdf", MaxFileLength_PDF);
            MaxFileLengthList.Add(".tiff", MaxFileLength_Tiff);
            MaxFileLengthList.Add(".tif", MaxFileLength_Tiff);
            MaxFileLengthList.Add(Helper.Default, MaxFileLength_default);
        }


        /// <summary>
        /// Empty until FillMaxFileLengthList runs; the keys include the leading dot, and the int
        /// limits are stored as floats.
        /// </summary>
        public static Dictionary<string, float> MaxFileLengthList = new Dictionary<string, float>();
    }
}
