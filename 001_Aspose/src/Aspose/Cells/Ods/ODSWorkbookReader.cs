/*
 * Loads an OpenDocument spreadsheet package into an existing Workbook by reading its zip parts in
 * a fixed order: manifest, meta data, macros, styles, content, settings, then content again. Each
 * part reader receives the shared ODSDataImpWorkbook, which carries the current archive, manifest
 * entries and load options between the steps. When the manifest reports encryption, a decrypted
 * in-memory copy replaces the archive for every later step. After all parts are read, AfterReading
 * normalizes names and sheet visibility. Read closes the archive it ends with, so an instance
 * serves one load.
 */
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using System;
using System.Collections;
using System.IO;

namespace Aspose.Cells.Ods
{
    internal class ODSWorkbookReader
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Workbook _book = null;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private ZipFile _zipFile = null;
        private ODSDataImpWorkbook _dataImpWorkbook = null;
        /// <summary>
        /// Set from the manifest during Read and left false until then.
        /// </summary>
        internal bool IsEncrypted;

        /// <summary>
        /// Existing worksheets are cleared, so every sheet in the result comes from the document,
        /// and a fresh OdsKeepData is attached to the book.
        /// </summary>
        internal ODSWorkbookReader(Workbook workbook, LoadOptions options)
        {
            this._book = workbook;
            this._dataImpWorkbook = new ODSDataImpWorkbook(workbook, options);
            this._book._OdsKeepData = new OdsKeepData();
            workbook.Worksheets.Clear();
        }
        internal void Read(ZipFile zipFile)
        {
            this._zipFile = zipFile;
            this._dataImpWorkbook.zipFile = zipFile;
            try
            {

                // The manifest must come first, because it may swap _zipFile for a decrypted copy
                // that all later readers use.
                this.ReadManifest();
                this.ReadMataXML();
                // Depends on the application name filled from meta.xml, so it has to follow
                // ReadMataXML.
                this._dataImpWorkbook.GeneratorType = ODSHelper.ToODSGeneratorType(this._book.BuiltInDocumentProperties.NameOfApplication);
                
                ODSMacrosReader macrosReader = new ODSMacrosReader(zipFile, this._book);
                macrosReader.Read();
                this.ReadStyleXML();
                // Content is read in two passes: this one with isReadCellValue false, and a second
                // with it true after settings.xml has been read.
                this.ReadContentXML(false);
                this.ReadSettingXML();
                this.ReadContentXML(true);
                // A sheet recorded as the chart local table sheet during reading is removed by
                // name before finalizing.
                if (this._dataImpWorkbook._ChartLocalTableSheet != null)
                {
                  this._dataImpWorkbook.Workbook.Worksheets.RemoveAt(this._dataImpWorkbook._ChartLocalTableSheet.Sheet.Name);
                }
                this.AfterReading();
            }
            catch (Aspose.Cells.CellsException exception)
            {
                // Only CellsException is turned into a warning here; any other exception
                // propagates, while the finally block still closes the archive.
                this._book.Settings.WarningCallback.Warning(Aspose.Cells.WarningInfo.CellsExceptionToWarning(exception));
            }
            finally
            {
                // After decryption this closes the in-memory copy; the original archive was
                // already closed in ReadManifest.
                this._zipFile.Close();
            }
        }

        private void AfterReading()
        {
            foreach (Aspose.Cells.Name name in this._dataImpWorkbook.Workbook.Worksheets.m_Names)
            {
                // Spaces in defined names become underscores, e.g. "Sales Total" becomes
                // "Sales_Total".
                name.Props.Name = name.Props.Name.Replace(' ', '_');
            }
            // The name lookup table is set to null after the renaming, so it is not used with keys
            // from before the rename.
            this._dataImpWorkbook.Workbook.Worksheets.m_Names.m_HashNames = null;
            // An empty document still yields one worksheet.
            if (this._dataImpWorkbook.Workbook.Worksheets.Count == 0)
            {
                this._dataImpWorkbook.Workbook.Worksheets.Add();
            }
            bool flag = false;
            foreach (Aspose.Cells.Worksheet worksheet in this._dataImpWorkbook.Workbook.Worksheets)
            {
                if (worksheet.IsVisible)
                {
                    flag = true;
                    break;
                }
            }
            // If every sheet is hidden, the last one is shown, e.g. with three hidden sheets index
            // 2 becomes visible.
            if (!flag)
            {
                this._dataImpWorkbook.Workbook.Worksheets[this._dataImpWorkbook.Workbook.Worksheets.Count-1].IsVisible = true;
            }
            if (this._dataImpWorkbook.LoadOptions.RefreshPivotTables)
            {
                this._dataImpWorkbook.Workbook.Worksheets.RefreshPivotTables();
            }
        }
        private void ReadManifest()
        {
            Aspose.Cells.Ods.ODSManifestReader odsManifestReader = new Aspose.Cells.Ods.ODSManifestReader();
            odsManifestReader.Read(this._zipFile);
            this._dataImpWorkbook._Entries = odsManifestReader._Entries;
            Aspose.Cells.FileFormatInfo mFileFormatInfo = odsManifestReader.FileFormatInfo;
            FileFormatType fileFormatType;
            FileFormatType type = mFileFormatInfo.m_FileFormatType;
            fileFormatType = type;
            // Only Ots, Fods and Sxc override the workbook's file format; any other detected type
            // leaves m_FileFormat unchanged.
            if (fileFormatType == FileFormatType.Ots || fileFormatType == FileFormatType.Fods || fileFormatType == FileFormatType.Sxc)
            {
                this._book.m_FileFormat = mFileFormatInfo.m_FileFormatType;
            }
            this.IsEncrypted = mFileFormatInfo.IsEncrypted;
            // The encrypted archive is replaced by its decrypted copy in both this reader and the
            // shared import state, and the original is closed.
            if (mFileFormatInfo.IsEncrypted)
            {
                Hashtable hashtable = odsManifestReader.FileEntries;
                ZipFile zipFile = this.DecryptZipFile(hashtable);
                this._zipFile.Close();
                this._zipFile = zipFile;
                this._dataImpWorkbook.zipFile = zipFile;               
            }            
        }

        private void ReadMataXML()
        {
            Aspose.Cells.Ods.ODSMetaReader odsMetaReader = new Aspose.Cells.Ods.ODSMetaReader(this._dataImpWorkbook);
            // meta.xml is optional; without it the step returns and no meta data is read.
            if (this._zipFile.FindEntry("meta.xml", true) == -1)
                return;
            Aspose.Cells.Xml.XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(this._zipFile, "meta.xml", false);
            // An empty root element is skipped without calling the meta reader.
            if (xmlTextReader.IsEmptyElement)
            {
                xmlTextReader.Skip();
                xmlTextReader.Close();
            }
            else
            {
                odsMetaReader.Read(xmlTextReader);
                xmlTextReader.Close();
            }
        }
        private void ReadContentXML(bool isReadCellValue)
        {
            Aspose.Cells.Ods.ODSWorksheetsReader odsWorksheetsReader = new Aspose.Cells.Ods.ODSWorksheetsReader(this._book, this._dataImpWorkbook, isReadCellValue);
            odsWorksheetsReader.ReadContent(this._zipFile);
        }
        private void ReadSettingXML()
        {
            Aspose.Cells.Ods.ODSSettingsReader odsSettingsReader = new Aspose.Cells.Ods.ODSSettingsReader(this._dataImpWorkbook);
            EvaHandler.InCreaseOpenCounter(this._book);
            Aspose.Cells.Xml.XmlTextReader xmlTextReader = Aspose.Cells.Xml.PalXmlStreamUtil.CreateXmlReader(this._zipFile, "settings.xml", false);
            // A null reader means settings.xml was not available, and the settings step is
            // skipped.
            if (xmlTextReader != null)
            {
                odsSettingsReader.Read(xmlTextReader);
                xmlTextReader.Close();
            }
        }
        private void ReadStyleXML()
        {
            // A CellsException from styles becomes a warning, so loading continues with the
            // content passes.
            try
            {
                Aspose.Cells.Ods.ODSStyleXmlReader odsStyleReader = new Aspose.Cells.Ods.ODSStyleXmlReader(this._dataImpWorkbook);
                Aspose.Cells.Xml.XmlTextReader xmlTextReader = Aspose.Cells.Xml.PalXmlStreamUtil.CreateXmlReader(this._zipFile, "styles.xml", false);
                if (xmlTextReader == null)
                {
                    return;
                }
                try
                {
                    odsStyleReader.Read(xmlTextReader);
                }
                finally
                {
                    xmlTextReader.Close();
                }
            }
            catch (Aspose.Cells.CellsException exception)
            {
                this._book.Settings.WarningCallback.Warning(Aspose.Cells.WarningInfo.CellsExceptionToWarning(exception));
            }
        }
        /// <summary>
        /// Rebuilds the archive in memory with the same entry names, leaving out directory entries.
        /// Entries without a record in fileEntries are copied unchanged, and those with one are
        /// decrypted with the workbook password.
        /// </summary>
        private ZipFile DecryptZipFile(Hashtable fileEntries)
        {
            MemoryStream memoryStream = new MemoryStream();
            ZipOutputStream zipOutputStream = new ZipOutputStream(memoryStream);
            zipOutputStream.CompressionLevel = CompressionLevel.Level2;
            zipOutputStream.EnableZip64 = Zip64Option.Default;
            foreach (ZipEntry zipEntry in this._zipFile)
            {
                if (zipEntry.IsDirectory)
                {
                    continue;
                }
                ZipEntry zipEntry2 = zipOutputStream.PutNextEntry(zipEntry.Name);
                ODSFileEntry fileEntry = (ODSFileEntry)fileEntries[zipEntry.Name];
                if (fileEntry == null)
                {
                    ZipHelper.ReadEntryToStream(this._zipFile, zipEntry, zipOutputStream);
                }
                else
                {
                    // DecyptData gets false for content.xml, settings.xml and styles.xml and true
                    // for every other entry.
                    bool flag = true;
                    if (zipEntry.Name.Equals("content.xml") || zipEntry.Name.Equals("settings.xml") || zipEntry.Name.Equals("styles.xml"))
                    {
                        flag = false;
                    }
                    byte[] array = fileEntry.DecyptData(this._book.Settings.Password, flag);
                    zipOutputStream.Write(array, 0, array.Length);
                }
                zipOutputStream.CloseEntry();
            }
            zipOutputStream.Finish();
            // Rewinding is needed so ZipFile.Read parses the new archive from its first byte.
            memoryStream.Position = 0L;
            return ZipFile.Read(memoryStream);
        }
    }
}
