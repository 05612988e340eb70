/*
 * Parses a PDF watermark request, also used for previews, into one object that holds both image
 * and text watermark settings. Every listed key is read whether or not it applies to the chosen
 * watermark type. Missing number keys become 0 and missing string keys become null, replacing the
 * field defaults. Any exception, such as a missing pages array or an unknown cmd, is logged and
 * Parse returns null.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;
using System.Collections.Generic;

namespace Dorronix.Src.Protocol.Operate
{
    class KPdfAddWaterMarkInput
    {
        public KCommandType cmd = KCommandType.none;

        // PDF文件的绝对路径
        public string source_path = "";

        // 保存PDF文件绝对路径
        public string target_path = "";

        // 需要添加水印的PDF页码，从1开始
        public List<int> pages = new List<int>();

        // PDF文件的密码， 0或指定; 0忽略密码
        public string password = "";

        // 水印类型，取值1=图片，2表示文字水印
        public const int ImageWaterMark = 0;
        public const int TextWaterMark = 1;
        /// <summary>
        /// The default ImageWaterMark is replaced by whatever number the request sends.
        /// </summary>
        public int watermark_type = ImageWaterMark;

        // 平铺不透明度，取值0.0-1.0;默认为1
        public float opacity = 1.0f;

        // 垂直位置, 取值：1=靠上，2=居中，3=靠下
        public const int VerticalAlignmentTop = 1;
        public const int VerticalAlignmentCenter = 2;
        public const int VerticalAlignmentBottom = 3;
        public int vertical_alignment = 0;

        // 水平位置, 取值：1=靠左，2=居中，3=靠右
        public const int HorizontalAlignmentLeft = 1;
        public const int HorizontalAlignmentCenter = 2;
        public const int HorizontalAlignmentRight = 3;
        public int horizontal_alignment = 0;

        // 旋转选项: 0=不旋转(默认值)，1＝顺时针90度，2=顺时针180度，3=顺时针270度
        public const int RotationNone = 0;
        public const int RotationOn90 = 1;
        public const int RotationOn180 = 2;
        public const int RotationOn270 = 3;
        /// <summary>
        /// Holds 0 to 3 like the rotation constants above when the request follows them; Parse does
        /// not check the range.
        /// </summary>
        public int rotate = 0;

        // 水印置下，取值0=黑黑，1=置下
        public int is_background = 0;

        // 图片水印专用
        // 在watermark_type=1时有效，无效时传入0
        // 水印文件绝对路径，图片格式为PDF,JPG,PNG文件或其他能被当前图像库所识别的格式
        public string image_watermark_path = "";

        // 图片大小选项: 1=原大小
        public const int ImageSizeOrigin = 1;
        /// <summary>
        /// Parse stores this number as sent; 1 matches ImageSizeOrigin.
        /// </summary>
        public int is_orgin_size = 0;

        // 大小比例，取值50-200
        public int size_scale = 100;

        // 文字水印专用. 在watermark_type=2时有效，无效时传入0或""
        // 文字水印的内容
        public string watermark_text = "";

        // 文字水印大小
        public int font_size = 14;

        // 文字水印颜色
        public int font_color_a = 0;
        public int font_color_r = 0;
        public int font_color_g = 0;
        public int font_color_b = 0;

        // 文字水印的字体
        public const int FontSimSun = 1;
        public const int FontKaiTi = 2;
        public const int FontMSYH = 3;
        public const int FontArial = 4;   //绝大部分电脑没有PingFang SC中文字体，改成Arial字体
        /// <summary>
        /// Meant to hold one of the Font constants; Parse copies the number without checking it.
        /// </summary>
        public int font = 0;

        // 水印多行,0=一行，1多行
        public int multi_line = 0;

        // Mac版专用. 0忽略此参数
        public int preview_width = 0;  // 预览图片的宽度，传0时为原始宽度，与PDF页面尺寸一致

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KPdfAddWaterMarkInput Parse(JObject json)
        {
            try
            {
                KPdfAddWaterMarkInput input = new KPdfAddWaterMarkInput();

                JObject camera_info = json;
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                input.source_path = camera_info.Value<string>("source_path");
                input.target_path = camera_info.Value<string>("target_path");
                input.password = camera_info.Value<string>("password");

                // Pages are required and are added in request order without range or duplicate
                // checks.
                JArray pages = camera_info.Value<JArray>("pages");
                foreach( JValue page in pages)
                {
                    input.pages.Add(page.Value<int>());
                }

                input.watermark_type = camera_info.Value<int>("watermark_type");
                // The request gives opacity as a whole percentage, so 60 becomes 0.6f; a missing
                // key gives 0, not the default 1.0f.
                input.opacity = camera_info.Value<int>("opacity")/100f;
                input.vertical_alignment = camera_info.Value<int>("vertical_alignment");
                input.horizontal_alignment = camera_info.Value<int>("horizontal_alignment");
                input.rotate = camera_info.Value<int>("rotate");
                input.is_background = camera_info.Value<int>("is_background");

                // Read even for text watermarks, so a text request without this key stores null.
                input.image_watermark_path = camera_info.Value<string>("image_watermark_path");
                // The size_scale and font_size defaults of 100 and 14 are overwritten too, and no
                // 50 to 200 clamp is applied here.
                input.size_scale = camera_info.Value<int>("size_scale");
                input.is_orgin_size = camera_info.Value<int>("is_orgin_size");

                // Likewise null for an image request that omits it.
                input.watermark_text = camera_info.Value<string>("watermark_text");
                input.font_size = camera_info.Value<int>("font_size");
                // Alpha, red, green and blue arrive as separate integers and are not limited to 0
                // to 255 here.
                input.font_color_a = camera_info.Value<int>("font_color_a");
                input.font_color_r = camera_info.Value<int>("font_color_r");
                input.font_color_g = camera_info.Value<int>("font_color_g");
                input.font_color_b = camera_info.Value<int>("font_color_b");
                input.font = camera_info.Value<int>("font");
                input.multi_line = camera_info.Value<int>("multi_line");

                // A preview_width of 0 comes both from an explicit 0 and from a missing key.
                input.preview_width = camera_info.Value<int>("preview_width");

                return input;
            }
            catch (Exception ex)
            {
                KLog.WriteLog(ex.ToString());
            }
            return null;
        }
    }
}
