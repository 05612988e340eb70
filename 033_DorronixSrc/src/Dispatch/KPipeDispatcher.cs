using System.Runtime.InteropServices;
using System.Text;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dorronix.Src.Dispatch
{
    /// <summary>
    /// Client side of the host pipe: every message is a JSON object stamped with core_id and
    /// task_id and sent through kpipe.dll, and the reply comes back as a UTF-8 string.
    /// </summary>
    internal class KPipeDispatcher : IDispatcher
    {
        [DllImport("kpipe.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int CltConnectServer(StringBuilder strName);

        [DllImport("kpipe.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void CltDisConnect(int nClientID);

        [DllImport("kpipe.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CltComunicate(int nClientID, StringBuilder strName);

        protected int m_nCoreId = 0;
        protected int m_nClientId = 0;

        public KPipeDispatcher()
        {
        }

        /// <summary>
        /// A client id of 0 means the connect failed, and that is the only failure signal here.
        /// </summary>
        public bool Initialize(string strServerName)
        {
            StringBuilder strServerNameBuilder = new StringBuilder(strServerName);
            m_nClientId = CltConnectServer(strServerNameBuilder);
            Log.KLog.WriteLog("CltConnectServer return:" + m_nClientId);
            return m_nClientId != 0;
        }

        public bool Uninitialize()
        {
            CltDisConnect(m_nClientId);
            m_nClientId = 0;

            return true;
        }

        /// <summary>
        /// Sends a command and returns the host's raw reply string without parsing it.
        /// </summary>
        public string Request(int nTaskId, string strCmd)
        {
            JObject jsonObject = new JObject();
            jsonObject.Add("core_id", m_nCoreId);
            jsonObject.Add("task_id", nTaskId);
            jsonObject.Add("cmd", strCmd);

            string strRawParam = jsonObject.ToString();
            return Post(strRawParam);
        }

        /// <summary>
        /// Returns true only when the host replies with result 1. An empty reply or any other
        /// result counts as false, and callers read false as a request to cancel.
        /// </summary>
        public bool SendNotify(int nTaskId, object objContent, string strInfo)
        {
            bool result = false;
            JObject jobj = JObject.FromObject(objContent);
            jobj.Add("cmd", "notify");
            jobj.Add("task_id", nTaskId);
            jobj.Add("core_id", m_nCoreId);
            // The error key is added only for a non-empty message, so a successful notify carries
            // no error field.
            if (strInfo.Length > 0)
                jobj.Add("error", strInfo);

            string strRawParam = jobj.ToString();
            string strRawResult = Post(strRawParam);
            if (strRawResult.Length > 0)
            {
                // A reply that is not valid JSON throws from here and is not caught in this
                // method.
                JObject oResult = JObject.Parse(strRawResult);
                int nResultNotify = oResult.Value<int>("result");
                string strError = oResult.Value<string>("info");
                if (nResultNotify == 1)
                {
                    result = true;
                }
                else
                {
                    Log.KLog.WriteLog("SendNotify fail, info:" + strError);
                }
            }
            return result;
        }

        public bool SendProgress(int nTaskId,object objContent, string strInfo)
        {
            return SendNotify(nTaskId, objContent, strInfo);
        }

        public bool SendResult(int nTaskId, object objContent, string strInfo)
        {
            return SendNotify(nTaskId, objContent, strInfo);
        }

        /// <summary>
        /// Unlike notify, exit always carries an error key, even when it is empty.
        /// </summary>
        public bool SendExit(int nTaskId, string strInfo)
        {
            bool result = false;
            JObject jobj = new JObject();
            jobj.Add("cmd", "exit");
            jobj.Add("task_id", nTaskId);
            jobj.Add("error", strInfo);
            jobj.Add("core_id", m_nCoreId);

            string strRawParam = jobj.ToString();
            string strRawResult = Post(strRawParam);
            if (strRawResult.Length > 0)
            {
                JObject oResult = JObject.Parse(strRawResult);
                int nResultNotify = oResult.Value<int>("result");
                string strError = oResult.Value<string>("info");
                if (nResultNotify == 1)
                {
                    result = true;
                }
                else
                {
                    Log.KLog.WriteLog("SendNotify fail, info:" + strError);
                }
            }
            return result;
        }

        /// <summary>
        /// The native call returns a pointer to a NUL-terminated byte string. The bytes are counted
        /// up to the terminator and decoded as UTF-8.
        /// </summary>
        protected string Post(string strRawParam)
        {
            StringBuilder builder = new StringBuilder(strRawParam);
            bool bP = true;
            // Messages containing get_task are polled often, so they are left out of the log.
            if (strRawParam.IndexOf("get_task") != -1)
                bP = false;
            if(bP)
                Log.KLog.WriteLog("send json:" + strRawParam);
            IntPtr pstr = CltComunicate(m_nClientId, builder);
            String strResult = "";

            // The scan stops at the first zero byte. With a null pointer the first read would
            // fault.
            int len = 0;
            while (Marshal.ReadByte(pstr, len) != 0) len++;
            byte[] buffer = new byte[len];
            Marshal.Copy(pstr, buffer, 0, buffer.Length);
            strResult = Encoding.UTF8.GetString(buffer);
            if (bP)
                Log.KLog.WriteLog("receive json:" + strResult);
            return strResult;
        }

        public void SetCoreID(int nCoreID)
        {
            m_nCoreId = nCoreID;
        }
    }
}
