using System.Drawing;
using PubMethod;
using Xunit;

namespace PubMethod.Tests
{
    public class ScanPdfTests
    {
        [Fact]
        public void EveryPageBecomesAPictureOfTheSameSize()
        {
            var doc = new DraneZo.Document();
            var p1 = doc.Pages.Add();
            p1.Paragraphs.Add(new DraneZo.Text.TextFragment("scan me"));
            var p2 = doc.Pages.Add();
            p2.SetPageSize(300, 200);

            var scan = ScanPdf.ToScanPdf(doc);

            Assert.Equal(2, scan.Pages.Count);
            Assert.Equal(300, scan.Pages[2].Rect.Width, 1);
            Assert.Equal(200, scan.Pages[2].Rect.Height, 1);
            Assert.Equal(1, scan.Pages[1].Resources.Images.Count);
            var text = new DraneZo.Text.TextAbsorber();
            scan.Pages[1].Accept(text);
            Assert.DoesNotContain("scan me", text.Text); // only a picture of the text is left
        }

        [Fact]
        public void EmptyOrMissingDocumentGivesNull()
        {
            Assert.Null(ScanPdf.ToScanPdf(null));
            Assert.Null(ScanPdf.ToScanPdf(new DraneZo.Document()));
        }
    }

    public class TextHandleTests
    {
        [Fact]
        public void TextDealDrawsTheTextAndTurnsIt()
        {
            Assert.Equal(0, TextHandle.TextDeal("Watermark", out Bitmap flat, 0, 0, "DejaVu Sans", 20, 0, 0));
            Assert.Equal(0, TextHandle.TextDeal("Watermark", out Bitmap turned, 0, 0, "DejaVu Sans", 20, 0, (int)Common.Define.EnumImgRotate.ROTATE_90));
            Assert.True(flat.Width > flat.Height);
            Assert.Equal(flat.Width, turned.Height);
            Assert.Equal(flat.Height, turned.Width);
        }

        [Fact]
        public void BlankTextGivesNoPicture()
        {
            Assert.Equal(-1, TextHandle.TextDeal("   ", out Bitmap bmp, 0, 0, "", 12, 0, 0));
            Assert.Null(bmp);
            // TextDealEx does not trim, so blanks are still drawn
            Assert.Equal(0, TextHandle.TextDealEx("   ", out Bitmap ex, 0, 0, "", 12, 0, 0));
            Assert.NotNull(ex);
        }

        [Fact]
        public void TransparencyIsAppliedToTheDrawnText()
        {
            Assert.Equal(0, TextHandle.TextDeal("XX", out Bitmap solid, 0, 0, "DejaVu Sans", 30, 0, 0));
            Assert.Equal(0, TextHandle.TextDeal("XX", out Bitmap faint, 0, 0, "DejaVu Sans", 30, 50, 0));
            Assert.True(MaxAlpha(faint) < MaxAlpha(solid));
        }

        static int MaxAlpha(Bitmap b)
        {
            int max = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    max = System.Math.Max(max, b.GetPixel(x, y).A);
            return max;
        }
    }
}
