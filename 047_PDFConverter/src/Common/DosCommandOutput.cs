/*
 * Runs a command line through cmd.exe with /C, waits for it to exit up to a time limit, and
 * returns everything it wrote to standard output as one string. If the command is null or empty,
 * or starting the process throws, the result is an empty string.
 */
using System.Diagnostics;

namespace Common
{
    internal class DosCommandOutput
    {
        /// <summary>
        /// Uses a wait of 60000 ms, which is one minute.
        /// </summary>
        public static string Execute(string dosCommand)
        {
            return Execute(dosCommand, 60000);
        }
        public static string Execute(string dosCommand, int milliseconds)
        {
            string output = ""; //输出字符串
            // A null or empty command skips process creation entirely and returns the empty
            // output.
            if (dosCommand != null && dosCommand != "")
            {
                Process process = new Process();//创建进程对象    
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = "cmd.exe";//设定需要执行的命令
                startInfo.Arguments = "/C " + dosCommand;//设定参数，其中的“/C”表示执行完命令后马上退出
                startInfo.UseShellExecute = false;//不使用系统外壳程序启动
                startInfo.RedirectStandardInput = false;//不重定向输入
                startInfo.RedirectStandardOutput = true; //重定向输出
                startInfo.CreateNoWindow = true;//不创建窗口
                process.StartInfo = startInfo;
                try
                {
                    if (process.Start())//开始进程
                    {
                        // Reading starts before the wait so that a child filling its output pipe
                        // is not blocked while this thread waits on it.
                        var outputTask = process.StandardOutput.ReadToEndAsync();//在等待前开始读取进程的输出
                        // Zero means wait with no limit. Any other value bounds only the wait for
                        // exit; the Result below still blocks until the output stream ends.
                        if (milliseconds == 0)
                            process.WaitForExit();//这里无限等待进程结束
                        else
                            process.WaitForExit(milliseconds); //等待进程结束，等待时间为指定的毫秒
                        output = outputTask.Result;//读取进程的输出
                    }
                }
                catch
                {
                }
                finally
                {
                    if (process != null)
                        process.Close();
                }
            }
            return output;
        }
    }
}
