/*
 * Saves each listed page of a PDF as its own one-page file, page{n}.pdf, in target_dir. Each page
 * is handled in its own try, so a failure keeps its message in strError and the loop continues.
 * The result is true when any page was written. Progress runs up to 100 across the pages, with an
 * abort check after each.
 */
using DraneZo;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Protocol.Operate;
using System;
using System.IO;
using System.Linq;

namespace Dorronix.Src.Operate.Pdf
{
    //提取单页
    class KSplit : KOperateWorkBase
    {
        public KSplit(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfSplitInput split_input = KPdfSplitInput.Parse(json);
            if (null == split_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool witch_action = false;
            // The source is opened outside the loop's try, so a wrong password or missing file
            // throws to the caller.
            Document doc = new Document(split_input.source_path, split_input.password);
            for (int array_pos = 0; array_pos < split_input.pages.Count; ++array_pos)
            {
                int page = split_input.pages[array_pos];
                try
                {
                    // A page number listed twice writes the same file twice, and the later copy
                    // overwrites the first.
                    string fileName = String.Format("page{0:G}.pdf", page);
                    string strUploadPath = Path.Combine(split_input.target_dir, fileName);

                    DraneZo.Page pageModel = doc.Pages[page];
                    Document tmpDoc = new Document();
                    tmpDoc.Pages.Add(pageModel);
                    tmpDoc.Save(strUploadPath);

                    witch_action = true;
                }
                catch (System.Exception ex)
                {
                    strError = ex.Message;
                }

                // The third of 4 pages reports 75.
                int progress = (int)((array_pos + 1) * 100.0f / split_input.pages.Count);
                UpdateProgress(progress);
                CheckAbort();
            }

            return witch_action;
        }
    }
}
