/*
 * Implements IImageExportStrategy with an empty images folder and a null stream for every context,
 * so no image data is ever supplied.
 */
using System.IO;

namespace GalnoRas.Markdown
{
    public class SkipImagesStrategy : IImageExportStrategy
    {
        public SkipImagesStrategy()
        {

        }

        public string ImagesFolder
        {
            get
            {
                return string.Empty;
            }
        }

        public Stream GetImageStream(ImageExportContext context)
        {
            return null;
        }
    }
}
