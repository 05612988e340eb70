using DraneZo;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using Dorronix.Src.Protocol.Operate;
using System;
using System.Linq;

namespace Dorronix.Src.Operate.Pdf
{
    //删除页
    class KDeletePage : KOperateWorkBase
    {
        public KDeletePage(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfDeletePageInput delete_page_input = KPdfDeletePageInput.Parse(json);
            if (null == delete_page_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool witch_action = false;
            // Pages are deleted from the highest number down, so each deletion leaves the lower
            // page numbers still valid. For example, [2,5] is processed as 5, then 2.
            delete_page_input.pages.Sort();
            delete_page_input.pages.Reverse();
            using (Document doc = new Document(delete_page_input.source_path, delete_page_input.password))
            {
                for (int array_pos = 0; array_pos < delete_page_input.pages.Count; ++array_pos)
                {
                    int page = delete_page_input.pages[array_pos];
                    doc.Pages.Delete(page);
                    witch_action = true;

                    // Deletion covers 0 to 80 percent of progress, and saving jumps to 100. For
                    // example, with 4 pages, the second deletion reports 40.
                    int progress = (int)((array_pos + 1) * 80.0f / delete_page_input.pages.Count);
                    UpdateProgress(progress);
                    CheckAbort();
                }

                // An empty page list saves nothing and returns false.
                if (witch_action)
                {
                    doc.Save(delete_page_input.target_path);
                    UpdateProgress(100);
                }
            }

            return witch_action;
        }
    }
}
