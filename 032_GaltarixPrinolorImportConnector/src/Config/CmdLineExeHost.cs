/*
 * Runs a command-line program described by an ICmdLineExe, which supplies the executable path,
 * arguments and whether elevation is needed. Three modes share the same setup: Execute hides the
 * window and returns captured output, ExecuteDesktop shows a window and can skip waiting, and
 * ExecuteWithAsyncOutput streams stdout lines through the StdOutputLineWritten event. Each mode
 * turns a non-zero exit code into an exception and closes the process handle in a finally block.
 * SetExe swaps the program so one host can run several in turn.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public delegate void StdOutputLineWrittenHandler(string stdOutputLine);
    public class CmdLineExeHost
    {
        private ICmdLineExe _cmdLineExe;

        public event StdOutputLineWrittenHandler StdOutputLineWritten;

        public CmdLineExeHost(ICmdLineExe cmdLineProgram)
        {
            _cmdLineExe = cmdLineProgram;
        }

        public void SetExe(ICmdLineExe cmdLineExe)
        {
            _cmdLineExe = cmdLineExe;
        }

        /// <summary>
        /// Blocks until the program exits; outputValue receives all of stdout. On a non-zero exit
        /// the exception text is stderr, or stdout when stderr is empty, followed by the code: exit
        /// 2 with stderr "bad" gives "bad\r\nErrorcode 2".
        /// </summary>
        public int Execute(out string outputValue)
        {
            int exitCode = 0;
            outputValue = String.Empty;

            ProcessStartInfo proStartInfo = new System.Diagnostics.ProcessStartInfo(_cmdLineExe.GetExecName());
            proStartInfo.Arguments = _cmdLineExe.GetArgs();

            // The runas verb is set only for programs that need elevation and only when the
            // current user is not already an administrator.
            if (_cmdLineExe.IsAdminRequired() && !IsCurrentUserAdmin())
                proStartInfo.Verb = "runas";

            proStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            proStartInfo.CreateNoWindow = true;
            proStartInfo.UseShellExecute = false;
            proStartInfo.RedirectStandardOutput = true; //Adding redirect to try and catch the output from the command line so that we can return a proper error message instead of Errorcode 1
            proStartInfo.RedirectStandardError = true;

            Process proc = null;
            string stdError = string.Empty;

            try
            {
                proc = System.Diagnostics.Process.Start(proStartInfo);
                // Stderr is read in the background while stdout is read to the end, so neither
                // buffer can block the other.
                var stdErrorTask = proc.StandardError.ReadToEndAsync();
                outputValue = proc.StandardOutput.ReadToEnd();

                // Waits for the background stderr read; by now stdout has reached the end of its
                // stream.
                stdError = stdErrorTask.Result;
                if (stdError.Length == 0)
                    stdError = outputValue;

                proc.WaitForExit();
                exitCode = proc.ExitCode;

            }
            catch (Exception ex)
            {
                // Only the message of a start or read failure is kept; the original exception is
                // not attached.
                throw new Exception(ex.Message);
            }
            finally
            {
                // If Process.Start threw, proc is still null; TryCloseProcess then catches and
                // logs that failure instead of throwing.
                TryCloseProcess(proc);
            }

            if (exitCode != 0)
            {
                throw new Exception(string.Format("{1}\r\nErrorcode {0}", exitCode, stdError));
            }

            return exitCode;
        }



        /// <summary>
        /// With doWait false the method returns right after start, and exitCode stays 0, so no
        /// exit-code check applies.
        /// </summary>
        public int ExecuteDesktop(out string outputValue, bool doWait)
        {
            int exitCode = 0;
            outputValue = String.Empty;

            ProcessStartInfo proStartInfo = new System.Diagnostics.ProcessStartInfo(_cmdLineExe.GetExecName());
            proStartInfo.Arguments = _cmdLineExe.GetArgs();

            if (_cmdLineExe.IsAdminRequired() && !IsCurrentUserAdmin())
                proStartInfo.Verb = "runas";

            proStartInfo.WindowStyle = ProcessWindowStyle.Normal;
            proStartInfo.CreateNoWindow = false;
            // A process verb such as runas is only honoured when the shell starts the process, so
            // shell execution is turned on just in that case.
            proStartInfo.UseShellExecute = proStartInfo.Verb == "runas";
            proStartInfo.RedirectStandardOutput = false;

            Process proc = null;
            try
            {
                proc = System.Diagnostics.Process.Start(proStartInfo);

                if (doWait)
                {
                    proc.WaitForExit();
                    exitCode = proc.ExitCode;
                }

            }
            catch (Exception ex)

            {
                throw new Exception(string.Format("Exception on {0} execution (arguments: {1})", _cmdLineExe.GetExecName(), _cmdLineExe.GetArgs()), ex);
            }
            finally
            {
                TryCloseProcess(proc);
            }

            if (exitCode != 0)
            {
                throw new Exception(string.Format("Errorcode {0} on {1} execution (arguments: {2})", exitCode, _cmdLineExe.GetExecName(), _cmdLineExe.GetArgs()));
            }

            return exitCode;
        }

        /// <summary>
        /// Run program and caputer stdout to StdOutputLineWritten event handling
        /// </summary>
        /// <returns></returns>
        public int ExecuteWithAsyncOutput()
        {
            int exitCode = 0;

            ProcessStartInfo proStartInfo = new System.Diagnostics.ProcessStartInfo(_cmdLineExe.GetExecName());
            proStartInfo.Arguments = _cmdLineExe.GetArgs();

            if (_cmdLineExe.IsAdminRequired() && !IsCurrentUserAdmin())
                proStartInfo.Verb = "runas";

            proStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            proStartInfo.CreateNoWindow = true;
            proStartInfo.UseShellExecute = false;
            proStartInfo.RedirectStandardOutput = true;

            Process proc = new Process();
            proc.StartInfo = proStartInfo;
            // Each stdout line arrives on a background thread through this handler while
            // WaitForExit blocks the calling thread; stderr is not redirected in this mode.
            proc.OutputDataReceived += new DataReceivedEventHandler(proc_OutputDataReceived);

            try
            {
                proc.Start();
                proc.BeginOutputReadLine();
                proc.WaitForExit();
                exitCode = proc.ExitCode;
            }
            catch (Exception ex)

            {
                throw new Exception(string.Format("Exception on {0} execution (arguments: {1})", _cmdLineExe.GetExecName(), _cmdLineExe.GetArgs()), ex);
            }
            finally
            {
                TryCloseProcess(proc);
            }

            if (exitCode != 0)
            {
                throw new Exception(string.Format("Errorcode {0} on {1} execution (arguments: {2})", exitCode, _cmdLineExe.GetExecName(), _cmdLineExe.GetArgs()));
            }

            return exitCode;
        }

        /// <summary>
        /// The end of the stream arrives as a call with null Data, which is forwarded as an empty
        /// string; other lines get a newline appended. Nothing is sent when no subscriber is
        /// attached.
        /// </summary>
        private void proc_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            
            if (StdOutputLineWritten != null)
            {
                string stdOutputLine = (e != null && e.Data != null ? e.Data + Environment.NewLine : string.Empty);
                StdOutputLineWritten(stdOutputLine);
            }
        }

        /// <summary>
        /// Any failure to read the identity counts as not administrator, which leads callers to
        /// request elevation.
        /// </summary>
        private bool IsCurrentUserAdmin()
        {
            try
            {
                return (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(
                    WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Failures are logged rather than thrown, so closing does not replace the exception or
        /// result of the run; returns whether the close succeeded.
        /// </summary>
        private bool TryCloseProcess(Process proc)
        {
            try
            {
                proc.Close();
                return true;
            }
            catch (Exception ex)
            {
                Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(this.GetType()).Error(
                    string.Format("Could not close process {0} (arguments: {1}): {2}", _cmdLineExe.GetExecName(), _cmdLineExe.GetArgs(), ex));
            }
            return false;
        }
    }
}
