/*
 * A visitor over a laid-out tree that sends each node to an ExcelPageExporter. Text, path and
 * image nodes each go to the exporter. Eos nodes mark page boundaries: entering one creates an
 * export target, and leaving it flushes the target, advances the page counter and restarts image
 * numbering. Text blocks are split into word-sized boxes using per-character advances when they
 * exist. Images can also be written to disk, named by page and image counters. SaveDocument then
 * writes the collected result to a stream.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class ExcelTextRenderer : NodeVisitor8
{
    private DraneZo.ExcelSaveOptions saveOptions;

    private ExcelPageExporter exporter;
    protected bool isActive = false;
    private int pageNumber = 1;
    private int imageNumber = 1;

    public ExcelTextRenderer(RecordMetadata metadata, DraneZo.ExcelSaveOptions options)
    {
        this.saveOptions = options;
        this.exporter = new ExcelPageExporter(options);
    }

    public override void EnterEos(SizedItem item)
    {
        this.exporter.CreateTarget(item);
    }

    public ExcelPageExporter GetWriter()
    {
        return this.exporter;
    }

    public override void LeaveEos(SizedItem item)
    {
        this.pageNumber++;
        // Image numbers restart on every page, so a saved file name is unique only together with
        // its page number.
        this.imageNumber = 1;
        this.exporter.FlushTarget();
    }

    public override void EnterRwd(StyledElement3 element)
    {
        this.exporter.DrawPath(element.__n9706d7f453362f6b42adca51());
    }

    public override void LeaveRwd(StyledElement3 element)
    {
        this.exporter.Finish();
    }

    public void AcceptVisitor(Node5 node)
    {
        node.__n8434553e4cedd6c23429b2a2((NodeVisitor8)this);
    }

    public override void VisitZkg(TextBlock2 textBlock)
    {
        // Text that is empty or only whitespace produces no box.
        if (textBlock.GetText().Trim().Equals(string.Empty))
        {
            return;
        }
        if (textBlock.GetTree() == null)
        {
            // The code below calls methods on GetTree() without checking for null, so a matrix is
            // attached first when none is present.
            textBlock.SetAnnotation(new TransformMatrix4());
        }
        bool hasTextRun = textBlock.GetTextRun() != null && textBlock.GetTextRun().eypn() >= 1f;
        TransformMatrix4 matrix = textBlock.GetTree();
        textBlock.GetTree().ffsd(textBlock.GetLocation());
        bool rotated;
        TextFont font;
        if (!this.CreateScaledFont(textBlock, matrix, out rotated, out font, hasTextRun))
        {
            return;
        }
        string rawText = textBlock.GetText();
        string fragment = string.Empty;
        int skipped = 0;
        float width = 0f;
        float lastAdvance = 0f;
        RectangleF bounds = textBlock.__n6af84b3f20a278ddab8c2cbc();
        PointF location = bounds.Location;
        bounds = textBlock.__n6af84b3f20a278ddab8c2cbc();
        RectangleF rectangle = new RectangleF(location, bounds.Size);
        if (textBlock.GetResource() != null)
        {
            // Resource advances are read per character. An advance of -1 means "use the measured
            // glyph width".
            ChannelData.ChannelIndex advances = new ChannelData.ChannelIndex(textBlock.GetResource(), rawText.Length, null);
            // Leading spaces are skipped only while their advance is -1 and the scaled font gives
            // the space glyph zero width. The first explicit advance stops the skipping.
            for (int i = 0; i < advances.GetCount() && i < rawText.Length && rawText[i] == ' ' && ExcelTextRenderer.IsSpaceZeroWidth(font); i++)
            {
                float leadingAdvance = (float)advances.GetFirstValue(i);
                if (!leadingAdvance.Equals(-1f))
                {
                    break;
                }
                skipped++;
            }
            width = 0f;
            for (int i = skipped; i < advances.GetCount(); i++)
            {
                // Advance entries past the end of the text have no character and are ignored.
                if (i >= rawText.Length)
                {
                    continue;
                }
                char character = rawText[i];
                SizeF glyphSize = textBlock.GetFont().GetTextSize(character.ToString());
                float glyphWidth = glyphSize.Width;
                float advance = (float)advances.GetFirstValue(i);
                // Because && binds tighter than ||, a zero-advance, zero-width character is
                // dropped unless it lies in U+0300–U+036F or U+0900–U+097F. Characters
                // U+202A–U+202E are dropped in every case.
                if (advance.Equals(0f) && glyphWidth.Equals(0f) && ((character < 768 || character > 879) && (character < 2304 || character > 2431)) || (character >= 8234 && character <= 8238))
                {
                    continue;
                }
                advance = (advance.Equals(-1f) ? glyphWidth : advance);
                SizeF scaledSize = font.GetTextSize(character.ToString());
                float height = scaledSize.Height;
                if (height.Equals(0f))
                {
                    scaledSize.Height = (float)(font.GetFont().fvab() - font.GetFont().fuzx()) / (float)font.GetFont().fuza();
                }
                // A space starts a new word in three cases: its advance is more than 1.3 times the
                // previous one (previous 4, this 6 > 5.2), the text starts with a bullet or dash
                // and this is index 1, or the previous character was also a space. A lastAdvance
                // of 0 turns this test off.
                if (character == ' ' && lastAdvance != 0f && ((double)advance > (double)lastAdvance * 1.3 || (i == 1 && this.IsBulletOrDash(textBlock.GetText()[0])) || (i > 0 && rawText[i - 1] == ' ')))
                {
                    RectangleF wordRectangle = new RectangleF(rectangle.Location, rectangle.Size);
                    wordRectangle.Width = width;
                    // A single-character fragment that directly follows a space is not emitted as
                    // a word of its own.
                    if (i == 0 || fragment.Length != 1 || rawText[i - 1] != ' ')
                    {
                        this.AddText(fragment, wordRectangle, textBlock);
                    }
                    // The rest of the line starts after the finished word plus this space's
                    // advance. Setting advance to 0 also sets lastAdvance to 0, so the next space
                    // cannot split again at once.
                    rectangle = new RectangleF(rectangle.X + width + advance, rectangle.Y, rectangle.Width - width - advance, rectangle.Height);
                    width = 0f;
                    advance = 0f;
                    fragment = string.Empty;
                }
                else
                {
                    // When the text starts with a space, the box is moved past that space's
                    // advance and the space is not kept in the fragment.
                    if (i == 1 && textBlock.GetText()[0] == ' ')
                    {
                        rectangle = new RectangleF(rectangle.X + lastAdvance, rectangle.Y, rectangle.Width - lastAdvance, rectangle.Height);
                        width = 0f;
                        fragment = string.Empty;
                    }
                    fragment += character;
                }
                width += advance;
                lastAdvance = advance;
            }
        }
        else
        {
            fragment = rawText;
            SizeF textSize = font.GetTextSize(textBlock.GetText());
            SizeF blockSize = textBlock.GetSize();
            // The block size is replaced by the measured size when either dimension is zero or the
            // measured width is over twice the block width. For example, a 50x10 block with text
            // measuring 120x12 becomes 120x12. If only the height is over twice as large, the
            // width is kept and the measured height is used.
            if (blockSize.Width.Equals(0f) || blockSize.Height.Equals(0f))
            {
                textBlock.SetSize(textSize);
            }
            else if (textSize.Width / blockSize.Width > 2f)
            {
                textBlock.SetSize(textSize);
            }
            else if (textSize.Height / blockSize.Height > 2f)
            {
                textBlock.SetSize(new SizeF(blockSize.Width, textSize.Height));
            }
            width = textBlock.GetSize().Width;
        }
        // When no advance was added up, a block with resource advances emits nothing. A block
        // without them keeps the rectangle width taken from its bounds.
        if (width != 0f)
        {
            rectangle.Width = width;
        }
        else if (textBlock.GetResource() != null)
        {
            return;
        }
        this.AddText(fragment, rectangle, textBlock);
    }

    private bool IsBulletOrDash(char character)
    {
        if (character != '-')
        {
            if (character != '\u0095')
            {
                return false;
            }
            return true;
        }
        return true;
    }

    private void AddText(string text, RectangleF rectangle, TextBlock2 textBlock)
    {
        bool flag = false;
        // The box height is raised to the font size when it is smaller. The flag records that the
        // height was adjusted, and it goes to the exporter.
        if (textBlock.GetFont().GetSize() > rectangle.Height)
        {
            flag = true;
            rectangle.Height = textBlock.GetFont().GetSize();
        }
        if (textBlock.GetTree() != null)
        {
            // With a matrix, the rectangle is transformed, its Y is taken from the transformed
            // block location, and its height becomes the font size times the matrix's ffsz value.
            rectangle = textBlock.GetTree().ffse(rectangle);
            rectangle.Y = textBlock.GetTree().ffsd(new PointF(textBlock.GetLocation().X, textBlock.GetLocation().Y)).Y;
            flag = true;
            rectangle.Height = textBlock.GetFont().GetSize() * textBlock.GetTree().ffsz();
        }
        string link = null;
        if (textBlock.GetBorder() != null)
        {
            link = textBlock.GetBorder().bymb();
        }
        this.exporter.AddTextBox(text, rectangle, textBlock, flag, link);
    }

    internal static bool IsSpaceZeroWidth(TextFont font)
    {
        // Any exception while reading the space glyph is treated as "not zero width".
        try
        {
            return font.GetFont().fuyw()[' '].bdjw() == 0;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private bool CreateScaledFont(TextBlock2 textBlock, TransformMatrix4 matrix, out bool rotated, out TextFont font, bool hasTextRun)
    {
        rotated = false;
        // rotated is set to false just before, so the first branch always runs. The size is the
        // mean of the absolute ffsw and ffsz values times the font size: values 2 and 1 with a
        // size-10 font give 15.
        float size = ((!rotated) ? ((Math.Abs(matrix.ffsw()) + Math.Abs(matrix.ffsz())) / 2f * textBlock.GetFont().GetSize()) : (Math.Abs(matrix.ffsw()) * textBlock.GetFont().GetSize()));
        FontStyle style = textBlock.GetFont().GetStyle();
        font = FontConfiguration.GetInstance().CreateFormat(textBlock.GetFont().GetFontName(), size, style);
        if (font.GetSize().Equals(0f))
        {
            return false;
        }
        // The size is rounded to the nearest half point. 10.2 becomes 10, 10.3 becomes 10.5 and
        // 10.8 becomes 11. A value under 0.25 becomes 0.5 rather than 0.
        float whole = (float)Math.Floor(font.GetSize());
        float fraction = font.GetSize() - whole;
        if ((double)fraction <= 0.25)
        {
            if (!whole.Equals(0f))
            {
                font.SetSize(whole);
            }
            else
            {
                font.SetSize(0.5f);
            }
        }
        else if ((double)fraction <= 0.75)
        {
            font.SetSize(whole + 0.5f);
        }
        else
        {
            font.SetSize(whole + 1f);
        }
        return true;
    }

    public override void __ndfabf5684f0b686e72731600(GraphicsPath2 path)
    {
        this.exporter.AddPath(path);
    }

    public override void LeaveAajf(GraphicsPath2 path)
    {
    }

    private string GetImageExtension(EditableImage image)
    {
        // Four image kinds have their own extension string. Every other kind gets the default one.
        return image.GetFormatKind() switch
        {
            ImageKind2.hko7456e6dacf81c21a4d1351d1 => StringDecoder2.GetString(1580697593),
            ImageKind2.hkocb0c630020e7fd7ddc69facc => StringDecoder2.GetString(1580697491),
            ImageKind2.hkofdae4649c4e8ce61dbb3bdc2 => StringDecoder2.GetString(1580697587),
            ImageKind2.hko1bb25036e09bf89ee10b8f4f => StringDecoder2.GetString(1580697497),
            _ => StringDecoder2.GetString(1580697476),
        };
    }

    public override void VisitHk(EditableImage image)
    {
        this.exporter.fdpm(image, this.GetImageExtension(image));
        this.SaveImage(image);
        // The counter goes up after saving, so the file name uses the image's own number.
        this.imageNumber++;
    }

    private static void WriteTextFile(string path, string contents)
    {
        File.WriteAllText(path, contents);
    }

    private void SaveImage(EditableImage image)
    {
        if (this.saveOptions != null && this.saveOptions.hgag != null)
        {
            try
            {
                // The file name joins the hgag prefix, the page number and the per-page image
                // number. Any write failure is caught and ignored, and the export goes on without
                // that file.
                string path = this.saveOptions.hgag + StringDecoder2.GetString(1580711826) + this.pageNumber.ToString() + StringDecoder2.GetString(1580711826) + this.imageNumber.ToString() + StringDecoder2.GetString(1580695772);
                byte[] bytes = image.GetBytes();
                File.WriteAllBytes(path, bytes);
            }
            catch (Exception)
            {
            }
        }
    }

    public void SaveDocument(DraneZo.ExcelSaveOptions options, Stream stream)
    {
        if (this.saveOptions != null && this.saveOptions.hgag != null)
        {
            // When hgag is set, the sheet name is also written as a text file at that path, before
            // the workbook goes to the stream.
            ExcelTextRenderer.WriteTextFile(this.saveOptions.hgag, this.exporter.GetSheetName());
        }
        this.exporter.Save6(this.saveOptions, stream);
    }
}
