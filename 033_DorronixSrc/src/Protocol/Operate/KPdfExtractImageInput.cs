/*
 * Parses a request to pull images out of selected PDF pages into a target directory. Any exception
 * is logged and Parse returns null.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;
using System.Collections.Generic;

namespace Dorronix.Src.Protocol.Operate
{
    class KPdfExtractImageInput
    {
        public KCommandType cmd = KCommandType.none;

        public string source_path = "";
        /// <summary>
        /// A directory rather than a file, read from the target_dir key.
        /// </summary>
        public string target_dir = "";
        public List<int> pages = new List<int>();       // 1 based
        public string password = "";      //PDF要打开的密码，可为空

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KPdfExtractImageInput Parse(JObject json)
        {
            try
            {
                KPdfExtractImageInput input = new KPdfExtractImageInput();

                JObject camera_info = json;
                // cmd must exactly name a KCommandType member.
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                input.source_path = camera_info.Value<string>("source_path");
                input.target_dir = camera_info.Value<string>("target_dir");
                // Null when omitted from the request.
                input.password = camera_info.Value<string>("password");

                // The pages array is required; a missing array or a non-value entry rejects the
                // whole request.
                JArray pages = camera_info.Value<JArray>("pages");
                foreach (JValue page in pages)
                {
                    input.pages.Add(page.Value<int>());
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
