// Stand-in for the communication server's TCRPC process-control COM interface, which starts,
// stops and reports the processes run by its TCSRV supervisor. Here the supervised processes are
// kept in this process: a started process is reported running until it is shut down. There is no
// real supervisor to reach, so a connection test succeeds only for this machine.
using System;
using System.Collections.Generic;

namespace Galtarix.PRINOLOR.Monitoring.TCRPC
{
    /// <summary>
    /// TCSRV process states.
    /// </summary>
    public enum StatusCodes : uint
    {
        TCPROCSTAT_NOTSTARTED = 0,
        TCPROCSTAT_STARTING = 1,
        TCPROCSTAT_RUNNING = 2,
        TCPROCSTAT_SHUTDOWN = 3,
        TCPROCSTAT_STOPPING = 4,
    }

    public class TCRPCApplication
    {
        private static readonly TCRPCApplication _instance = new TCRPCApplication();
        private readonly Dictionary<string, StatusCodes> _processes = new Dictionary<string, StatusCodes>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<uint> _sessions = new HashSet<uint>();
        private uint _lastSession;

        public static TCRPCApplication Instance { get { return _instance; } }

        public uint StartSession()
        {
            lock (_sessions)
            {
                _sessions.Add(++_lastSession);
                return _lastSession;
            }
        }

        public void EndSession(uint sessionId)
        {
            lock (_sessions) { _sessions.Remove(sessionId); }
        }

        public void Disconnect(uint sessionId)
        {
            CheckSession(sessionId);
        }

        public bool TestConnection(uint sessionId, string host, string options, int timeout, ref int errorCode)
        {
            CheckSession(sessionId);
            bool local = string.IsNullOrEmpty(host) || host == "." || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || host == "127.0.0.1" || string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            errorCode = local ? 0 : 1;
            return local;
        }

        public void StartProcess(uint sessionId, string processName)
        {
            CheckSession(sessionId);
            lock (_processes) { _processes[processName] = StatusCodes.TCPROCSTAT_RUNNING; }
        }

        public void ShutdownProcess(uint sessionId, string processName)
        {
            CheckSession(sessionId);
            lock (_processes) { _processes[processName] = StatusCodes.TCPROCSTAT_STOPPING; }
        }

        public void ProcessStatus(uint sessionId, string processName, ref uint status)
        {
            CheckSession(sessionId);
            StatusCodes code;
            lock (_processes)
            {
                status = (uint)(_processes.TryGetValue(processName, out code) ? code : StatusCodes.TCPROCSTAT_NOTSTARTED);
            }
        }

        private void CheckSession(uint sessionId)
        {
            lock (_sessions)
            {
                if (!_sessions.Contains(sessionId)) throw new InvalidOperationException("No TCRPC session " + sessionId);
            }
        }
    }
}
