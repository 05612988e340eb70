/*
 * Converts selected worksheets of a spreadsheet into one PDF. KToPdf copies the requested sheets
 * into a fresh workbook and saves it, while KToPdfProgress is called after each rendered page and
 * forwards a percentage to the dispatcher under the task id. A source that cannot be opened for
 * writing is read from a TEMP copy when one can be made.
 */
using System;
using Newtonsoft.Json.Linq;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Dorronix.Src.App;
using Dorronix.Src.Convert;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;
using Dorronix.Src.NetworkPool;

namespace Dorronix.Src.Convert.Excle
{
    class KToPdf : KConvertWorkBase
    {
        public KToPdf(IDispatcher dispatcher) : base(dispatcher)
        {
        }
        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            bool rtRet = true;
            
            KInput input = KInput.Parse(json);
            if (input == null)
            {
                strError = "param is incorrect.";
                return false;
            }
            UpdateProgress(0, "");
            CheckAbort();

            if (!KUtils.IsFileWritable(input.source_path))
            {
                // CopyToTempFolder returns an empty string on failure, and then the original path
                // is kept.
                string readOnlySourcePath = KUtils.CopyToTempFolder(input.source_path);
                if (readOnlySourcePath.Length != 0) input.source_path = readOnlySourcePath;
            }

            Workbook excelDocument = new Workbook(input.source_path);
            Workbook outputDocument = new Workbook();
            outputDocument.Copy(excelDocument);

            // Copy brings over the workbook as a whole; clearing its sheets leaves only the
            // requested ones, which are added below in request order.
            outputDocument.Worksheets.Clear();
            PdfSaveOptions pdfOptions = new PdfSaveOptions();
            pdfOptions.PageIndex = 0;
            pdfOptions.AllColumnsInOnePagePerSheet = true;   
            for (int  i = 0; i < input.pages.Count; i++)
            {
                int newIndex =  outputDocument.Worksheets.Add();
                // Page numbers are 1-based, so page 1 copies worksheet index 0.
                outputDocument.Worksheets[newIndex].Copy(excelDocument.Worksheets[input.pages[i]-1]);  
            }
        
            KToPdfProgress progress = new KToPdfProgress();
            progress.SetParmss(m_dispatcher, nTaskId);
            pdfOptions.PageSavingCallback = progress;
            outputDocument.Save(input.target_path, pdfOptions);
            return rtRet;
        }
    }

    class KToPdfProgress : Aspose.Cells.Rendering.IPageSavingCallback
    {
        protected int m_nPageCount = 0;
        protected int m_nTaskID = 0;
        protected IDispatcher m_dispatcher;

        public void SetParmss(IDispatcher dispatcher, int nTaskID)
        {            
            m_dispatcher = dispatcher;
            m_nTaskID = nTaskID;
        }     

        public void PageStartSaving(PageStartSavingArgs args)
        {

        }
        public void PageEndSaving(PageEndSavingArgs args)
        {
            KProgress progress = new KProgress();
            // Integer percent of pages done: page index 2 of 4 gives 2*100/4 = 50.
            progress.SetProgress(args.PageIndex *100/ args.PageCount);
            m_dispatcher.SendProgress(this.m_nTaskID, progress, "");
        }

    }
}
