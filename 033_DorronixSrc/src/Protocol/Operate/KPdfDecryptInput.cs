/*
 * Parses a PDF decryption request of source path, target path and password; any error is logged
 * and yields null.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;

namespace Dorronix.Src.Protocol.Operate
{
    class KPdfDecryptInput
    {
        public KCommandType cmd = KCommandType.none;

        public string source_path = "";
        public string target_path = "";
        public string password = "";      //PDF要打开的密码，可为空

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KPdfDecryptInput Parse(JObject json)
        {
            try
            {
                KPdfDecryptInput input = new KPdfDecryptInput();

                JObject camera_info = json;
                // A missing or misspelled cmd throws inside the try, so the request is rejected
                // rather than defaulting to none.
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                input.source_path = camera_info.Value<string>("source_path");
                input.target_path = camera_info.Value<string>("target_path");
                // A request without password stores null, not the empty default.
                input.password = camera_info.Value<string>("password");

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
