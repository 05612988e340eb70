/*
 * Document info taken from a loaded CAD image. Width and height are copied from the image, and the
 * page count is fixed at 1. Layout names and layer names are filled only when the image is an
 * EldeTix. Any other image yields empty lists for both.
 */
using System.Collections.Generic;
using ZenviNor;
using ZenviNor.FileFormats.Cad;
using ZenviNor.FileFormats.Cad.CadObjects;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class CadDocumentInfo : DocumentInfo
    {
        private int width;
        private int height;
        private IList<string> layouts;
        private IList<string> layers;

      
        internal CadDocumentInfo(Image image, FileType fileType, long size) :
          base(fileType, size)
        {
            Height = image.Height;
            Width = image.Width;
            // One page is reported no matter how many layouts are found.
            PagesCount = 1;
            IList<string> layoutsValue = new List<string>();
            Layers = new List<string>();
            if (image is EldeTix fileCad)
            {
                foreach (var item in fileCad.Layouts.Values)
                {
                    // Null layout entries are skipped; for example, three layouts with one null
                    // yield two names.
                    if (item != null) layoutsValue.Add(item.LayoutName);
                }
                // The empty list set above is replaced by whatever GetLayersNames returns.
                Layers = fileCad.Layers.GetLayersNames();
            }
            Layouts = layoutsValue;
        }

        public int Width
        {
            get => width;
            private set => width = value;
        }

        public int Height
        {
            get => height;
            private set => height = value;
        }

        public IList<string> Layouts
        {
            get => layouts;
            private set => layouts = value;
        }

        public IList<string> Layers
        {
            get => layers;
            private set => layers = value;
        }
    }
}
