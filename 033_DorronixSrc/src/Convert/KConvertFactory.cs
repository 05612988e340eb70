using System;
using Dorronix.Src.Protocol;

namespace Dorronix.Src.Convert
{
    /// <summary>
    /// Maps a command to its converter. Formats that share an engine also share a class, and the
    /// class reads input.cmd where the exact format matters.
    /// </summary>
    class KConvertFactory
    {
        public static IConvertWork Create(IDispatcher dispatcher, KCommandType cmd)
        {
            IConvertWork work = null;

            switch (cmd)
            {
                case KCommandType.pdf_to_doc:
                case KCommandType.pdf_to_docx:
                    work = new Pdf.KToWord(dispatcher);
                    break;
                case KCommandType.pdf_to_pptx:
                    work = new Pdf.KToPPT(dispatcher);
                    break;
                case KCommandType.pdf_to_xls:
                case KCommandType.pdf_to_xlsx:
                    work = new Pdf.KToExcle(dispatcher);
                    break;
                case KCommandType.pdf_to_jpg:
                case KCommandType.pdf_to_png:
                case KCommandType.pdf_to_bmp:
                case KCommandType.pdf_to_tif:
                case KCommandType.pdf_to_gif:
                    work = new Pdf.KToImage(dispatcher);
                    break;
                case KCommandType.pdf_to_txt:
                    work = new Pdf.KToTxt(dispatcher);
                    break;
                case KCommandType.doc_to_pdf:
                case KCommandType.docx_to_pdf:
                    work = new Word.KToPdf(dispatcher);
                    break;
                case KCommandType.jpg_to_pdf:
                case KCommandType.png_to_pdf:
                case KCommandType.bmp_to_pdf:
                    work = new Image.KToPdf(dispatcher);
                    break;
                case KCommandType.xls_to_pdf:
                case KCommandType.xlsx_to_pdf:
                    work = new Excle.KToPdf(dispatcher);
                    break;
                case KCommandType.ppt_to_pdf:
                case KCommandType.pptx_to_pdf:
                    work = new PPT.KToPdf(dispatcher);
                    break;
                case KCommandType.txt_to_pdf:
                    work = new Txt.KToPdf(dispatcher);
                    break;
                default:
                    // Any command not listed gets the worker that reports "no impliment.".
                    work = new NotImpl.KNotImpl(dispatcher);
                    break;
            }

            return work;
        }
    }
}
