/*
 * ThreadData is nested in the PDFConverter form and bundles what a conversion thread needs: the
 * input and output paths, the list view item whose icon changes, and the form itself. The
 * one-argument constructor sets only the form, leaving the paths and item null.
 */
using System.Windows.Forms;
using System.Management;

using Common;

using ZenbeMex;
using Aspose.Cells;
using Aspose.Slides;
using DraneZo;

namespace PDFConverter
{
    public partial class PDFConverter : System.Windows.Forms.Form
    {
        //转换线程传递的数据
        public class ThreadData
        {
            public string _filePathName;        //文件名
            public string _outputFilePathName;  //输出文件名
            public ListViewItem _lvi;           //需要更改图标的item
            public PDFConverter _pdfQuavalior; //主进程句柄
            //用于终止线程
            public ThreadData(PDFConverter pdfQuavalior)
            {
                _pdfQuavalior = pdfQuavalior;
            }

            /// <summary>
            /// The form argument defaults to null, so callers may omit it.
            /// </summary>
            public ThreadData(string fileName, string outputName, ListViewItem lvi, PDFConverter pdfQuavalior = null)
            {
                _filePathName = fileName;
                _outputFilePathName = outputName;
                _lvi = lvi;
                _pdfQuavalior = pdfQuavalior;

            }
        };
    }
}
