/*
 * Saves a workbook as an OOXML zip package, encrypting the output whenever a password applies. The
 * constructor turns any save options into OoxmlSaveOptions. For file types other than Xlsm, Xltm
 * and Xlam, it also changes the workbook itself, turning BIFF4 macro sheets into plain worksheets
 * without formulas. DoPrepare sets zip64 and compression on the shared zip output stream from
 * those options. WriteKeepData copies selected folders and entries from the loaded package before
 * the base class does its own copying. WriteToZip separately writes the entries for one shape into
 * a standalone zip.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Zip;
using System;
using System.Collections;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Writer of OOXML
	/// </summary>
	internal class OoxmlWriter : Abstract07Writer
	{
		/// <summary>
		/// With a password, the whole package is first written to a memory stream, and Encrypt2007
		/// then writes the encrypted result to the caller's stream; without one, the package goes
		/// straight to the caller's stream.
		/// </summary>
		public override void Save(System.IO.Stream stream)
		{
			WorkbookSettings settings = _workbook.Settings;
			string password = settings.Password;
			if (string.IsNullOrEmpty(password))
			{
				// With no explicit password, a fixed built-in password is still used if the
				// workbook is flagged default-encrypted and protected with a non-zero hash, so the
				// file stays encrypted.
				if (settings.IsDefaultEncrypted && settings.IsProtected && _workbook.Worksheets._Protection.HashPassword != 0)
				{
					password = "VelvetSweatshop";
				}
			}
			if (!string.IsNullOrEmpty(password))
			{
				var tempStream = new System.IO.MemoryStream();
				Write(tempStream);
				EncryptionHelper.Encrypt2007(stream, tempStream, password, settings.KeyLength, _workbook.Worksheets, _saveOptions);
			}
			else
			{
				Write(stream);
			}
		}

		internal OoxmlWriter(Workbook wbook, FileFormatType fType, SaveOptions saveOptions)
		: base(wbook, saveOptions)
		{
			// After this block _saveOptions is always an OoxmlSaveOptions: null becomes a default
			// instance, and other option types have their properties copied into a new one.
			if (saveOptions == null)
			{
				_saveOptions = new OoxmlSaveOptions();
			}
			else
			{
				if (saveOptions is OoxmlSaveOptions)
					_saveOptions = saveOptions;
				else
				{
					_saveOptions = new OoxmlSaveOptions();
					_saveOptions.CopyProperties(saveOptions);
				}
			}

			_fileType = fType;

			switch (fType)
			{
				case FileFormatType.Xlsm:
				case FileFormatType.Xltm:
				case FileFormatType.Xlam:
					_macroEnable = true;
					break;
				default:
					foreach (Worksheet ws in (IEnumerable)wbook.Worksheets)
					{
						if (ws.Type == SheetType.BIFF4Macro)
						{
							ws.Type = SheetType.Worksheet;
							ws.Cells.RemoveFormulas();
						}
					}
					break;
			}

		}

		/// <summary>
		/// Null options fall back to XlsSaveOptions; compression and zip64 are fixed here rather
		/// than read from the options, and Flush comes before Finish.
		/// </summary>
		internal static void WriteToZip(Shape shape, System.IO.Stream stream, bool isSaving, SaveOptions saveOptions)
		{
			if (saveOptions == null)
			{
				saveOptions = new XlsSaveOptions();
			}
			var zos = new ZipOutputStream(stream);
			zos.CompressionLevel = CompressionLevel.Level2;
			zos.EnableZip64 = Zip64Option.Default;

			DataExpWhole writer = new DataExpWhole(shape, isSaving, saveOptions);

			WriteEntries(zos, writer.EntryWriterList);

			zos.Flush();
			zos.Finish();
		}

		internal override void WriteKeepData()
		{
			// Nothing is copied when the workbook was not loaded from a zip package.
			if (_originalZipFile == null)
				return;
			// The customUI relationship and image folders are kept only when ribbon XML is present
			// and non-empty.
			if (_workbook.RibbonXml != null && _workbook.RibbonXml.Length > 0)
			{
				CopyDir("customUI/_rels/");
				CopyDir("customUI/images/");
			}
			if (_workbook.OpenXMLKeepData != null && _workbook.OpenXMLKeepData.Revision != null)
			{
				CopyDir("xl/revisions/");
			}
			CopyDir("xl/timelineCaches/");
			CopyDir("xl/timelines/");
			if (!(_workbook.m_settings.InnerFormulaSettings.ClearVolatileDependencies))
			{
				CopyEntry("xl/volatileDependencies.xml", "xl/volatileDependencies.xml");
			}
			CopyEntry("xl/attachedToolbars.bin", "xl/attachedToolbars.bin");
			base.WriteKeepData();
		}
		internal override void DoPrepare()
		{
			base.DoPrepare();
			OoxmlSaveOptions opt = _saveOptions as OoxmlSaveOptions;
			if (opt != null)
			{
				if (opt.EnableZip64)
				{
					_ZipOutputStream.EnableZip64 = Zip64Option.AsNecessary;
				}
				else
				{
					_ZipOutputStream.EnableZip64 = Zip64Option.Default;
				}
				// compressionType is cast straight to CompressionLevel, so the two must share
				// numeric values.
				_ZipOutputStream.CompressionLevel = (CompressionLevel)opt.compressionType;
			}
			else
			{
				_ZipOutputStream.EnableZip64 = Zip64Option.Default;
				_ZipOutputStream.CompressionLevel = CompressionLevel.Level2;
			}
		}
	}
}
