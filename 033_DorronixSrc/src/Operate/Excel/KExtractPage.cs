/*
 * Copies selected worksheets of a spreadsheet into a new Aspose.Cells workbook and saves it when
 * at least one sheet was copied. Sheet numbers are 1-based and are taken in the given order. Each
 * copy runs in its own try, so a bad number only records a message and the loop goes on. Progress
 * runs from 0 to 100, with an abort check after each sheet.
 */
using Aspose.Cells;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Protocol.Operate;
using System;

namespace Dorronix.Src.Operate.Excel
{
    class KExtractPage : KOperateWorkBase
    {
        public KExtractPage(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            // Becomes true on the first successful copy, and both the save and the return value
            // depend on it. A partly failed run therefore returns true, with strError holding the
            // last error.
            bool witch_action = false;
            KPdfExtractPageInput extrct_input = KPdfExtractPageInput.Parse(json);
            if (null == extrct_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            /* 进度推送 */
            UpdateProgress(0);
            CheckAbort();
            /* End */

            Workbook doc = new Workbook(extrct_input.source_path);
            Workbook target_doc = new Workbook();
            target_doc.Worksheets.Clear();//重新创建的文档有一个默认的工作表，需要清除掉

            for (int x = 0; x < extrct_input.pages.Count; ++x)
            {
                try
                {
                    // Page 3 maps to Worksheets[2]. A value of 0 or one past the sheet count
                    // throws into the catch below.
                    int page = extrct_input.pages[x] - 1;         //原始aspose cell Worksheets下标从0开始 
                    Worksheet srcSheet = doc.Worksheets[page];    //创建的文档添加的下标是0 -1始终增加  
                    // Each new sheet is inserted after the sheets already in the target,
                    // so a failed earlier sheet does not shift the index.
                    int idx = target_doc.Worksheets.Count;
                    target_doc.Worksheets.Insert(idx, srcSheet.Type);
                    target_doc.Worksheets[idx].Copy(srcSheet);
                    target_doc.Worksheets[idx].Name = srcSheet.Name;
                    witch_action = true;
                }
                catch (Exception ex)
                {
                    strError = ex.Message;
                }
                
                // The second of 4 pages reports (2 * 100) / 4 = 50.
                int progress = (x + 1) * 100 / extrct_input.pages.Count;
                UpdateProgress(progress);
                CheckAbort();
            }

            if(witch_action)
            {
                target_doc.Save(extrct_input.target_path);
                /* 进度推送 */
                UpdateProgress(100);
                /* End */
            }

            return witch_action;
        }
    }
}
