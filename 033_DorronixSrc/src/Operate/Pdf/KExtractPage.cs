/*
 * Copies the listed pages, in list order, from a PDF into a new document and saves it to
 * target_path. An empty list saves nothing and returns false. There is no per-page try, so a bad
 * page number ends the whole operation with an exception.
 */
using DraneZo;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Protocol.Operate;
using System;
using System.Linq;

namespace Dorronix.Src.Operate.Pdf
{
    //提取页
    class KExtractPage : KOperateWorkBase
    {
        public KExtractPage(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfExtractPageInput extrct_input = KPdfExtractPageInput.Parse(json);
            if (null == extrct_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool witch_action = false;
            Document doc = new Document(extrct_input.source_path, extrct_input.password);
            Document target_doc = new Document();
            for (int array_pos = 0; array_pos < extrct_input.pages.Count; ++array_pos)
            {
                // Page numbers are 1-based, matching doc.Pages indexing.
                int page = extrct_input.pages[array_pos];
                DraneZo.Page pageModel = doc.Pages[page];
                target_doc.Pages.Add(pageModel);
                witch_action = true;

                // The pages take progress up to 80, and the save then reports 100. For example, 2
                // of 4 pages gives 40.
                int progress = (int)((array_pos + 1) * 80.0f / extrct_input.pages.Count);
                UpdateProgress(progress);
                CheckAbort();
            }

            if (witch_action)
            {
                target_doc.Save(extrct_input.target_path);
                UpdateProgress(100);
            }

            return witch_action;
        }
    }
}
