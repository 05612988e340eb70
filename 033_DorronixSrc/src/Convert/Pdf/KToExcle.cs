using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;
using Dorronix.Src.Dispatch;
using DraneZo;
using Dorronix.Src.Log;
namespace Dorronix.Src.Convert.Pdf
{
    class KToExcle : KConvertWorkBase
    {
        public KToExcle(IDispatcher dispatcher) : base(dispatcher)
        {
        }

        /// <summary>
        /// Copies the chosen pages into a new PDF and saves it as Excel. The format is XLSX only
        /// for pdf_to_xlsx, and otherwise the default ExcelSaveOptions format is used.
        /// </summary>
        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KInput input = KInput.Parse(json);
            if(input == null)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();
            ExcelSaveOptions option = new ExcelSaveOptions();
            if(input.cmd == KCommandType.pdf_to_xlsx)
            {
                option.Format = ExcelSaveOptions.ExcelFormat.XLSX;
            }
            bool bHaveSuccess = false;
            // The password is applied to open the source.
            DraneZo.Document sourceDoc = new DraneZo.Document(input.source_path, input.password);

            DraneZo.Document newDoc = null;
            try
            {
            newDoc = new DraneZo.Document();

            for (int i = 0; i < input.pages.Count; i++)
            {
                try
                {
                    int nIndex = input.pages[i];
                    newDoc.Pages.Add(sourceDoc.Pages[nIndex]);
                    bHaveSuccess = true;
                }
                catch (System.Exception e)
                {
                    strError = e.Message;
                }
                UpdateProgress(((i + 1) * 90) / input.pages.Count);
                CheckAbort();
            }


            if (bHaveSuccess)
            {
                newDoc.Save(input.target_path,option);
            }
            UpdateProgress(100);
            }
            finally
            {
            // The documents are freed on every path, including an abort throw.
            if (newDoc != null)
            {
                newDoc.FreeMemory();
                newDoc.Dispose();
            }
            sourceDoc.FreeMemory();
            sourceDoc.Dispose();
            }
            return bHaveSuccess;
        }
    }
}
