using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TiffReader
{
    /// <summary>
    /// The KH TIFF reader the previews call: Render writes each page of FileName as
    /// RenderTo\Page001.png, Page002.png, ... and sets NumberOfPages.
    /// </summary>
    public class TiffReader
    {
        public string FileName { get; set; }
        public string RenderTo { get; set; }
        public int NumberOfPages { get; private set; }

        public void Render()
        {
            Directory.CreateDirectory(RenderTo);
            using (Image oTiff = Image.FromFile(FileName))
            {
                int nPages = oTiff.GetFrameCount(FrameDimension.Page);
                for (int i = 0; i < nPages; i++)
                {
                    oTiff.SelectActiveFrame(FrameDimension.Page, i);
                    using (var oPage = new Bitmap(oTiff))
                        oPage.Save(Path.Combine(RenderTo, "Page" + (i + 1).ToString("000") + ".png"), ImageFormat.Png);
                }
                NumberOfPages = nPages;
            }
        }
    }
}
