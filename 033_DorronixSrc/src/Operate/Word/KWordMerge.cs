using ZenbeMex;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Protocol.Operate;
using System;
using System.IO;

namespace Dorronix.Src.Operate.Word
{
    /// <summary>
    /// Appends every listed document, in order and keeping its own formatting, to one new
    /// document. The first file that fails stops the merge and nothing is saved.
    /// </summary>
    class KWordMerge : KOperateWorkBase
    {
        public KWordMerge(IDispatcher dispatcher) : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfMergeInput input = KPdfMergeInput.Parse(json);
            if (input == null)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool bRet = true;
            Document new_doc = new Document();
            // A new Document holds a default blank section; it is removed so the files append
            // to an empty document.
            foreach (Node node in new_doc.GetChildNodes(NodeType.Any, false))
            {
                node.Remove();
            }

            for (int i = 0; i < input.files.Count; i++)
            {
                try
                {
                    new_doc.AppendDocument(new Document(input.files[i].path), ImportFormatMode.KeepSourceFormatting);
                }
                catch (Exception ex)
                {
                    strError = ex.Message;
                    bRet = false;
                    break;
                }

                UpdateProgress((i + 1) * 80 / input.files.Count);
                CheckAbort();
            }

            if (bRet)
            {
                SaveFormat format = Path.GetExtension(input.target_path).ToLower() == ".docx" ? SaveFormat.Docx : SaveFormat.Doc;
                new_doc.Save(input.target_path, format);
                UpdateProgress(100);
            }

            return bRet;
        }
    }
}
