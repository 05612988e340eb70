using Newtonsoft.Json.Linq;

namespace Dorronix.Src.Dispatch
{
    internal class KLogDispatcher : IDispatcher
    {
        public KLogDispatcher()
        {

        }

        public bool SendNotify(int nTaskId, object objContent, string strInfo)
        {
            JObject json = JObject.FromObject(objContent);
            json.Add("task_id", nTaskId);
            json.Add("cmd", "notify");
            if (strInfo.Length > 0)
                json.Add("error", strInfo);

            string strContent = json.ToString();

            Log.KLog.WriteLog("SendNotify:");
            Log.KLog.WriteLog(strContent);
            return true;
        }

        public bool SendProgress(int nTaskId,object objContent, string strInfo)
        {
            return SendNotify(nTaskId, objContent, strInfo);
        }

        public bool SendResult(int nTaskId, object objContent, string strInfo)
        {
            return SendNotify(nTaskId, objContent, strInfo);
        }

        public bool SendExit(int nTaskId, string strInfo)
        {
            JObject json = new JObject();
            json.Add("task_id", nTaskId);
            json.Add("error", strInfo);
            json.Add("cmd", "exit");

            string strContent = json.ToString();

            Log.KLog.WriteLog("SendExit:");
            Log.KLog.WriteLog(strContent);

            return true;
        }
    }
}
