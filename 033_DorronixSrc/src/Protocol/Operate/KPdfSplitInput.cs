/*
 * Parses a PDF split request: source file, output directory, page list and password. Any exception
 * is logged and Parse returns null.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;
using System.Collections.Generic;

namespace Dorronix.Src.Protocol.Operate
{
    class KPdfSplitInput
    {
        public KCommandType cmd = KCommandType.none;

        public string source_path = "";
        /// <summary>
        /// Output goes to a directory, read from the target_dir key.
        /// </summary>
        public string target_dir = "";
        public List<int> pages = new List<int>();       // 1 based
        public string password = "";      //PDF要打开的密码，可为空

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KPdfSplitInput Parse(JObject json)
        {
            try
            {
                KPdfSplitInput input = new KPdfSplitInput();

                JObject camera_info = json;
                // cmd must spell a KCommandType member exactly.
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                input.source_path = camera_info.Value<string>("source_path");
                input.target_dir = camera_info.Value<string>("target_dir");
                // Null if the request leaves out password.
                input.password = camera_info.Value<string>("password");

                // pages is required and is copied unchecked in request order.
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
