using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    /// <summary>
    /// Snapshot of a Message's identity and fields. Fields is copied entry by entry, so later
    /// changes to either dictionary do not affect the other.
    /// </summary>
    public class ReadonlyMessage
    {
        public object DestConfig { get; set; }
        public IDictionary<string, string> Fields = new Dictionary<string, string>();
        public string QueueName;
        public string MessageId;
        public string MessageFileName;
        public int QueueId;

        public ReadonlyMessage()
        {
        }

        /// <summary>
        /// DestConfig is not copied and stays null unless set separately.
        /// </summary>
        public ReadonlyMessage(Message msg) 
        {
            QueueName = msg.QueueName;
            MessageId = msg.MessageId;
            MessageFileName = msg.MessageFileName;
            QueueId = msg.QueueId;
            foreach (KeyValuePair<string, string> kvp in msg.Fields)
            {
                Fields.Add(kvp.Key, kvp.Value);
            }
        }
    }
}
