/*
 * Acts as an update helper started with a fixed first token, a process id and one or more file
 * names. It waits for that process to end, then handles each name in turn. verypdf.rar is
 * extracted from the Update folder into VeryPdf with WinRAR. Any other name replaces the
 * same-named file beside the executable with its copy from Update. One message box reports success
 * or failure for the whole run.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace PDF_Update
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);           
            // At least three arguments are needed: the token, the process id and one file name;
            // with fewer, Main returns without any message.
            if (args.Length > 2)
            {
                if (args[0] != "Madoka")
                {
                    return;
                }
                else
                {
                    try
                    {
                        // A non-numeric id makes Convert.ToInt32 throw, and an id with no running
                        // process makes GetProcessById throw; both reach the failure message
                        // below.
                        Process process = Process.GetProcessById(Convert.ToInt32(args[1]));
                        // Polls every 300 ms, so files are replaced only after the waiting process
                        // has ended.
                        while (true)
                        {
                            if (process.HasExited)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(300);
                        }
                        // Index 2 through the last argument are file names, e.g. args
                        // {"Madoka","1234","a.dll"} moves Update\a.dll to a.dll in the startup
                        // folder.
                        for (int i = 2; i <= args.Length-1; i++)
                        {
                            // The comparison is lowercased, so VeryPDF.RAR also takes the
                            // extraction branch.
                            if (args[i].ToLower() == "verypdf.rar")
                            {
                                string unrarDestPath = Application.StartupPath + "\\VeryPdf";
                                string rarFilePath = Application.StartupPath + "\\Update\\" + args[i];
                                if (!File.Exists(unrarDestPath))
                                {
                                    DirectoryInfo unrarDestDir = new DirectoryInfo(unrarDestPath);
                                    unrarDestDir.Create();
                                    UnRAR(unrarDestPath, rarFilePath);
                                }
                                else
                                {
                                    UnRAR(unrarDestPath, rarFilePath);
                                }
                            }
                            else
                            {
                                // File.Move throws if the destination exists, so the old file is
                                // deleted first; Delete does not throw when the file is absent.
                                File.Delete(Application.StartupPath + "\\" + args[i]);
                                File.Move(Application.StartupPath + "\\Update\\" + args[i], Application.StartupPath + "\\" + args[i]);
                            }
                        }
                        MessageBox.Show("更新完毕,请重新运行程序", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    catch
                    {
                        // An exception stops the loop, so files handled earlier stay replaced
                        // while later ones are left untouched.
                        MessageBox.Show("发生错误,更新失败", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }

        }
        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="unrarDestPath">解压到哪里</param>
        /// <param name="rarFilePath">解压的哪个文件</param>
        private static void UnRAR(string unrarDestPath, string rarFilePath)
        {
            string filepath = unrarDestPath.Trim();
            // The trailing backslash marks the destination as a folder (doubled, so that it does
            // not escape the closing quote), and -o+ overwrites existing files.
            string arguments = string.Format("x -o+ \"{0}\" \"{1}\\\\\"", rarFilePath, filepath);
            using (System.Diagnostics.Process p = new System.Diagnostics.Process())
            {
                // If WinRAR.exe cannot be started, Start throws and Main shows the failure
                // message.
                p.StartInfo.FileName = "WinRAR.exe";
                p.StartInfo.Arguments = arguments;
                p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                p.Start();
                // Waiting keeps extraction finished before the next file and the success message;
                // WinRAR's exit code is not checked.
                p.WaitForExit();
                p.Close();
            }
        }
    }
}
