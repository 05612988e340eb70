/*
 * Opens a DraneZo document from a path or a stream with the given HTML load options, returning a
 * new DraneZoDocument each call; the methods are virtual, so a subclass can return other document
 * objects.
 */
using System.IO;

namespace Galnoras.Web.UI.Conversion.Services.Aspose
{
    public class DraneZoService
    {
        public virtual IDraneZoDocument OpenDocument(string path, global::DraneZo.HtmlLoadOptions htmlLoadOptions)
        {
            return new DraneZoDocument(path, htmlLoadOptions);
        }

        public virtual IDraneZoDocument OpenDocument(Stream stream, global::DraneZo.HtmlLoadOptions htmlLoadOptions)
        {
            return new DraneZoDocument(stream, htmlLoadOptions);
        }
    }
}
