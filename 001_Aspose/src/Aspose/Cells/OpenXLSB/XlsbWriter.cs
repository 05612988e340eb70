/*
 * Writes a workbook as an XLSB package and encrypts it when a password applies. Save chooses the
 * password, then either writes the package straight to the output, or writes it to memory,
 * encrypts it and wraps the result with the encryption info in a compound file. WriteKeepData
 * copies parts carried over from the loaded package, such as custom UI, revisions, model data,
 * media and rich data. DoPrepare sets the zip compression level before writing begins.
 */
using System;
using System.IO;
using System.Collections;
using Aspose.Cells.Encryption;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Zip;
using Aspose.Ss;
using FileSystem = Aspose.Ss.FileSystem;


namespace Aspose.Cells.OpenXLSB
{
    class XlsbWriter : Abstract07Writer
    {
        /// <summary>
        /// Saves a workbook into a stream.
        /// </summary>
        /// <param name="stream">Stream to save</param>
        public override void Save(Stream stream)
        {
            WorkbookSettings settings = _workbook.Settings;
            string passwd = settings.Password;

            if (string.IsNullOrEmpty(passwd))
            {
                // With no explicit password, a fixed built-in password is used only when default
                // encryption is on, the workbook is protected and the worksheet protection hash is
                // non-zero.
                if (settings.IsDefaultEncrypted && settings.IsProtected && _workbook.Worksheets._Protection.HashPassword != 0)
                    passwd = "VelvetSweatshop";
            }

            if (!string.IsNullOrEmpty(passwd))
            {
                // The whole package is written to memory first because the encrypter takes the
                // complete stream, which is rewound before it is passed in.
                MemoryStream tempStream = new MemoryStream();
                Write(tempStream);
                tempStream.Seek(0, SeekOrigin.Begin);

                // The key length comes from the settings. The encryption info and the encrypted
                // package are produced as separate streams, and both are added to the root of the
                // compound file.
                BIFF12Encrypter be = new BIFF12Encrypter(passwd, settings.KeyLength);
                MemoryStream encryptionInfoStream = be.GetEncryptionInfoStream();
                tempStream = be.GetEncryptedPackageStream(tempStream);

                FileSystem fileSystem = new FileSystem(GuidConstants.Spreadsheet);
            
                fileSystem.Root.Add("EncryptionInfo", encryptionInfoStream);
                fileSystem.Root.Add("EncryptedPackage", tempStream);

                fileSystem.Save(stream);
            }
            else
                Write(stream);
        }

        internal XlsbWriter(Workbook workbook, bool macroEnable, SaveOptions saveOptions)
            : base(workbook, saveOptions)
        {
            // Stores the options and macro flag and fixes the output type to Xlsb.
            this._saveOptions = saveOptions;
            this._macroEnable = macroEnable;
            this._fileType = FileFormatType.Xlsb;
        }
        internal override void WriteKeepData()
        {
            // With no original package there is nothing to copy.
            if (_originalZipFile == null)
            {
                return;
            }
            // Custom UI relationship and image folders are copied only when ribbon XML is present.
            if (_workbook.RibbonXml != null && _workbook.RibbonXml.Length > 0)
            {
                CopyDir("customUI/_rels/");
                CopyDir("customUI/images/");
            }
            if (_workbook.OpenXMLKeepData != null && _workbook.OpenXMLKeepData.Revision != null)
            {
                CopyDir("xl/revisions/");
            }

            CopyDir("xl/model/");
            CopyDir("xl/customData/");
            CopyEntry("xl/attachedToolbars.bin", "xl/attachedToolbars.bin");
            CopyEntry("xl/volatileDependencies.bin", "xl/volatileDependencies.bin");
            // Kept media and rich data entries are copied last, after the fixed folders and parts
            // above.
            CopyKeepEntries();

        }

        private void CopyKeepEntries()
        {
            // Returns early when there is no kept data, no source package, or an empty keep list.
            if (_workbook.OpenXMLKeepData == null || _originalZipFile == null || _workbook.OpenXMLKeepData.KeepEntryInfoList.Count == 0) return;
            ArrayList list = _workbook.OpenXMLKeepData.KeepEntryInfoList;
            for (int i = 0; i < list.Count; i++)
            {
                DataKeepEntry info = (DataKeepEntry)list[i];
                // Only kept entries bound for media or rich data are copied here. Each one also
                // has its relationship part carried from the import name's rels path to the export
                // name's rels path.
                if (info.ExpEntryName.StartsWith("xl/media/") || info.ExpEntryName.StartsWith("xl/richData/"))
                {
                    CopyEntry(info.ImpEntryName, info.ExpEntryName);
                    string impRelEntryName = OpenXMLUtil.GetRelEntryName(info.ImpEntryName);
                    string expRelEntryName = OpenXMLUtil.GetRelEntryName(info.ExpEntryName);
                    CopyAndUpdateRelFile(impRelEntryName, expRelEntryName);
                }
            }
        }

        internal override void DoPrepare()
        {
            base.DoPrepare();
            XlsbSaveOptions xlsbSaveOptions = _saveOptions as XlsbSaveOptions;
            if (xlsbSaveOptions != null)
            {
                // The XLSB compression type is cast directly to the zip compression level, so the
                // two enums must keep matching numeric values. Other save options get the default
                // level.
                _ZipOutputStream.CompressionLevel = (CompressionLevel)xlsbSaveOptions.compressionType;
            }
            else
            {
                _ZipOutputStream.CompressionLevel = CompressionLevel.Default;
            }
        }
    }
}
