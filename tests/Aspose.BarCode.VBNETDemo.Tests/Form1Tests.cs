using System.Drawing;
using Aspose.BarCode;
using Aspose.BarCode.VBNETDemo;
using Xunit;
using ZXing;

namespace Aspose.BarCode.VBNETDemo.Tests
{
    public class Form1Tests
    {
        private static Form1 LoadedForm()
        {
            Form1 form = new Form1();
            form.CreateControl();
            Handler(form, "Form1_Load");
            return form;
        }

        private static void Handler(Form1 form, string name)
        {
            typeof(Form1).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(form, new object[] { form, System.EventArgs.Empty });
        }

        [Fact]
        public void TypedCodeTextIsDrawnAsReadableBars()
        {
            using (Form1 form = LoadedForm())
            {
                form.txtCode.Text = "  AB-42 ";
                Assert.Equal("AB-42", form.BarCodeControl1.CodeText);
                using (Bitmap image = form.BarCodeControl1.BitmapImage)
                {
                    Result result = new BarcodeReader().Decode(image);
                    Assert.NotNull(result);
                    Assert.Equal("AB-42", result.Text);
                }
            }
        }

        [Fact]
        public void StyleChoicesShowTheNamedCaptions()
        {
            using (Form1 form = LoadedForm())
            {
                Assert.False(form.BarCodeControl1.CaptionAbove.Visible);
                form.cmbStyle.SelectedIndex = 1;
                Assert.True(form.BarCodeControl1.CaptionAbove.Visible);
                Assert.False(form.BarCodeControl1.CaptionBelow.Visible);
                form.cmbStyle.SelectedIndex = 2;
                Assert.False(form.BarCodeControl1.CaptionAbove.Visible);
                Assert.True(form.BarCodeControl1.CaptionBelow.Visible);
                Assert.Equal("Demo", form.BarCodeControl1.CaptionBelow.Text);
                form.cmbStyle.SelectedIndex = 3;
                Assert.True(form.BarCodeControl1.CaptionAbove.Visible);
                Assert.True(form.BarCodeControl1.CaptionBelow.Visible);
                form.cmbStyle.SelectedIndex = 0;
                Assert.False(form.BarCodeControl1.CaptionAbove.Visible);
                Assert.False(form.BarCodeControl1.CaptionBelow.Visible);
            }
        }

        [Fact]
        public void RotationChoiceTurnsThePicture()
        {
            using (Form1 form = LoadedForm())
            {
                Size upright;
                using (Bitmap image = form.BarCodeControl1.BitmapImage) upright = image.Size;
                form.cmbRotation.SelectedIndex = 1;
                Assert.Equal(RotationAngle.Rotate90, form.BarCodeControl1.RotationAngle);
                using (Bitmap image = form.BarCodeControl1.BitmapImage)
                {
                    Assert.Equal(upright.Width, image.Height);
                    Assert.Equal(upright.Height, image.Width);
                }
                form.cmbRotation.SelectedIndex = 3;
                Assert.Equal(RotationAngle.Rotate270, form.BarCodeControl1.RotationAngle);
            }
        }

        // Needs a default printer: the CUPS-PDF printer "PDF" (Debian: cups, printer-driver-cups-pdf),
        // whose output lands in ~/PDF.
        [Fact]
        public void PrintSendsTheBarcodePageToThePrinter()
        {
            string outDir = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "PDF");
            string[] before = System.IO.Directory.Exists(outDir) ? System.IO.Directory.GetFiles(outDir) : new string[0];
            using (Form1 form = LoadedForm())
            {
                Handler(form, "btnPrint_Click");
            }
            string printed = null;
            for (int i = 0; i < 300 && printed == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                printed = System.IO.Directory.Exists(outDir) ? System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Except(System.IO.Directory.GetFiles(outDir, "*.pdf"), before)) : null;
            }
            Assert.NotNull(printed);
            System.IO.File.Delete(printed);
        }

        [Fact]
        public void ResetRestoresDefaults()
        {
            using (Form1 form = LoadedForm())
            {
                form.cmbStyle.SelectedIndex = 3;
                form.cmbRotation.SelectedIndex = 2;
                form.txtCode.Text = "XYZ";
                Handler(form, "button1_Click");
                Assert.Equal(-1, form.cmbRotation.SelectedIndex);
                Assert.Equal(-1, form.cmbStyle.SelectedIndex);
                Assert.Equal(RotationAngle.Zero_Degree, form.BarCodeControl1.RotationAngle);
                Assert.False(form.BarCodeControl1.CaptionAbove.Visible);
                Assert.False(form.BarCodeControl1.CaptionBelow.Visible);
                Assert.Equal("12345678", form.BarCodeControl1.CodeText);
            }
        }
    }
}
