using System.Collections.Generic;
using PubMethod;

namespace PubOperate
{
    public partial class ToPpt
    {
        /// <summary>
        /// PDF 的指定页（从 1 开始）生成演示文稿 fileOutPath，每页一张幻灯片；进度从 progStart 写到 progEnd。
        /// </summary>
        private void pdfCpptPage(DraneZo.Document pdfFile, string taskType, string fileOutPath, List<int> pageArray, string iniPath, string tempFolder, int progStart, int progEnd)
        {
            DraneZo.Document pdfPages = new DraneZo.Document();
            foreach (int page in pageArray)
            {
                if (page >= 1 && page <= pdfFile.Pages.Count)
                {
                    pdfPages.Pages.Add(pdfFile.Pages[page]);
                }
            }
            iniHelp.Write(iniPath, "progress", "progress", ((progStart + progEnd) / 2).ToString());
            pdfPages.Save(fileOutPath, new DraneZo.PptxSaveOptions());
            pdfPages.FreeMemory();
            pdfPages.Dispose();
            iniHelp.Write(iniPath, "progress", "progress", progEnd.ToString());
        }
    }
}
