using System;
using System.Linq;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Dispatch;
using ZenbeMex;
using Dorronix.Src.Log;
using DraneZo;

namespace Dorronix.Src.Convert.Word
{
    class KToPdf : KConvertWorkBase
    {
        public KToPdf(IDispatcher dispatcher) : base(dispatcher)
        {
        }

        /// <summary>
        /// Word is first saved straight to target_path, that file is reopened as a PDF, and the
        /// chosen pages are copied into a new document that overwrites it.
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

            // A read-only source is converted from a temp copy. An empty copy path keeps the
            // original.
            if (!App.KUtils.IsFileWritable(input.source_path))
            {
                string source = App.KUtils.CopyToTempFolder(input.source_path);
                if (source.Length != 0)
                    input.source_path = source;
            }
            
            bool bHaveSuccess = false;
            ZenbeMex.Document doc = new ZenbeMex.Document(input.source_path);
            // Saving to target_path here relies on that path's extension to choose the PDF output
            // format.
            doc.Save(input.target_path);

            DraneZo.Document pdfDoc = new DraneZo.Document(input.target_path);
            DraneZo.Document newPdfDoc = new DraneZo.Document();

            for (int i = 0; i < input.pages.Count; i++)
            {
                try
                {
                    // The index is passed straight to Pages. DraneZo numbers pages from 1.
                    int nIndex = input.pages[i];
                    newPdfDoc.Pages.Add(pdfDoc.Pages[nIndex]);
                    bHaveSuccess = true;
                }
                catch (System.Exception e)
                {
                    // A bad page is skipped and only its message is kept. The task succeeds if at
                    // least one page copies.
                    strError = e.Message;
                }
                // Copying takes the progress up to 90, with the final 10 left for the save. For
                // example, page 2 of 4 reports 45.
                UpdateProgress(((i + 1) * 90) / input.pages.Count);
                CheckAbort();
            }

            if (bHaveSuccess)
            {
                newPdfDoc.Save(input.target_path);
            }
            UpdateProgress(100);
            return bHaveSuccess;
        }
    }
}
