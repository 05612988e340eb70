/*
 * Converts chosen PDF pages to a PowerPoint file: the pages are copied into an empty PDF document,
 * which is saved as PPTX once at least one page was copied. Both documents are freed in finally.
 */
using System;
using Newtonsoft.Json.Linq;
using DraneZo;
using Dorronix.Src.Log;
using Dorronix.Src.NetworkPool;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;

namespace Dorronix.Src.Convert.Pdf
{
    class KToPPT : KConvertWorkBase
    {
        public KToPPT(IDispatcher dispatcher) : base(dispatcher)
        {
        }
        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KInput input = KInput.Parse(json);
            if (input == null)
            {
                strError = "param is incorrect.";
                return false;
            }
            UpdateProgress(0, "");
            CheckAbort();
            bool bConvertRet = false;
            Document pdfDocument = new Document(input.source_path, input.password);
            Document tmpDocument = new Document();
            try
            {
            for (int i = 0; i < input.pages.Count; ++i)
            {
                try
                {
                    int pageIndex = input.pages[i];
                    // Page numbers index the source's page collection directly; a page that fails
                    // only sets strError, and the loop moves on.
                    tmpDocument.Pages.Add(pdfDocument.Pages[pageIndex]);
                    bConvertRet = true;
                }
                catch (Exception e)
                {
                    strError = e.Message;
                }
                // Copying reports up to 90, e.g. 45 and 90 for two pages; 100 follows the save.
                UpdateProgress((i + 1) * 90 / input.pages.Count,"");
                CheckAbort();
            }
            // No file is written when every page failed; the call then returns false with the last
            // error.
            if (bConvertRet)
            {
                tmpDocument.Save(input.target_path,new  PptxSaveOptions());
            }
            UpdateProgress(100, "");
            }
            finally
            {
                tmpDocument.FreeMemory();
                tmpDocument.Dispose();
                pdfDocument.FreeMemory();
                pdfDocument.Dispose();
            }
            return bConvertRet;
        }
    }
}
