/*
 * Maps a command code to a new worker object that performs one document operation on PDF,
 * PowerPoint, Word or Excel files. Each call builds a fresh worker bound to the given dispatcher,
 * so no worker state carries over between tasks. The request JSON reaches that worker afterwards,
 * through its Process method.
 */
using Dorronix.Src.Operate.Excel;
using Dorronix.Src.Operate.Pdf;
using Dorronix.Src.Operate.PPT;
using Dorronix.Src.Operate.Word;
using Dorronix.Src.Protocol;

namespace Dorronix.Src.Operate
{
    class KOperateFactory
    {
        //创建
        public static IOperateWork Create(IDispatcher dispatcher, KCommandType cmd)
        {
            // The operate entry point calls this once per task and hands the request JSON to the
            // returned worker; work stays null for any command without a case, such as none.
            IOperateWork work = null;
            switch (cmd)
            {
                //pdf文档
                case KCommandType.pdf_pickup_pages:
                    // The four namespaces imported above each supply a class named KExtractPage,
                    // so each of those cases names its class in full to avoid an ambiguous
                    // reference.
                    work = new Src.Operate.Pdf.KExtractPage(dispatcher);
                    break;

                case KCommandType.pdf_delete_pages:
                    work = new KDeletePage(dispatcher);
                    break;

                case KCommandType.pdf_encrypt:
                    work = new KEncrypt(dispatcher); 
                    break;

                case KCommandType.pdf_decrypt:
                    work = new KDecrypt(dispatcher);
                    break;

                case KCommandType.pdf_add_watermark:
                // The preview command and the real watermark command share one worker type.
                case KCommandType.pdf_watermark_preview:
                    work = new KAddWaterMark(dispatcher);
                    break;

                case KCommandType.pdf_merge:
                    work = new KMerge(dispatcher);
                    break;

                case KCommandType.pdf_split:
                    work = new KSplit(dispatcher);
                    break;

                case KCommandType.pdf_extract_images:
                    work = new KExtractImage(dispatcher);
                    break;

                case KCommandType.pdf_compress:
                    work = new KCompress(dispatcher);
                    break;

                //ppt文档
                case KCommandType.ppt_extract_pages:
                    work = new Src.Operate.PPT.KExtractPage(dispatcher);
                    break;

                case KCommandType.ppt_merge:
                    work = new KPptMerge(dispatcher);
                    break;

                case KCommandType.word_extract_pages:
                    work = new Src.Operate.Word.KExtractPage(dispatcher);
                    break;

                case KCommandType.word_merge:
                    work = new KWordMerge(dispatcher);
                    break;

                case KCommandType.excel_extract_pages:
                    work = new Src.Operate.Excel.KExtractPage(dispatcher);
                    break;
            }

            return work;
        }
    }
}
