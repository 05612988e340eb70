/*
 * Parses a generic conversion request holding source, target, pages and password. Errors are
 * logged and make Parse return null.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;
using System.Collections.Generic;

namespace Dorronix.Src.Protocol.Convert
{
    /// <summary>
    /// 信息
    /// </summary>
    class KInput
    {
        public KCommandType cmd = KCommandType.none;

        public string source_path = "";
        public string target_path = "";
        /// <summary>
        /// Page numbers are copied as sent; no range or duplicate check is made here.
        /// </summary>
        public List<int> pages = new List<int>();       // 1 based
        public string password = "";    //PPT要打开的密码，可为空

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KInput Parse(JObject json)
        {
            try
            {
                KInput input = new KInput();

                JObject camera_info = json;
                // cmd must name a KCommandType member, or parsing fails.
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                input.source_path = camera_info.Value<string>("source_path");
                input.target_path = camera_info.Value<string>("target_path");
                // A request without a password key leaves this null rather than the empty default.
                input.password = camera_info.Value<string>("password");

                // The pages array is required: without it the loop throws and Parse returns null.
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
