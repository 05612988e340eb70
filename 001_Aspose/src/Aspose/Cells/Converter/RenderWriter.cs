/*
 * Builds an Open Packaging zip into the stream given to Save. Subclasses fill in the virtual
 * WriteKeep, WriteDocument and WritePage hooks, while this base writes the package rels, the
 * document rels and [Content_Types].xml. Relationships collect in _documentRelList and content
 * types in ContentTypeList, and Write emits both after the document step has run. Save creates the
 * _ZipOutputStream that every write step uses, and Write closes _templateZipFile, so the template
 * must be assigned first.
 */
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Rendering;
using Aspose.Cells.Xml;
using System.Collections;
using System;
using Aspose.Cells.Zip;
using Aspose.Cells.Internal.Porting;
using System.Collections.Generic;

namespace Aspose.Cells.Converter
{
	/// <summary>
	/// Render Document
	/// </summary>
	internal class RenderWriter : ICellsWriter, IDisposable
	{
		/// <summary>
		/// Docx 模板
		/// </summary>
		internal ZipFile _templateZipFile;
		/// <summary>
		/// zip 输出
		/// </summary>
        internal ZipOutputStream _ZipOutputStream;
		/// <summary>
		/// 输出流
		/// </summary>
        [CXXRawPointerMember]
        internal Stream _outStream;
		/// <summary>
		/// 工作簿
		/// </summary>
        [CXXRawPointerMember]
        internal Workbook workbook;

		/// <summary>
		/// rel资源表
		/// </summary>
        internal RelHashMap _documentRelList = new RelHashMap();
		/// <summary>
		/// ContentTypeList
		/// </summary>
        internal List<DataContentType> ContentTypeList = new List<DataContentType>();
		/// <summary>
		/// 图片宽度
		/// </summary>
        internal double Width;
		/// <summary>
		/// 图片高度
		/// </summary>
        internal double Height;
		/// <summary>
		/// 文档的名字
		/// </summary>
        internal string _documentRelFileName;

        /// <summary>
        /// Target of the single officeDocument relationship that WriteRelRel puts in _rels/.rels.
        /// </summary>
        internal string _relRelName;

		/// <summary>
		/// ChartId
		/// </summary>
        internal int _chartId;

		/// <summary>
		/// 每张图的编号
		/// </summary>
        internal int _imageId;

		/// <summary>
		/// XlsxId
		/// </summary>
        internal int _xlsxId;

		/// <summary>
		/// 文档
		/// </summary>
        internal DataExpWhole _expData;

        /// <summary>
        /// Linear scan of ContentTypeList by Extension; AddDefault relies on it so no extension
        /// gets a second Default.
        /// </summary>
        bool IsDefaultExist(string extension)
        {
            foreach (DataContentType _dataContentType in ContentTypeList)
            {
                if (_dataContentType.Extension == extension)
                {
                    return true;
                }
            }
            return false;
        }
		/// <summary>
		/// 加ContentType中的默认
		/// </summary>
        internal void AddDefault(string extension, string contentType)
        {
            if (IsDefaultExist(extension)) return;
            DataContentType dataContentType = new DataContentType();
            dataContentType.IsDefault = true;
            dataContentType.Extension = extension;
            dataContentType.ContentType = contentType;
            ContentTypeList.Add(dataContentType);
        }
		/// <summary>
		/// 加ContentType中的Override
		/// </summary>
        internal void AddOverride(string partName, string contentType)
        {
            // Unlike AddDefault, there is no duplicate check here, so adding the same partName
            // twice gives two entries.
            DataContentType dataContentType = new DataContentType();
            dataContentType.IsDefault = false;
            dataContentType.PartName = partName;
            dataContentType.ContentType = contentType;
            ContentTypeList.Add(dataContentType);
        }
		/// <summary>
		/// 实例化RenderWriter
		/// </summary>
        public RenderWriter(Workbook workbook)
        {
            this.workbook = workbook;
            // The counters start at 1, so the first chart, image and xlsx each get id 1.
            this._chartId = 1;
            this._imageId = 1;
            this._xlsxId = 1;
        }
		/// <summary>
		/// Closes
		/// </summary>
        public void Close()
        {
            Dispose();
        }
		/// <summary>
		/// Disposes
		/// </summary>
        public void Dispose()
        {
            // This drops references and closes the template zip if it is still open; the caller's
            // stream is not closed here.
            _ZipOutputStream = null;
            _outStream = null;
            if (_templateZipFile != null)
            {
                _templateZipFile.Close();
            }
            _templateZipFile = null;
        }
		/// <summary>
		/// 保存文件
		/// </summary>
        public void Save(Stream stream)
        {
            // Keeps the caller's stream and wraps it in the zip writer that every Write step uses.
            _outStream = stream;
            _ZipOutputStream = new ZipOutputStream(stream);
            Write();
        }
		/// <summary>
		/// 写
		/// </summary>
        internal void Write()
        {
            // Order matters: content types go last so [Content_Types].xml holds every Default and
            // Override added by the earlier steps, and the zip is flushed and finished before the
            // template is released.
            WriteKeep();
            WriteDocument();
            WriteRelRel();
            WriteDocumentRels();
            WriteContentType();
            _ZipOutputStream.Flush();
            _ZipOutputStream.Finish();
            // There is no null check here, so a template zip must be assigned before Save is
            // called.
            _templateZipFile.Close();
            // Clearing the field lets a later Dispose skip closing it again.
            _templateZipFile = null;
        }
		/// <summary>
		/// 写DocumentRels
		/// </summary>
        [JavaThrows(true)]
        internal void WriteDocumentRels()
        {
            // Writes every relationship gathered in _documentRelList under the entry named by
            // _documentRelFileName.
            RelEntryWriter relEntryWriter = new RelEntryWriter(_documentRelList);
            relEntryWriter.EntryName = _documentRelFileName;
            relEntryWriter.Write(_ZipOutputStream);
        }
		/// <summary>
		/// 写RelRel
		/// </summary>
        internal void WriteRelRel()
        {
            RelHashMap relHashMap = new RelHashMap();
            // The package root gets exactly one relationship, rId1, which points at _relRelName.
            relHashMap.Add("rId1",
                "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", _relRelName, null);
            RelEntryWriter relEntryWriter = new RelEntryWriter(relHashMap);
            relEntryWriter.EntryName = "_rels/.rels";
            relEntryWriter.Write(_ZipOutputStream);
        }
		/// <summary>
		/// 写Rel
		/// </summary>
        internal void WriteRel(string relPath, string rid, string relType, string path)
        {
            // Writes a rels part at relPath with exactly one relationship; the writer is flushed
            // but not closed.
            XmlTextWriter writer2 = PalXmlStreamUtil.CreateXmlWriter(relPath, _ZipOutputStream, true);
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            DataRelationship item = new DataRelationship(rid, relType, path, null);
            list.Add(item);
            ExpRelationships.WriteRelations(writer2, list);
            writer2.Flush();
        }
        /// <summary>
        /// 写文档
        /// </summary>
        [JavaThrows(true)]
        internal virtual void WriteDocument()
        {
        }
        /// <summary>
        /// 获取 PageSize
        /// </summary>
        internal float[] GetPageSizeForDOCXAndPPTX(SheetRender sheetRender, ImageOrPrintOptions imageOrPrintOptions, int pageIndex)
        {
            // GetPageSizeInch gives width then height in inches, and each is turned into pixels by
            // multiplying by the DPI and rounding up.
            float[] pageSizes = sheetRender.GetPageSizeInch(pageIndex);
            float pageWidth = pageSizes[0];
            float pageHeight = pageSizes[1];
            int horizontalResolution = imageOrPrintOptions.HorizontalResolution;
            int verticalResolution = imageOrPrintOptions.VerticalResolution;
            if (imageOrPrintOptions.ImageType == ImageType.Tiff)
            {
                //TIFF在格式化图片时，有时会出现越界的情况，所以加上2像素
                return new float[]
                    { (float)System.Math.Ceiling(pageWidth * horizontalResolution) + 2, (float)System.Math.Ceiling(pageHeight * verticalResolution) + 2f};
            }

            if (imageOrPrintOptions.ImageType == ImageType.Emf || imageOrPrintOptions.ImageType == ImageType.OfficeCompatibleEmf)
            {
                // EMF ignores the options' resolution and uses 96 DPI, so an 8.5-inch width gives
                // 816 + 1 = 817.
                return new float[]
                    { (float)System.Math.Ceiling(pageWidth * 96f) + 1, (float)System.Math.Ceiling(pageHeight * 96f) + 1f};
            }

            // Other image types add one pixel, so 8.5 inches at 200 DPI gives 1700 + 1 = 1701.
            return new float[]
                { (float)System.Math.Ceiling(pageWidth * horizontalResolution) + 1, (int)System.Math.Ceiling(pageHeight * verticalResolution) + 1 };
        }
		/// <summary>
		/// 写page
		/// </summary>
        [JavaThrows(true)]
        internal virtual void WritePage(MemoryStream ms, int width, int height)
        {
        }
		/// <summary>
		/// 写Keep
		/// </summary>
        [JavaThrows(true)]
        internal virtual void WriteKeep()
        {
            // These four Defaults are added directly, bypassing AddDefault's check, so later
            // AddDefault calls for jpeg, emf, rels or xml are skipped.
            DataContentType dataContentType = new DataContentType(true, null, "image/jpeg", "jpeg");
            ContentTypeList.Add(dataContentType);
            dataContentType = new DataContentType(true, null, "image/emf", "emf");
            ContentTypeList.Add(dataContentType);
            dataContentType = new DataContentType(true, null, "application/vnd.openxmlformats-package.relationships+xml", "rels");
            ContentTypeList.Add(dataContentType);
            dataContentType = new DataContentType(true, null, "application/xml", "xml");
            ContentTypeList.Add(dataContentType);
        }
		/// <summary>
		/// 写ContentType
		/// </summary>
        void WriteContentType()
        {
            // Serializes all of ContentTypeList into [Content_Types].xml at the package root.
            XmlTextWriter writer = PalXmlStreamUtil.CreateXmlWriter("[Content_Types].xml", _ZipOutputStream, true);
            ExpContentTypes.WriteContentType(writer, ContentTypeList);
            writer.Flush();
        }
    }
}
