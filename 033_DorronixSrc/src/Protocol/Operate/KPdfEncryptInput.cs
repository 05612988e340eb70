/*
 * Parses a PDF encryption request: source and target paths plus the password. Errors are logged
 * and turn into a null result.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;

namespace Dorronix.Src.Protocol.Operate
{
    class KPdfEncryptInput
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
        public static KPdfEncryptInput Parse(JObject json)
        {
            try
            {
                KPdfEncryptInput input = new KPdfEncryptInput();

                JObject camera_info = json;
                // An unknown or absent cmd makes Parse return null.
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                // Paths are stored as sent, without checking that the files exist.
                input.source_path = camera_info.Value<string>("source_path");
                input.target_path = camera_info.Value<string>("target_path");
                // Unlike the empty default, a request lacking this key leaves null here.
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
