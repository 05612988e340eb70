/*
 * Parses a PDF merge request: an ordered list of input files and one target path. Errors are
 * logged and Parse returns null.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;
using System.Collections.Generic;

namespace Dorronix.Src.Protocol.Operate
{
    class KPdfMergeInput
    {
        public KCommandType cmd = KCommandType.none;

        /// <summary>
        /// Kept in request order.
        /// </summary>
        public List<KFilePointer> files = new List<KFilePointer>();
        public string target_path = "";

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KPdfMergeInput Parse(JObject json)
        {
            try
            {
                KPdfMergeInput input = new KPdfMergeInput();

                JObject camera_info = json;
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                // There is no source_path here; every input comes from the files array.
                input.target_path = camera_info.Value<string>("target_path");

                // The files array holds plain path strings; each one is wrapped in a new
                // KFilePointer with only its path set.
                JArray pages = camera_info.Value<JArray>("files");
                // An empty array yields an empty list without error.
                foreach (JValue page in pages)
                {
                    KFilePointer file = new KFilePointer();
                    file.path = page.Value<string>();

                    input.files.Add(file);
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
