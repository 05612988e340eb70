/*
 * Checks whether each PDF in a '|'-separated path list opens with the password at the same
 * position in a '|'-separated password list, and prints one '0' or '-1' per file, joined by '|',
 * to the console. A file counts as a success only when it opens and reports more than zero pages;
 * any exception while opening or reading it gives '-1'.
 */
using System;
using System.Collections.Generic;

using PubMethod;
using PubOperate;
using DraneZo;
using DraneZo.Text;


namespace PubOperate
{
    //校验加密文档是否解密
    public class CheckCipher
    {
        /// <summary>
        /// Becomes -1 only when the path and password counts differ, and then nothing is printed;
        /// the per-file results go to the console, not here.
        /// </summary>
        public int intResult = 0;       

        public CheckCipher(string filesPath, string filesPwd)
        {
            string[] filesArr = filesPath.Split('|');
            string[] filesPwdArr = filesPwd.Split('|');
            List<string> ret = new List<string>();

            //验证文档个数
            if (filesArr.Length == filesPwdArr.Length && filesArr.Length != 0)
            {
                for (int k = 0; k < filesArr.Length; k++)
                {
                    try
                    {
                        DraneZo.Document pdfFile = new DraneZo.Document(filesArr[k], filesPwdArr[k]);

                        //验证文档能打开不为0则解密成功
                        if (pdfFile.Pages.Count > 0)
                        {
                            // A file that opens but has zero pages is reported as "-1", so the output
                            // holds one entry per file.
                            ret.Add("0");
                        }
                        else
                        {
                            ret.Add("-1");
                        }
                        pdfFile.FreeMemory();
                        pdfFile.Dispose();

                    }
                    catch
                    {

                        ret.Add("-1");//解密失败或不能打开
                    }
                }
                Console.Write(string.Join("|", ret.ToArray()));
            }
            else
            {
                intResult = -1;
            }
        }
    }
}
