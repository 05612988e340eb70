/*
 * Writes a workbook to a stream as an OOXML zip package. Write(Stream) takes one of two paths. If
 * only document properties were loaded with unparsed data kept, ExpPartImpl does the whole job.
 * Otherwise DoPrepare builds the export data and the zip stream, and the private Write then emits
 * the sorted entry writers, copies kept parts from the original package, adds custom XML, finishes
 * the archive and signs it. A non-seekable target with Zip64 enabled is written through a memory
 * buffer and copied across at the end, and on the full path caches and exported formula state are
 * reset in a finally block.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using Aspose.Cells.SlicerUtil;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.DigitalSignatures;
using Aspose.Cells.DigitalSignatures;
using Aspose.Cells.Internal.Porting;		
	

namespace Aspose.Cells.OpenXML
{
	internal abstract class Abstract07Writer : ICellsWriter, System.IDisposable
	{

        
		[CXXRawPointerMember]
		internal Workbook _workbook = null;
        [CXXRawPointerMember]
        internal System.IO.Stream _outputStream = null;
		internal Aspose.Cells.Zip.ZipOutputStream _ZipOutputStream = null;
		internal DataExpWhole _expData = null;
		internal bool _macroEnable = false;
		/// <summary>
		/// The package the workbook was loaded from. DoPrepare sets it only when kept OpenXML data
		/// still holds its origin file, and while it is null WriteKeepData copies nothing.
		/// </summary>
		[CXXRawPointerMember]
		internal ZipFile _originalZipFile = null;
        [CXXRawPointerMember]
		internal SaveOptions _saveOptions;
		internal FileFormatType _fileType = FileFormatType.Xlsx;        
		
        

		/// <summary>
		/// True only when load options kept unparsed data and the load filter asked for document
		/// properties alone. It sends Write down the ExpPartImpl path and lifts DoPrepare's check
		/// for at least one worksheet.
		/// </summary>
		internal bool _isPart;
		internal Abstract07Writer(Workbook workbook, SaveOptions saveOptions)
		{
			_workbook = workbook;
			_isPart = _workbook.Settings._LoadOptions != null && _workbook.Settings._LoadOptions.m_KeepUnparsedData && _workbook.Settings._LoadOptions.LoadFilter.LoadDataFilterOptions == LoadDataFilterOptions.DocumentProperties;

		}

		internal void Write(System.IO.Stream stream)
		{
			System.IO.Stream oldStream = stream;
			// Only a non-seekable stream whose options are OoxmlSaveOptions with EnableZip64 set
			// is replaced by a MemoryStream. The package is built there and copied into the
			// caller's stream at the end.
			if (!stream.CanSeek)
			{
				if (this._saveOptions is OoxmlSaveOptions options)
                {
					if (options.EnableZip64)
					{
						stream = new System.IO.MemoryStream();
					}
                }
			}
			this._outputStream = stream;
			// This path returns early, skipping DoPrepare, cache building and the finally cleanup
			// below.
			if (this._isPart)
			{
				ExpPartImpl part = new ExpPartImpl(this);
				part.Write();

				if (stream != oldStream)
				{
					stream.Seek(0, SeekOrigin.Begin);
					PalStreamUtil.CopyStream(stream, oldStream);
					stream.Close();
				}
				return;
			}
			// DoPrepare sits outside the try, so when it throws, the finally block, which reads
			// _expData, is not reached.
			this.DoPrepare();
			try
			{
				this._workbook.AccessCache.CacheByWorkbook(AccessCacheOptions.All, CellsProcessType.Saving);

				this.Write();

				if (this._workbook.OpenXMLKeepData != null && this._workbook.OpenXMLKeepData.OriginFile != null)
				{
					if (!this._workbook.OpenXMLKeepData.OriginFile.Close(null))
					{
						this._workbook.OpenXMLKeepData.OriginFile = null;
					}
				}
				if (stream != oldStream)
				{
					stream.Seek(0, SeekOrigin.Begin);
					PalStreamUtil.CopyStream(stream, oldStream);
					stream.Close();
				}

			}
			finally
			{
				// Clear cached information
                this._workbook.AccessCache.ClearCacheByWorkbook(AccessCacheOptions.All, true);
				// Global export data is cleaned only when DoPrepare found light-cells export data
				// and installed the gathering style and string pools.
				if (this._expData._lightCellsExpData != null)
				{
					this._expData.globalExpData.CleanUp();
				}
				this._workbook.Worksheets.FormulaBin2String.ClearExported2007();
			}
		}
        



		/// <summary>
		/// Does nothing unless the workbook has at least one signature; otherwise it rewinds the
		/// stream and signs the finished package as a whole. The flag passed in is true only when
		/// settings report the workbook as signed and IsAddDigitalSignature is set.
		/// </summary>
		internal void SignOoxml(System.IO.Stream dataStream)
		{
			if (this._workbook.mDigitalSignatureCollection != null && this._workbook.mDigitalSignatureCollection.Count > 0)
			{
				dataStream.Position = 0;
				Aspose.Cells.DigitalSignatures.OOXMLSignatureWriter sigWriter=new Aspose.Cells.DigitalSignatures.OOXMLSignatureWriter(this._workbook.mDigitalSignatureCollection,this._workbook.Settings.IsDigitallySigned && this._workbook.IsAddDigitalSignature);
				sigWriter.SignAFile(dataStream);
			}
		}

		/// <summary>
		/// Every entry must be in the archive before Finish, and signing reads the finished output,
		/// so this order cannot change.
		/// </summary>
		private void Write()
		{
			WriteEntries(this._ZipOutputStream, this._expData.EntryWriterList);
			this.WriteKeepData();
			this.WriteCustomXmlItem();
			this._ZipOutputStream.Finish();
			SignOoxml(this._outputStream);
		}

		private void WriteCustomXmlItem()
		{
			ExpCustomXml expcust = new ExpCustomXml(this._expData, this._ZipOutputStream);
			expcust.Write();
		}

		/// <summary>
		/// Sorts the list in place by the writers' own ordering, so archive order does not depend
		/// on the order in which writers were added.
		/// </summary>
		internal static void WriteEntries(Aspose.Cells.Zip.ZipOutputStream s, System.Collections.Generic.List<AbstractEntryWriter> entries)
		{
			entries.Sort();
			for (int i = 0; i < entries.Count; i++)
			{
				AbstractEntryWriter w = entries[i];
				w.Write(s);
			}
		}

		internal virtual void DoPrepare()
		{
			WorksheetCollection wss = this._workbook.Worksheets;
			wss.FormulaBin2String.InitExported2007();
            EvaHandler.AddWatermark(_workbook, 4, _fileType);
			if (this._workbook.OpenXMLKeepData != null && this._workbook.OpenXMLKeepData.OriginFile != null)
			{
				this._originalZipFile = this._workbook.OpenXMLKeepData.OriginFile.zFile;
			}
			this._expData = new DataExpWhole(this._workbook, this._originalZipFile, this._macroEnable, this._fileType, this._saveOptions, this._isPart);
			if (this._expData._lightCellsExpData != null)
			{
				wss.StylePool = new StylePoolGather(this._expData._lightCellsExpData);
				wss.SetStringPool(new StringPoolGather(this._expData._lightCellsExpData));
			}
			// A full save needs at least one exportable worksheet; an empty DataExpWorksheetList
			// throws CellsException with InvalidData.
			if (!this._isPart)
			{
				bool result = this._expData.DataExpWorksheetList.Count == 0;
				if (result)
				{
					throw new CellsException(ExceptionType.InvalidData, "Dot not support export a wbook without normal worksheet to excel 2007 format");
				}
			}
			this._ZipOutputStream = new Aspose.Cells.Zip.ZipOutputStream(this._outputStream);
		}

		/// <summary>
		/// Copies whole directory prefixes from the original package, including signature parts
		/// only for a signed workbook, and then the individually kept entries.
		/// </summary>
		internal virtual void WriteKeepData()
		{
			if (this._originalZipFile == null)
			{
				return;
			}
			this.CopyDir("userCustomization/");
			this.CopyDir("xl/model/");
			if (this._workbook.IsDigitallySigned)
			{
				this.CopyDir("_xmlsignatures/");
			}

			this.CopyDir("vstoDataStore/");
			this.CopyKeepEntries();
		}

		private void CopyKeepEntries()
		{
			if (this._workbook.OpenXMLKeepData != null && this._originalZipFile != null && this._workbook.OpenXMLKeepData.KeepEntryInfoList.Count != 0)
			{
				ArrayList kList = this._workbook.OpenXMLKeepData.KeepEntryInfoList;
				int i = 0;
				while (i < kList.Count)
				{
					DataKeepEntry entry = (DataKeepEntry)kList[i];
					// Entries whose export name begins with customXml are skipped here. Every
					// other kept entry is copied under its export name together with its
					// relationship part.
					if (!entry.ExpEntryName.StartsWith("customXml"))
					{
						this.CopyEntry(entry.ImpEntryName, entry.ExpEntryName);
						string fn = OpenXMLUtil.GetRelEntryName(entry.ImpEntryName);
						string newFn = OpenXMLUtil.GetRelEntryName(entry.ExpEntryName);
						this.CopyAndUpdateRelFile(fn, newFn);
					}
					i++;
				}
			}
		}

		internal bool CopyDir(string dir)
		{
			return DoCopy(this._originalZipFile, this._ZipOutputStream, dir, dir, true);
		}

		internal bool CopyEntry(string entryName, string newEntryName)
		{
			return DoCopy(this._originalZipFile, this._ZipOutputStream, entryName, newEntryName, false);
		}

		/// <summary>
		/// Scans every entry of the source archive. In directory mode each name that starts with
		/// entryName is copied under its own name and the scan goes on, so the result is always
		/// false; for example "xl/model/" matches "xl/model/item1.xml" and keeps that name. In file
		/// mode only an exact match is copied, under newEntryName, and true is returned at once; no
		/// match gives false.
		/// </summary>
		internal static bool DoCopy(ZipFile _originalZipFile, Aspose.Cells.Zip.ZipOutputStream _ZipOutputStream, string entryName, string newEntryName, bool isDir)
		{
			bool result;
			System.Collections.IEnumerator ier = _originalZipFile.GetEnumerator();
			while (ier.MoveNext())
			{
				ZipEntry entry = (ZipEntry)ier.Current;
				if (isDir)
				{
					if (!entry.Name.StartsWith(entryName))
					{
						continue;
					}
					newEntryName = entry.Name;
				}
				else
				{
					if (!(entry.Name == entryName))
					{
						continue;
					}
				}
				ZipEntry _nextEntry = _ZipOutputStream.PutNextEntry(newEntryName);
				_nextEntry.DateTime = System.DateTime.Now;
				if (!entry.IsDirectory)
				{
					ZipHelper.ReadEntryToStream(_originalZipFile, entry, _ZipOutputStream);
				}
				_ZipOutputStream.Flush();
				
				if (!isDir)
				{
					return true;
				}
			}
			result = false;
			return result;
		}

		internal void CopyAndUpdateRelFile(string originRelFn, string newRelFn)
		{
			// Writes nothing when the source has no relationship part by that name. Otherwise the
			// relationships are read, passed through UpdateKeepRelDataList, and written under the
			// new name.
			if (this._originalZipFile.FindEntry(originRelFn, true) != -1)
			{
				XmlTextReader reader = PalXmlStreamUtil.CreateXmlReader(this._originalZipFile, originRelFn, true);
				ArrayList list = ImpRelationships.ReadToList(reader, null, originRelFn);
				reader.Close();
				this._workbook.OpenXMLKeepData.UpdateKeepRelDataList(list);
				XmlTextWriter writer = PalXmlStreamUtil.CreateXmlWriter(newRelFn, this._ZipOutputStream, true);
				ExpRelationships.WriteRelations(writer, list);
				writer.Flush();
			}
		}

		internal static void WriteData(Aspose.Cells.Zip.ZipOutputStream s, string entryName, byte[] data, int offset, int length)
		{
			Aspose.Cells.Zip.ZipEntry _nextEntry = s.PutNextEntry(entryName);
			_nextEntry.DateTime = System.DateTime.Now;
			s.Write(data, offset, length);
			s.Flush();
		}

		public void Close()
		{
			this.Dispose();
		}

		/// <summary>
		/// Disposes the export data and drops references only; neither the output stream nor the
		/// zip stream is closed here.
		/// </summary>
		public void Dispose()
		{
			if (this._expData != null)
			{
				this._expData.Dispose();
			}
			this._expData = null;
			this._ZipOutputStream = null;
			this._saveOptions = null;
            this._outputStream = null;
			this._workbook = null;
			this._originalZipFile = null;
			System.GC.SuppressFinalize(this);
		}
        [JavaThrows(true)]
        public abstract void Save(System.IO.Stream stream);
	}
}
