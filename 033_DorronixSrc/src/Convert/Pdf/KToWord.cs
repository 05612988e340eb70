/*
 * Converts chosen PDF pages to a Word file one page at a time. Each page is put alone in a scratch
 * PDF document, saved into memory in Word format, loaded as a ZenbeMex document and appended to
 * the result. The result is saved once at the end if any page worked.
 */
using System;
using Newtonsoft.Json.Linq;
using System.IO;
using DraneZo;
using Dorronix.Src.Log;
using Dorronix.Src.NetworkPool;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;
using ZenbeMex;
using Dorronix.Src.Convert;

namespace Dorronix.Src.Convert.Pdf
{
    class KToWord : KConvertWorkBase
    {
        public KToWord(IDispatcher dispatcher) : base(dispatcher)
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
            // Textbox recognition mode is set; the Doc format is used unless the command is
            // pdf_to_docx, and the final save format follows the same choice.
            DocSaveOptions saveOptions = new DocSaveOptions();
            saveOptions.Format = DocSaveOptions.DocFormat.Doc;
            saveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
            ZenbeMex.SaveFormat wordSaveFormat = ZenbeMex.SaveFormat.Doc;
            if (input.cmd == KCommandType.pdf_to_docx)
            {
                saveOptions.Format = DocSaveOptions.DocFormat.DocX;
                wordSaveFormat = ZenbeMex.SaveFormat.Docx;
            }            
            DraneZo.Document pdfDocument = new DraneZo.Document(input.source_path, input.password);
            DraneZo.Document tmpPdfDocument = new DraneZo.Document();
            ZenbeMex.Document wordDocument = new ZenbeMex.Document();
            // Removing the new document's child nodes leaves it empty, so the output holds only
            // the appended pages.
            foreach (ZenbeMex.Node node in wordDocument.GetChildNodes(ZenbeMex.NodeType.Any, false))
            {
                node.Remove();
            }

            try
            {
            for (int i = 0; i < input.pages.Count; ++i)
            {
                try
                {
                    // Clearing the scratch document first keeps exactly one page in it for each
                    // conversion.
                    tmpPdfDocument.Pages.Delete();
                    DraneZo.Page pdfPage = pdfDocument.Pages[input.pages[i]];
                    tmpPdfDocument.Pages.Add(pdfPage);
                    MemoryStream ms = new MemoryStream();
                    tmpPdfDocument.Save(ms, saveOptions);
                    tmpPdfDocument.FreeMemory();
                    ZenbeMex.Document tmpWordDocument = new ZenbeMex.Document(ms);
                    // KeepSourceFormatting keeps each page's formatting from the intermediate
                    // document rather than taking the result's styles.
                    wordDocument.AppendDocument(tmpWordDocument, ImportFormatMode.KeepSourceFormatting);
                    
                    ms.Close();
                    ms.Dispose();
                    pdfPage.FreeMemory();
                    bConvertRet = true;
                }
                catch (Exception e)
                {
                    strError = e.Message;
                }
                // Progress goes up to 90 while pages convert, e.g. 30, 60 and 90 for three pages;
                // 100 follows the save.
                UpdateProgress((i+1) * 90 / input.pages.Count, "");
                CheckAbort();                
            }
            // Nothing is saved when every page failed, and the last error stays in strError.
            if (bConvertRet)
            {
                wordDocument.Save(input.target_path, wordSaveFormat);
            }
            UpdateProgress(100, "");
            }
            finally
            {
                pdfDocument.FreeMemory();
                pdfDocument.Dispose();
                tmpPdfDocument.FreeMemory();
                tmpPdfDocument.Dispose();
            }
            return bConvertRet;
        }
    }
}
