/*
 * Parses a PDF compression request. A compress_type of 0, which also results from a missing key,
 * is replaced by level 2. Errors are logged and Parse returns null.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using System;

namespace Dorronix.Src.Protocol.Operate
{
    class KCompressInput
    {
        public KCommandType cmd = KCommandType.none;

        public string source_path = "";
        public string target_path = "";
        public int compress_type = 0;     //压缩等级
        public string password = "";      //PDF要打开的密码，可为空

        /// <summary>
        /// 解析 json 请求
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static KCompressInput Parse(JObject json)
        {
            try
            {
                KCompressInput input = new KCompressInput();

                JObject camera_info = json;
                input.cmd = (KCommandType)Enum.Parse(typeof(KCommandType), camera_info.Value<string>("cmd"));
                input.source_path = camera_info.Value<string>("source_path");
                input.target_path = camera_info.Value<string>("target_path");
                input.compress_type = camera_info.Value<int>("compress_type");
                // For example, {"compress_type": 0} and a request without the key both end with
                // compress_type 2; any other value, negatives included, is kept.
                if(input.compress_type==0)
                {
                    
                    input.compress_type=2;
                    
                }
                // Null when the request has no password key.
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
