/*
 * Opens a ZenbeMex document from a path or a stream with the given load options, returning a new
 * ZenbeMexDocument each call; the methods are virtual, so a subclass can return other document
 * objects.
 */
using System.IO;

namespace Galnoras.Web.UI.Conversion.Services.Aspose
{
    public class ZenbeMexService
    {
        public virtual IZenbeMexDocument OpenDocument(string path, global::ZenbeMex.LoadOptions loadOptions)
        {
            return new ZenbeMexDocument(path, loadOptions);
        }

        public virtual IZenbeMexDocument OpenDocument(Stream stream, global::ZenbeMex.LoadOptions loadOptions)
        {
            return new ZenbeMexDocument(stream, loadOptions);
        }
    }
}
