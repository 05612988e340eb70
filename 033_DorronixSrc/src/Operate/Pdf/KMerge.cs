/*
 * Concatenates all pages of each listed PDF, file by file, into a new document and saves it to
 * target_path. Source files are opened without a password. The first file that fails to open or
 * copy stops the loop, records its message and returns false without saving. An empty file list
 * saves an empty document and returns true.
 */
using DraneZo;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Operate;
using System;
using System.Linq;

namespace Dorronix.Src.Operate.Pdf
{
    //合并
    class KMerge : KOperateWorkBase
    {
        public KMerge(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfMergeInput merge_input = KPdfMergeInput.Parse(json);
            if (null == merge_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            // Starts as true, so only a failed file turns it false.
            bool witch_action = true;
            Document target_doc = new Document();
            for (int x = 0; x < merge_input.files.Count; ++x)
            {
                KFilePointer file = merge_input.files[x];
                try
                {
                    Document doc = new Document(file.path);
                    int nPageCount = doc.Pages.Count;
                    for (int i = 0; i < nPageCount; i++)
                    {
                        int page = i + 1;
                        DraneZo.Page pageModel = doc.Pages[page];
                        target_doc.Pages.Add(pageModel);

                        // Progress combines the files already finished with the fraction done of
                        // the current file. Page 1 of 4 in the second of 2 files gives (0.25 + 1)
                        // * 80 / 2 = 50.
                        float filePageProgress = (float)page / (float)nPageCount; //本文件的第几页进度
                        int progress = (int)((filePageProgress + x) * 80.0f / merge_input.files.Count); //把每个文件的进度加在内
                        UpdateProgress(progress);
                        CheckAbort();
                    }
                }
                catch (System.Exception ex)
                {
                    strError = ex.Message;
                    witch_action = false;
                    break;
                }

                CheckAbort();
            }

            if(witch_action)
            {
                target_doc.Save(merge_input.target_path);
                UpdateProgress(100);
            }

            return witch_action;
        }
    }
}
