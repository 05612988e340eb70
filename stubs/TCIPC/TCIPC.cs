// Stand-in for the communication server's TCIPC COM interface, through which a process run by the
// TCSRV supervisor reports its status and information lines and learns that it must shut down.
// There is no supervisor here: the reported status and lines are kept in this object (and written
// to the console), and a shutdown is requested by setting Shutdown.
using System;
using System.Collections.Generic;

namespace TCIPC
{
    /// <summary>
    /// Named information lines shown by the supervisor.
    /// </summary>
    public class Information
    {
        private readonly Dictionary<string, string> _lines = new Dictionary<string, string>();

        public string this[string name, object reserved]
        {
            get { string v; return _lines.TryGetValue(name, out v) ? v : null; }
            set { _lines[name] = value; }
        }

        public IDictionary<string, string> Lines { get { return _lines; } }
    }

    public interface Status
    {
        string Channel { get; set; }
        string Description { get; set; }
        bool Active { get; set; }
        bool Shutdown { get; set; }
        Information Info { get; }
        void SetStatus(string state, int code, object reserved1, object reserved2);
    }

    public class StatusClass : Status
    {
        public string Channel { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public bool Shutdown { get; set; }
        public Information Info { get; } = new Information();
        public string State { get; private set; }
        public int Code { get; private set; }

        public void SetStatus(string state, int code, object reserved1, object reserved2)
        {
            State = state;
            Code = code;
            Console.WriteLine("TCIPC status [{0}] {1} ({2})", Channel, state, code);
        }
    }
}
