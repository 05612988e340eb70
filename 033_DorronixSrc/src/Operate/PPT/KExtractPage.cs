using Aspose.Slides;
using Aspose.Slides.Export;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Protocol.Operate;
using System;
using System.IO;

namespace Dorronix.Src.Operate.PPT
{
    /// <summary>
    /// Copies the listed slides (numbered from 1) into a new presentation in list order. A failing
    /// slide is skipped; the file is saved when at least one slide was copied.
    /// </summary>
    class KExtractPage : KOperateWorkBase
    {
        public KExtractPage(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            bool witch_action = false;
            KPdfExtractPageInput input = KPdfExtractPageInput.Parse(json);
            if (null == input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            Presentation doc = new Presentation(input.source_path);
            Presentation target_doc = new Presentation();
            // A new presentation has one empty slide, which is removed first.
            while (target_doc.Slides.Count > 0)
                target_doc.Slides.RemoveAt(0);

            for (int x = 0; x < input.pages.Count; ++x)
            {
                try
                {
                    target_doc.Slides.AddClone(doc.Slides[input.pages[x] - 1]);
                    witch_action = true;
                }
                catch (Exception ex)
                {
                    strError = ex.Message;
                }

                UpdateProgress((x + 1) * 100 / input.pages.Count);
                CheckAbort();
            }

            if (witch_action)
            {
                target_doc.Save(input.target_path, KPptMerge.FormatOf(input.target_path));
                UpdateProgress(100);
            }

            return witch_action;
        }
    }

    /// <summary>
    /// Appends the slides of every listed presentation, in order, to one new presentation. The
    /// first file that fails stops the merge and nothing is saved.
    /// </summary>
    class KPptMerge : KOperateWorkBase
    {
        public KPptMerge(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        /// <summary>
        /// Only a .ppt extension gives the old binary format; every other one gives Pptx.
        /// </summary>
        public static SaveFormat FormatOf(string path)
        {
            return Path.GetExtension(path).ToLower() == ".ppt" ? SaveFormat.Ppt : SaveFormat.Pptx;
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfMergeInput input = KPdfMergeInput.Parse(json);
            if (null == input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool witch_action = true;
            Presentation target_doc = new Presentation();
            while (target_doc.Slides.Count > 0)
                target_doc.Slides.RemoveAt(0);

            for (int x = 0; x < input.files.Count; ++x)
            {
                try
                {
                    Presentation doc = new Presentation(input.files[x].path);
                    for (int i = 0; i < doc.Slides.Count; i++)
                        target_doc.Slides.AddClone(doc.Slides[i]);
                }
                catch (Exception ex)
                {
                    strError = ex.Message;
                    witch_action = false;
                    break;
                }

                UpdateProgress((x + 1) * 80 / input.files.Count);
                CheckAbort();
            }

            if (witch_action)
            {
                target_doc.Save(input.target_path, FormatOf(input.target_path));
                UpdateProgress(100);
            }

            return witch_action;
        }
    }
}
