/*
 * Logs each command-line argument, runs KApp with them, logs a stop marker, and returns KApp's
 * result code as the exit code.
 */
using System;

namespace previewhelper
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            foreach (string arg in args)
            {
                Dorronix.Src.Log.KLog.WriteLog($"args:{arg}");
            }


            // Create and execute application
            KApp app = new KApp();
            int result = app.Run(args);

            Dorronix.Src.Log.KLog.WriteLog($"_______  application stoped  _______");
            return result;
        }
    }
}
