/*
 * Parses a PDF-to-image request: source and target paths, page list, password and the merge mode.
 * Any exception is logged and Parse returns null.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;
using System.Collections.Generic;

namespace Dorronix.Src.Protocol.Convert
{
    class KPdfToImageInput
    {
        public KCommandType cmd = KCommandType.none;

        public string source_path = "";
        public string target_path = "";
        public List<int> pages = new List<int>();     // 1 based
        public string password = "";      //PDF要打开的密码，可为空
        public int merge = 0;            // 0==不合并 1==合并尽可能少页, 2==每两页合并

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KPdfToImageInput Parse(JObject json)
        {
            try
            {
                KPdfToImageInput input = new KPdfToImageInput();

                JObject camera_info = json;
                // cmd must be present and spell a KCommandType member exactly, or Parse returns
                // null.
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                input.source_path = camera_info.Value<string>("source_path");
                input.target_path = camera_info.Value<string>("target_path");
                // Null when the request omits password.
                input.password = camera_info.Value<string>("password");
                // A missing merge key gives 0, the no-merge mode.
                input.merge = camera_info.Value<int>("merge");

                // The pages array must be present; its values are stored unchecked.
                JArray pages = camera_info.Value<JArray>("pages");
                foreach (JValue page in pages)
                {
                    input.pages.Add(page.Value<int>());
                }

                return input;
            }
            catch (Exception ex)
            {
                // Callers get null for every malformed request; the details go only to the log.
                KLog.WriteLog(ex.ToString());
            }
            return null;
        }
    }
}
