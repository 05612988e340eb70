/*
 * Imports a Numbers package into a Workbook by reading index.xml from the zip twice, with one
 * NumbersData shared by both passes. The first pass, ImpNumbersIndex0, fills that shared data. The
 * second pass, ImpNumbersIndex, reads the content using that data and then finishes with
 * DoAfterRead on the zip.
 */
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Numbers9;
using Aspose.Cells.Numbers;

namespace Aspose.Cells.Numbers9
{
    /// <summary>
    /// 导入苹果numbers
    /// </summary>
    class ImpNumbers
    {
        [CXXRawPointerMember]
        private Workbook _workbook;

        [CXXRawPointerMember]
        private ZipFile _zipFile;

        [CXXRawPointerMember]
        private LoadOptions _loadOptions;

        private NumbersData _numbersData;

        /// <summary>
        /// 构造函数
        /// </summary>
        internal ImpNumbers(Workbook workbook, ZipFile zipFile, LoadOptions loadOptions)
        {
            this._workbook = workbook;
            this._zipFile = zipFile;
            this._loadOptions = loadOptions;
            this._numbersData = new NumbersData(workbook);
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        internal void Read()
        {
            // The workbook's open counter is raised before any content is read.
            EvaHandler.InCreaseOpenCounter(this._workbook);
            this.ReadIndex();
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        private void ReadIndex()
        {
            XmlTextReader rdr = PalXmlStreamUtil.CreateXmlReader(_zipFile, "index.xml", true);
            if (rdr == null)
            {
                // Without index.xml the package cannot be read as Numbers, so a file-format error
                // is reported.
                throw new CellsException(ExceptionType.FileFormat, "the index.xml could not be found in the numbers file. ");
            }
            ImpNumbersIndex0 index0 = new ImpNumbersIndex0(this._numbersData);
            try
            {
                index0.Read(rdr);
            }
            finally
            {
                // The reader is closed in a finally block so a failing pass does not leave the zip
                // entry open.
                rdr.Close();
            }

            //2.解析正式内容
            rdr = PalXmlStreamUtil.CreateXmlReader(_zipFile, "index.xml", true);
            ImpNumbersIndex index = new ImpNumbersIndex(this._numbersData);
            try
            {
                index.Read(rdr);
                index.DoAfterRead(_zipFile);
            }
            finally
            {
                rdr.Close();
            }
        }
    }
}
