/*
 * Builds a new Word document from selected pages of a source document and saves it in Doc or Docx
 * format. Pages are split out one by one and appended in request order, with progress sent after
 * each. The file is written only if at least one page was appended.
 */
using ZenbeMex;
using ZenbeMex.Saving;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.ConstrainedExecution;

namespace Dorronix.Src.Operate.Word
{
    class KExtractPage : Src.Operate.KOperateWorkBase
    {
        public KExtractPage(IDispatcher dispatcher) : base(dispatcher)
        {

        }

        override protected bool ProcessImpl(int nTaskId, Newtonsoft.Json.Linq.JObject json, out string strError)
        {
            strError = "";
            bool bRet = false;
            // Word requests use the PDF page-extraction request format, with pages listed by
            // number.
            Protocol.Operate.KPdfExtractPageInput input = Protocol.Operate.KPdfExtractPageInput.Parse(json);
            if (input == null)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            Document doc = new Document(input.source_path);
            DocumentPageSplitter doc_splitter = new DocumentPageSplitter(doc);

            Document new_doc = new Document();
            //Remove all nodes from the empty document.
            foreach (Node node in new_doc.GetChildNodes(NodeType.Any, false))
            {
                node.Remove();
            }

            // An empty pages list skips this loop, so the task fails with an empty error message.
            for (int i=0;i< input.pages.Count; i++)
            {
                try
                {
                    Document page_doc = doc_splitter.GetDocumentOfPage(input.pages[i]);
                    new_doc.AppendDocument(page_doc, ImportFormatMode.KeepSourceFormatting);

                    bRet = true;
                }
                catch (Exception ex)
                {
                    // A failing page is skipped; its message is kept and returned even if other
                    // pages succeed.
                    strError = ex.Message;
                }

                // With 4 pages, progress goes 25, 50, 75, 100; an abort seen here throws before
                // anything is saved.
                UpdateProgress((i+1) * 100/ input.pages.Count);
                CheckAbort();
            }

            if (bRet)
            {
                SaveFormat format = SaveFormat.Doc;
                // Only a .docx extension, in any letter case, gives Docx; every other extension
                // saves in Doc format.
                string extname = Path.GetExtension(input.target_path).ToLower();
                if(extname==".docx")
                {
                    format = SaveFormat.Docx;
                }
                new_doc.Save(input.target_path, format);

                UpdateProgress(100);
            }

            return bRet;
        }
    }
}
