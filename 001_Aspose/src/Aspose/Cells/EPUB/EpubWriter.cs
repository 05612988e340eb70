/*
 * Writes a workbook as an EPUB zip in this order: the mimetype entry, a shared stylesheet, one
 * XHTML page per exported sheet with its images, and finally container.xml, content.opf and
 * toc.ncx. The HTML exporter writes pages and images into an ExportEpubStreamProvider, which
 * buffers them in memory so Write can copy them into zip entries itself. The OPF writer's image
 * list is filled during the sheet loop, so the package file has to be written after that loop. All
 * three metadata writers share one HTMLExportHelper, so sheet order and page file names agree
 * across manifest, spine and NCX.
 */
using System;
using System.Text;
using System.IO;
using Aspose.Cells.Saving;
using Aspose.Cells.HTML;
using Aspose.Cells.Zip;

namespace Aspose.Cells.EPUB
{
    class EpubWriter : ICellsWriter, IDisposable
    {
        private Workbook _workbook;
        private EbookSaveOptions _saveOptions;
        private ZipOutputStream _zipOutputStream = null;

        /// <summary>
        /// Created when the class is first used and read by NcxWriter and OpfWriter, so dtb:uid and
        /// the package identifier always carry the same value.
        /// </summary>
        internal static string guid = System.Guid.NewGuid().ToString();


        public EpubWriter(Workbook workbook, SaveOptions saveOptions)
        {
            workbook.ParseFormulas(true);
            EvaHandler.AddWatermark(workbook, 32, FileFormatType.Epub);
            _workbook = workbook;
            // Any other save option type is wrapped in a new EbookSaveOptions built from it; an
            // EbookSaveOptions is kept as is.
            if (!(saveOptions is EbookSaveOptions))
            {
                _saveOptions = new EbookSaveOptions(saveOptions);
            }
            else
            {
                _saveOptions = (EbookSaveOptions)saveOptions;
            }
        }

        public void Save(Stream stream)
        {
            Write(stream);
        }

        internal void Write(Stream stream)
        {
            System.Text.Encoding encoding = _saveOptions.Encoding;
            if (encoding == null)
            {
                encoding = System.Text.Encoding.UTF8;
            }
            // Works on a new options object, so installing the in-memory stream provider leaves
            // the caller's options untouched.
            EbookSaveOptions saveOptions = new EbookSaveOptions(this._saveOptions);
            ExportEpubStreamProvider streamProvider = new ExportEpubStreamProvider();
            saveOptions.StreamProvider = streamProvider;
            
        
            HTMLExportHelper helper = new HTMLExportHelper(_workbook, null, saveOptions);

            _zipOutputStream = new ZipOutputStream(stream);
            this._zipOutputStream.CompressionLevel = CompressionLevel.Level2;
            this._zipOutputStream.EnableZip64 = Zip64Option.Default;

            //write mime type
            ZipEntry entry = _zipOutputStream.PutNextEntry("mimetype");
            // mimetype is the first entry and is written as bare text without a byte order mark;
            // the StreamWriter is only flushed, because disposing a StreamWriter closes the stream
            // beneath it, which here is the zip output.
            entry.DateTime = System.DateTime.Now;
            TextWriter writer = new StreamWriter(_zipOutputStream, new UTF8Encoding(false));
            writer.Write("application/epub+zip");
            writer.Flush();



            //write css
            entry = _zipOutputStream.PutNextEntry("OEBPS/stylesheet.css");
            // The stylesheet entry is always created; with DisableCss set it stays empty.
            System.IO.MemoryStream tempStream = new System.IO.MemoryStream();
            HTMLStreamWriter htmlWriter = new HTMLStreamWriter(tempStream, encoding, _saveOptions.HtmlVersion,_saveOptions.IsMobileCompatible);
            HTMLExpStylesheetcss css = new HTMLExpStylesheetcss(helper);
            if (!_saveOptions.DisableCss)
            {
                HTMLExpStylesheetcss css2 = new HTMLExpStylesheetcss(helper);
                css2.Write(htmlWriter);
            }
            _zipOutputStream.Write(tempStream.ToArray(), 0, (int)tempStream.Length);
            _zipOutputStream.Flush();

            OpfWriter opfWriter = new OpfWriter(this._workbook);

            // For each exported sheet, images produced by the HTML writer go to OEBPS under their
            // file name and are listed for the manifest, while only the first non-image stream is
            // stored, under the page name that Write returned.
            for (int j = 0; j < helper._sheetList.Length; j++)
            {
                HTMLExpWorksheet htmlWorksheet = new HTMLExpWorksheet(helper, j, saveOptions);
                string name = htmlWorksheet.Write(saveOptions);
                int zindex = -1;
                for (int k = 0; k < streamProvider.Datas.Count; k++)
                {
                    StreamProviderOptions op = streamProvider.Options[k];
                    if (op.IsImage)
                    {
                        _zipOutputStream.PutNextEntry("OEBPS/" + System.IO.Path.GetFileName(op.defaultPath));
                        byte[] data = streamProvider.Datas[k];
                        _zipOutputStream.Write(data, 0, data.Length);
                        opfWriter.ImageFiles.Add(op.defaultPath);
                    }
                    else
                    {
                        if (zindex == -1)
                        {
                            zindex = k;
                            byte[] data = streamProvider.Datas[zindex];  
                            _zipOutputStream.PutNextEntry("OEBPS/" + name);
                            _zipOutputStream.Write(data, 0, data.Length);
                        }
                    }
                }
                // Clearing after each sheet keeps the k indexes limited to the current sheet's
                // streams.
                streamProvider.Clear();
            }

            // container.xml, content.opf and toc.ncx come last; content.opf needs ImageFiles,
            // which the loop above filled.
            OcfWriter ocfWriter = new OcfWriter(this._workbook);
            ocfWriter._expHelper = helper;
            ocfWriter.Write(this._zipOutputStream);

            
            opfWriter._expHelper = helper;
            opfWriter.Write(this._zipOutputStream);

            NcxWriter ncxWriter = new NcxWriter(this._workbook);
            ncxWriter._expHelper = helper;
            ncxWriter.Write(this._zipOutputStream);



            




            _zipOutputStream.Finish();
        }

        public void Close()
        {
            // Dispose only drops the workbook and option references; it does not touch
            // _zipOutputStream.
            Dispose();
        }

        public void Dispose()
        {
            _workbook = null;
            _saveOptions = null;
        }
    }
}
