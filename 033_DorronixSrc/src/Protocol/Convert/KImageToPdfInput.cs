/*
 * Parses an image-to-PDF request into typed fields. Any parse error, such as a missing or unknown
 * cmd or a missing images array, is logged and yields null instead of throwing.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;
using System.Collections.Generic;

namespace Dorronix.Src.Protocol.Convert
{
    /// <summary>
    /// 图片转PDF的信息
    /// </summary>
    class KImageToPdfInput
    {
        public KCommandType cmd = KCommandType.none;

        public string target_path = "";
        public int compress = 0;
        /// <summary>
        /// Kept at 75 when the request has no image_quality key.
        /// </summary>
        public int image_quality = 75;    //图片质量75%
        //页面大小: 0=根据图片大小(默认)，其他:1=自动适配、2=自动、3=A3、4=A4、5=A5、6=B5、7=信纸
        public int page_size = 0;
        // 页面方向: -1==自动(根据图片实际大小)，0=横向， 1=纵向
        public int page_direction = -1;
        public int page_margin = 0;

        public List<string> images = new List<string>();  //图片文件路径列表

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KImageToPdfInput Parse(JObject json)
        {
            try
            {
                KImageToPdfInput input = new KImageToPdfInput();

                JObject camera_info = json;
                // Enum.Parse matches the name exactly as given, letter case included.
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                input.target_path = camera_info.Value<string>("target_path");
                // Only compress and image_quality are checked for presence; the other number
                // fields take 0 from a missing key, so page_direction then becomes 0 rather than
                // its default of -1.
                if (camera_info.GetValue("compress") != null)
                {
                    input.compress = camera_info.Value<int>("compress");
                }
                if (camera_info.GetValue("image_quality") != null)
                {
                    input.image_quality = camera_info.Value<int>("image_quality");
                }
                input.page_size = camera_info.Value<int>("page_size");
                input.page_direction = camera_info.Value<int>("page_direction");
                input.page_margin = camera_info.Value<int>("page_margin");

                JArray images = camera_info.Value<JArray>("images");
                // Each image entry must be a plain value; an object or array entry fails the cast
                // and the whole request is rejected.
                foreach (JValue image in images)
                {
                    input.images.Add(image.Value<string>());
                }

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
