/*
 * Chooses a default resize mode from the input type: Reflow when the first document type mapped
 * for it is Words, Zoom otherwise. The file-name constructor derives that type from the extension.
 * The parameterless constructor leaves ResizeMode at its enum default.
 */
using System.IO;
using System.Linq;
using Galnoras.Common;

namespace Galnoras.Web.UI.Conversion.Resizing
{
    /// <summary>
    /// Resize options
    /// </summary>
    public class ResizeOptions
    {
        public ResizeOptions() { }
        public ResizeOptions(string inputFileName) : this(TypesMapper.GetFileType(Path.GetExtension(inputFileName))) { }

        public ResizeOptions(FileType inputType)
        {
            ResizeMode = ResizeMode.Zoom;
            var documentTypes = TypesMapper.GetDocumentTypes(inputType);
            if (documentTypes.Count() > 0 && documentTypes[0] == DocumentType.Words)
            {
                ResizeMode = ResizeMode.Reflow;
            }
        }

        public ResizeMode ResizeMode { get; set; }
    }
}
