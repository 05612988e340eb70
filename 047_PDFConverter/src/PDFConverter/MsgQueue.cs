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

    /// <summary>First-in first-out queue shared between threads.</summary>
    public class MsgQueueBase<T> where T : class
    {
        protected readonly Queue<T> queue = new Queue<T>();

        public void Add(T msg)
        {
            lock (queue)
                queue.Enqueue(msg);
        }

        /// <summary>The oldest entry, taken off the queue; null when the queue is empty.</summary>
        public T Get()
        {
            lock (queue)
                return queue.Count > 0 ? queue.Dequeue() : null;
        }

        public int GetQueueCount()
        {
            lock (queue)
                return queue.Count;
        }
    }

    /// <summary>Requests, shared between the receiving and working threads.</summary>
    public class MsgManager : MsgQueueBase<MsgQueue>
    {
        public bool IsRowAvailable
        {
            get { return GetQueueCount() > 0; }
        }
    }

    /// <summary>Replies waiting to be sent to the main program.</summary>
    public class SendMsgManager : MsgQueueBase<string>
    {
        /// <summary>The oldest reply, left on the queue; null when the queue is empty.</summary>
        public string GetPeek()
        {
            lock (queue)
                return queue.Count > 0 ? queue.Peek() : null;
        }
    }
}
