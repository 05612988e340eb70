/*
 * Extracts the text of chosen PDF pages into one text file, writing each page's text in request
 * order, each followed by a line break.
 */
using System;
using Newtonsoft.Json.Linq;
using System.IO;
using DraneZo;
using DraneZo.Text;
using Dorronix.Src.Log;
using Dorronix.Src.Protocol.Convert;
using Dorronix.Src.NetworkPool;
using Dorronix.Src.Protocol;
using Dorronix.Src.Convert;

namespace Dorronix.Src.Convert.Pdf
{
    class KToTxt : KConvertWorkBase
    {
        public KToTxt(IDispatcher dispatcher) : base(dispatcher)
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
            for (int i = 0; i < input.pages.Count; ++i)
            {
                try
                {
                    int pageIndex = input.pages[i];
                    TextAbsorber abTextAbsorber = new TextAbsorber();
                    pdfDocument.Pages[pageIndex].Accept(abTextAbsorber);
                    string strPageText = abTextAbsorber.Text;
                    // The writer opens in append mode, so an existing target file is extended
                    // rather than replaced, and it is reopened for every page.
                    TextWriter tw = new StreamWriter(input.target_path, true);
                    tw.WriteLine(strPageText);
                    tw.Close();
                    // Any one page whose text was written makes the call succeed; failed pages
                    // only set strError.
                    bConvertRet = true;
                }
                catch (Exception e)
                {
                    strError = e.Message;
                }
                // Progress reaches 100 inside the loop: with 5 pages it sends 20, 40, 60, 80 and
                // 100.
                UpdateProgress((i + 1) * 100 / input.pages.Count,"");
                CheckAbort();
            }
            pdfDocument.FreeMemory();
            pdfDocument.Dispose();
            return bConvertRet;
        }
    }
}
