/*
 * Draws a text watermark onto an image, and can also render plain text into a new blank image.
 * Both return JPEG data. The byte-array and file-path overloads only open a stream for the stream
 * overload. That overload finds the largest bold font that fits a target width. It then places the
 * text either rotated about the centre or along a top or bottom edge.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

// ReSharper disable once CheckNamespace
namespace Galnoras.Web.UI
{
    public class WatermarkCreator : IWatermarkCreator
    {
        public WatermarkCreator()
        {
        }

        /// <summary>
        /// The memory stream stays open until the stream overload returns, as the decoded image
        /// reads from it while drawing.
        /// </summary>
        public byte[] GetWatermarkedImage(byte[] imageBytes, string watermarkText, bool fullWidth = true, int? watermarkColor = null, 
            WatermarkPosition watermarkPosition = WatermarkPosition.Diagonal, float watermarkFontSize = 0f)
        {
            using (var inputImageStream = new MemoryStream(imageBytes))
            {
                return this.GetWatermarkedImage(inputImageStream, watermarkText, fullWidth, watermarkColor, watermarkPosition, watermarkFontSize);
            }
        }

        public byte[] GetWatermarkedImage(string imagePath, string watermarkText, bool fullWidth = true, int? watermarkColor = null,
            WatermarkPosition watermarkPosition = WatermarkPosition.Diagonal, float watermarkFontSize = 0f)
        {
            using (Stream input = File.OpenRead(imagePath))
            {
                return this.GetWatermarkedImage(input, watermarkText, fullWidth, watermarkColor, watermarkPosition, watermarkFontSize);
            }
        }

        /// <summary>
        /// The output is always JPEG whatever the input format, so any source transparency is lost.
        /// </summary>
        public byte[] GetWatermarkedImage(Stream imageStream, string watermarkText, bool fullWidth = true, int? watermarkColor = null,
            WatermarkPosition watermarkPosition = WatermarkPosition.Diagonal, float watermarkFontSize = 0f)
        {
            // These are declared outside the try so the finally block can dispose whatever was
            // created if drawing throws partway through.
            Font fontToUse = null;
            Brush textBrush = null;
            Brush bgBrush = null;

            try
            {
                using (var image = System.Drawing.Image.FromStream(imageStream))
                {
                    using (var graphics = Graphics.FromImage(image))
                    {
                        int y;
                        int maxWidth, fontSize = 1;
                        int offset = 0;
                        var stringFormat = new StringFormat(StringFormat.GenericTypographic);
                        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

                        int width = image.Width;
                        int height = image.Height;
                        Boolean fontFits;
                        var fontFamily = SystemFonts.DefaultFont.FontFamily;

                        y = 60;

                        stringFormat.Alignment = StringAlignment.Near;

                        if (watermarkPosition == WatermarkPosition.Diagonal)
                        {
                            // The diagonal must fit the shorter side: an 800 by 600 image gives a
                            // 600 px target.
                            maxWidth = Math.Min(width, height);
                        }
                        else
                        {
                            maxWidth = width;
                        }

                        if (watermarkFontSize != 0f)
                        {
                            // This acts as a percentage of the target: 600 px at 25 gives 150 px.
                            // Zero keeps the full target.
                            maxWidth = (int)(maxWidth * watermarkFontSize / 100f);
                        }

                        // The font grows in 2 px steps from 1 px (1, 3, 5 …) until the measured
                        // width reaches the target. The loop always measures at least once.
                        do
                        {

                            using (fontToUse = new Font(fontFamily, fontSize, FontStyle.Bold, GraphicsUnit.Pixel))
                            {
                                fontFits = graphics.MeasureString(watermarkText, fontToUse).Width < maxWidth;
                            }
                            // Cleared so the finally block disposes only the font created after
                            // the loop.
                            fontToUse = null;
                            fontSize = fontSize + 2;
                        }
                        while (fontFits);

                        // Steps back to the last size that fitted. For example, if 43 px was the
                        // last size measured, the loop exits at 45 and this yields 41.
                        fontSize = fontSize - 4;
                        // If even 1 px fails, the loop exits at 3 and the subtraction gives -1,
                        // hence the clamp.
                        if (fontSize < 1)
                        {
                            fontSize = 1;
                        }

                        fontToUse = new Font(fontFamily, fontSize, FontStyle.Bold, GraphicsUnit.Pixel);

                        var sizef = graphics.MeasureString(watermarkText, fontToUse);
                        var strWidth = (int)sizef.Width;
                        float fltWidth = strWidth;
                        // Negative half width and half height centre the text on the origin, which
                        // the diagonal case moves to the image centre. The edge positions
                        // overwrite both values.
                        offset = -strWidth / 2;
                        y = (int)(-sizef.Height / 2);

                        const int alphaMask = 255;

                        // The default is an opaque white box behind red text. A given colour is
                        // read as a packed ARGB value, so its alpha byte sets opacity, and the box
                        // becomes transparent.
                        if (watermarkColor == null)
                        {
                            bgBrush = new SolidBrush(Color.FromArgb(alphaMask, 255, 255, 255));
                                
                            textBrush = Brushes.Red;
                        }
                        else
                        {
                            bgBrush = new SolidBrush(Color.Transparent);
                            var color = Color.FromArgb((int)watermarkColor);
                            textBrush = new SolidBrush(color);
                        }

                        // The draw rectangle is one pixel taller than the text, and bottom
                        // placement uses this height. For example, a 600 px image with 20.4 px
                        // text gives y = 600 - 21 = 579.
                        float heightF = sizef.Height + 1;


                        if (watermarkPosition == WatermarkPosition.Diagonal)
                        {
                            graphics.TranslateTransform(width / 2, height / 2);
                            // Rotating by -50 degrees about the centre makes the text rise from
                            // left to right.
                            graphics.RotateTransform(-50f);
                        }
                        else
                        {
                            if (watermarkPosition == WatermarkPosition.TopLeft || watermarkPosition == WatermarkPosition.TopCenter || watermarkPosition == WatermarkPosition.TopRight)
                            {
                                y = 0;
                            }
                            else
                            {
                                y = height - (int)heightF;
                            }

                            if (watermarkPosition == WatermarkPosition.TopLeft || watermarkPosition == WatermarkPosition.BottomLeft)
                            {
                                offset = 0;
                            }
                            else if (watermarkPosition == WatermarkPosition.TopCenter || watermarkPosition == WatermarkPosition.BottomCenter)
                            {
                                // Example: an 800 px image with 300 px text gives 400 - 150 = 250.
                                offset = width / 2 - strWidth / 2;
                            }
                            else if (watermarkPosition == WatermarkPosition.TopRight || watermarkPosition == WatermarkPosition.BottomRight)
                            {
                                // Text wider than the image gets a negative offset and is clipped
                                // on the left.
                                offset = width - strWidth;
                            }
                        }
                        
                        graphics.FillRectangle(bgBrush, offset, y, fltWidth, (int)sizef.Height);
                        graphics.DrawString(watermarkText, fontToUse, textBrush, new RectangleF(offset, y, fltWidth, heightF), stringFormat);
                    }
                        
                    using (var memoryStream = new MemoryStream())
                    {
                        image.Save(memoryStream, ImageFormat.Jpeg);
                            
                        return memoryStream.ToArray();
                    }
                }
            }
            finally
            {
                if (fontToUse != null)
                {
                    fontToUse.Dispose();
                }

                if (textBrush != null)
                {
                    // Without a colour the text brush is the framework's shared stock red brush,
                    // which must not be disposed. Only a brush created here is disposed.
                    if (watermarkColor != null)
                    {
                        textBrush.Dispose();
                    }
                }

                if (bgBrush != null)
                {
                    bgBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// The height is width / 3 * 4 in integer arithmetic: width 300 gives 400 and width 100
        /// gives 132. The caller owns the returned JPEG stream, which is rewound to position 0.
        /// </summary>
        public Stream GetImageFromText(int width, string trialText)
        {
            Stream res;
            using (var bitmap = new Bitmap(width, width / 3 * 4))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);

                    var format = new StringFormat();
                    format.Alignment = StringAlignment.Center;

                    var font = SystemFonts.DefaultFont;
                    // The bitmap width serves as the wrap limit, so long text wraps and the white
                    // box grows to the wrapped height.
                    var sizef = graphics.MeasureString(trialText, font, bitmap.Width, format);
                    const int x = 0;
                    const int y = 60;

                    var textBrush = Brushes.Red;
                    var bgBrush = Brushes.White;

                    graphics.FillRectangle(bgBrush, x, y, bitmap.Width, (int)sizef.Height);
                    graphics.DrawString(trialText, font, textBrush, new RectangleF(x, y, bitmap.Width, sizef.Height), format);
                }
                // This stream is not disposed because it is returned. Its JPEG bytes are already
                // written, so it stays valid after the bitmap is disposed.
                var memoryStream = new MemoryStream();
                bitmap.Save(memoryStream, ImageFormat.Jpeg);
                res = memoryStream;
            }
            res.Position = 0;
            return res;
        }
    }
}
