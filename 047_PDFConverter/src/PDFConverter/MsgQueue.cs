using System.Collections.Generic;

namespace PdfConverter
{
    /// <summary>
    /// One request received from the main program: its type ("pdfto", "topdf", "operto", ...),
    /// index and size, the data (paths), and for conversions the page range, password and target.
    /// </summary>
    public class MsgQueue
    {
        public MsgQueue(string type, int index, int size, string data)
            : this(type, index, size, data, "", "", "")
        {
        }

        public MsgQueue(string type, int index, int size, string data, string pagerAnge, string passWord, string toFile)
        {
            Type = type;
            Index = index;
            Size = size;
            Data = data;
            PagerAnge = pagerAnge;
            PassWord = passWord;
            ToFile = toFile;
        }

        public string Type { get; private set; }
        public int Index { get; private set; }
        public int Size { get; private set; }
        public string Data { get; private set; }
        public string PagerAnge { get; private set; }
        public string PassWord { get; private set; }
        public string ToFile { get; private set; }
    }

    /// <summary>First-in first-out queue of requests, shared between the receiving and working threads.</summary>
    public class MsgManager
    {
        private readonly Queue<MsgQueue> queue = new Queue<MsgQueue>();

        public void Add(MsgQueue msg)
        {
            lock (queue)
                queue.Enqueue(msg);
        }

        /// <summary>The oldest request, taken off the queue; null when the queue is empty.</summary>
        public MsgQueue Get()
        {
            lock (queue)
                return queue.Count > 0 ? queue.Dequeue() : null;
        }

        public int GetQueueCount()
        {
            lock (queue)
                return queue.Count;
        }

        public bool IsRowAvailable
        {
            get { return GetQueueCount() > 0; }
        }
    }

    /// <summary>First-in first-out queue of replies waiting to be sent to the main program.</summary>
    public class SendMsgManager
    {
        private readonly Queue<string> queue = new Queue<string>();

        public void Add(string msg)
        {
            lock (queue)
                queue.Enqueue(msg);
        }

        /// <summary>The oldest reply, taken off the queue; null when the queue is empty.</summary>
        public string Get()
        {
            lock (queue)
                return queue.Count > 0 ? queue.Dequeue() : null;
        }

        /// <summary>The oldest reply, left on the queue; null when the queue is empty.</summary>
        public string GetPeek()
        {
            lock (queue)
                return queue.Count > 0 ? queue.Peek() : null;
        }

        public int GetQueueCount()
        {
            lock (queue)
                return queue.Count;
        }
    }
}
