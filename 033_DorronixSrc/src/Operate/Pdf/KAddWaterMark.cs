/*
 * Adds a text or image watermark to chosen pages of a PDF through the DraneZo document API. For
 * the preview command it renders a single page to PNG instead of saving the document. ProcessImpl
 * parses the input and builds one Stamp through CreateStamp. CreateStamp picks the image or text
 * builder, then sets position, opacity, rotation and background. That same stamp object is added
 * to every page, either once or as a 3x3 grid through AddMutilLine. Pages move progress up to 80,
 * and saving reports 100. A page that throws is skipped, and its message stays in strError.
 */
using DraneZo;
using DraneZo.Text;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Operate;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;

namespace Dorronix.Src.Operate.Pdf
{
    //添加水印
    class KAddWaterMark : KOperateWorkBase
    {
        public KAddWaterMark(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfAddWaterMarkInput watermark_input = KPdfAddWaterMarkInput.Parse(json);
            if (null == watermark_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            // A null stamp here means the image file could not be loaded or the watermark type
            // matched neither known constant.
            Stamp stamp = CreateStamp(watermark_input);
            if (null == stamp)
            {
                strError = "water mask file is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool witch_action = false;
            Document doc = new Document(watermark_input.source_path, watermark_input.password);
            // A preview keeps only the first requested page. An empty page list throws at pages[0]
            // here, outside the per-page try.
            if (watermark_input.cmd == KCommandType.pdf_watermark_preview)
            {
                watermark_input.pages = new List<int>() { watermark_input.pages[0] };
            }

            for (int array_pos = 0; array_pos < watermark_input.pages.Count; ++array_pos)
            {
                int page = watermark_input.pages[array_pos];
                try
                {
                    DraneZo.Page page_info = doc.Pages[page];
                    // Scaled image stamps get a width of size_scale percent of the page width, and
                    // the height follows the same ratio. For example, a 200x100 image at 50% on a
                    // 600-wide page becomes 300x150. Because one stamp is reused, each page starts
                    // from the size left by the previous page, which keeps the aspect ratio.
                    if (watermark_input.watermark_type == KPdfAddWaterMarkInput.ImageWaterMark && watermark_input.is_orgin_size != KPdfAddWaterMarkInput.ImageSizeOrigin)
                    {
                        double old_width = stamp.Width;
                        stamp.Width = page_info.PageInfo.Width * (watermark_input.size_scale / 100.0);
                        stamp.Height = stamp.Height * (stamp.Width / old_width);
                    }
                    if (watermark_input.multi_line > 0)
                    {
                        AddMutilLine(watermark_input, stamp, page_info);
                    }
                    else
                    {
                        page_info.AddStamp(stamp);
                    }
                    witch_action = true;
                }
                catch (System.Exception ex)
                {
                    strError = ex.Message;
                }

                // Pages fill the range 0 to 80, so the first of 4 pages gives 20.
                int progress = (int)((array_pos + 1) * 80.0f / watermark_input.pages.Count);
                UpdateProgress(progress);
                CheckAbort();
            }

            if (witch_action)
            {
                if (watermark_input.cmd == KCommandType.pdf_watermark_preview)
                {
                    // The preview PNG is written to target_path, the same field that otherwise
                    // receives the PDF.
                    SaveImg(doc.Pages[watermark_input.pages[0]], watermark_input);
                }
                else
                {
                    doc.Save(watermark_input.target_path);
                }
                UpdateProgress(100);
            }

            return witch_action;
        }

        /// <summary>
        /// Renders the page to PNG. When preview_width is positive, the image is resized to that
        /// width, with the height taken from the MediaBox aspect ratio. Width 300 on a 600x800 box
        /// gives 300x400. For pages rotated 90 or 270 degrees the two values are swapped, giving
        /// 400x300.
        /// </summary>
        protected void SaveImg(DraneZo.Page page, KPdfAddWaterMarkInput input)
        {
            using (System.Drawing.Image image = new System.Drawing.Bitmap(page.ConvertToPNGMemoryStream()))
            {
                if (input.preview_width > 0)
                {
                    int img_width = input.preview_width;
                    int img_height = (int)(input.preview_width / page.MediaBox.Width * page.MediaBox.Height);
                    if (page.Rotate == DraneZo.Rotation.on90 || page.Rotate == DraneZo.Rotation.on270)
                    {
                        int tmp = img_width;
                        img_width = img_height;
                        img_height = tmp;
                    }

                    using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(image, img_width, img_height))
                    {
                        bitmap.Save(input.target_path, ImageFormat.Png);
                    }
                }
                else
                {
                    image.Save(input.target_path, ImageFormat.Png);
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown watermark type or an image that cannot be loaded. A preview
        /// with an empty image path gets an empty text stamp instead, so it does not fail on the
        /// missing file.
        /// </summary>
        protected Stamp CreateStamp(KPdfAddWaterMarkInput input)
        {
            Stamp stamp = null;
            switch (input.watermark_type)
            {
                case KPdfAddWaterMarkInput.ImageWaterMark: //图片
                    if (input.image_watermark_path == "" && input.cmd == KCommandType.pdf_watermark_preview)
                    {
                        stamp = new TextStamp("");
                    }
                    else
                    {
                        stamp = CreateImageStamp(input);
                    }
                    break;
                case KPdfAddWaterMarkInput.TextWaterMark: //文本
                    stamp = CreateTextStamp(input);
                    break;
                default:
                    break;
            }

            if (null == stamp)
            {
                return null;
            }

            // Position is set here only for a single stamp. SetStampPosition returns early in
            // multi-line mode, where AddMutilLine sets the alignment for each copy.
            SetStampPosition(stamp, input);
            stamp.Opacity = input.opacity;
            SetRotation(stamp, input);

            if (input.is_background > 0)
            {
                stamp.Background = true;
            }
            else
            {
                stamp.Background = false;
            }

            return stamp;
        }

        /// <summary>
        /// Adds the same stamp nine times, once for each top/center/bottom and left/center/right
        /// pair, changing its alignment before each add. Afterwards the shared stamp is left
        /// aligned bottom-right.
        /// </summary>
        protected void AddMutilLine(KPdfAddWaterMarkInput input, Stamp stamp, DraneZo.Page page)
        {
            VerticalAlignment[] verticalList = new VerticalAlignment[]{
            VerticalAlignment.Top,
            VerticalAlignment.Center,
            VerticalAlignment.Bottom
            };

            DraneZo.HorizontalAlignment[] horList = new HorizontalAlignment[] {
            HorizontalAlignment.Left,
            HorizontalAlignment.Center,
            HorizontalAlignment.Right
            };

            foreach (var vertical in verticalList)
            {
                foreach (var horizontal in horList)
                {
                    stamp.HorizontalAlignment = horizontal;
                    stamp.VerticalAlignment = vertical;
                    page.AddStamp(stamp);
                }
            }
        }

        /// <summary>
        /// Opens the image only to read its pixel size, which becomes the stamp's starting width
        /// and height. A file that cannot be opened as an image gives null. The image is disposed
        /// before returning, and the stamp is built from the path, not from this image object.
        /// </summary>
        protected ImageStamp CreateImageStamp(KPdfAddWaterMarkInput input)
        {
            System.Drawing.Image image = null;
            try
            {
                image = System.Drawing.Image.FromFile(input.image_watermark_path);
            }
            catch
            {
                return null;
            }

            using (image)
            {
                ImageStamp stamp = new ImageStamp(input.image_watermark_path);
                stamp.Height = image.Height;
                stamp.Width = image.Width;
                return stamp;
            }
        }

        protected TextStamp CreateTextStamp(KPdfAddWaterMarkInput input)
        {
            TextStamp stamp = new TextStamp(input.watermark_text);
            Font font = GetTxtFont(input);
            if (font != null)
            {
                stamp.TextState.Font = font;
            }

            stamp.TextState.FontSize = input.font_size;
            // The colour takes alpha first, then red, green and blue.
            stamp.TextState.ForegroundColor = Color.FromArgb(input.font_color_a, input.font_color_r, input.font_color_g, input.font_color_b);

            return stamp;
        }

        /// <summary>
        /// Maps the font code to a family name, falling back to simsun for unknown codes. A lookup
        /// that throws is logged and returns null, and CreateTextStamp then keeps the stamp's
        /// default font.
        /// </summary>
        protected Font GetTxtFont(KPdfAddWaterMarkInput input)
        {
            FontRepository.LoadFonts();
            Font font = null;
            try
            {
                switch (input.font)
                {
                    case KPdfAddWaterMarkInput.FontSimSun://宋体
                        font = FontRepository.FindFont("simsun", true);
                        break;
                    case KPdfAddWaterMarkInput.FontKaiTi://楷体
                        font = FontRepository.FindFont("kaiti", true);
                        break;
                    case KPdfAddWaterMarkInput.FontMSYH://微软雅黑
                        font = FontRepository.FindFont("Microsoft Yahei", true);
                        break;
                    case KPdfAddWaterMarkInput.FontArial://Arial
                        font = FontRepository.FindFont("arial", true);
                        break;
                    default:
                        font = FontRepository.FindFont("simsun", true);
                        break;
                }
            }
            catch (Exception e)
            {
                Dorronix.Src.Log.KLog.WriteLog(e.Message + ":" + e.StackTrace);
            }

            return font;
        }

        protected void SetStampPosition(Stamp stamp, KPdfAddWaterMarkInput input)
        {
            if (input.multi_line > 0)
            {
                return;
            }

            // Unknown codes fall back to center on both axes.
            switch (input.vertical_alignment)
            {
                case KPdfAddWaterMarkInput.VerticalAlignmentTop:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case KPdfAddWaterMarkInput.VerticalAlignmentCenter:
                    stamp.VerticalAlignment = VerticalAlignment.Center;
                    break;
                case KPdfAddWaterMarkInput.VerticalAlignmentBottom:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                default:
                    stamp.VerticalAlignment = VerticalAlignment.Center;
                    break;
            }

            switch (input.horizontal_alignment)
            {
                case KPdfAddWaterMarkInput.HorizontalAlignmentLeft:
                    stamp.HorizontalAlignment = DraneZo.HorizontalAlignment.Left;
                    break;
                case KPdfAddWaterMarkInput.HorizontalAlignmentCenter:
                    stamp.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
                    break;
                case KPdfAddWaterMarkInput.HorizontalAlignmentRight:
                    stamp.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
                    break;
                default:
                    stamp.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
                    break;
            }
        }

        protected void SetRotation(Stamp stamp, KPdfAddWaterMarkInput input)
        {
            stamp.RotateAngle = input.rotate;
        }
    }
}
