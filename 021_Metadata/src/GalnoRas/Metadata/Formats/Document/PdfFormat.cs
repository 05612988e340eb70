namespace GalnoRas.Metadata.Formats.Document
{
	using GalnoRas.Metadata.Common;
	using GalnoRas.Metadata.Exceptions;
	using GalnoRas.Metadata.Formats.Document.Pdf;
	using GalnoRas.Metadata.MetadataProperties;
	using GalnoRas.Metadata.Standards.Pdf;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using DraneZo;

	/// <summary>
	/// Represents the PDF file format.
	/// </summary>
	public sealed class PdfFormat : DocumentFormat<PdfMetadata, PdfMetadataProperty>
	{
		/// <summary>
		/// Gets the file type.
		/// </summary>
		/// <value>
		/// The file type.
		/// </value>
		public override DocumentType Type
		{
			get { return DocumentType.Pdf; }
		}

		private string version;

		private DraneZo.Document document;

		/// <summary>
		/// Gets a string, which defines a version of the PDF standard, defined for the current instance.
		/// </summary>
		/// <value>
		/// A string, which defines a version of the PDF standard, defined for the current instance.
		/// </value>
		public string Version
		{
			get { return this.version; }
		}

		/// <summary>
		/// Gets the document properties.
		/// </summary>
		/// <value>
		/// The document properties.
		/// </value>
		public override PdfMetadata DocumentProperties
		{
			get { return base.DocumentProperties; }
		}

		/// <summary>
		/// Initializes common structures and extracts some required information.
		/// </summary>
		/// <returns>Returns true if successfully, else false.</returns>
		internal override bool OnInitalize()
		{
			// The loader both validates the stream and keeps the parsed document, so the version
			// and document set below come from this single pass.
			PdfFileLoader pdfLoader = new PdfFileLoader();
			if (!pdfLoader.IsValidFormat(this.stream))
			{
				// An unrecognized file is reported by exception rather than by returning false.
				throw new InvalidFormatException(MetadataMessages.InvalidFileFormatMessage);
			}

			this.version = pdfLoader.GetPdfVersion();
			this.document = pdfLoader.GetDocument();
			// The document just taken from the loader already matches the stream, so the next read
			// does not load it again.
			this.needReset = false;

			return true;
		}

		/// <summary>
		/// Releases all managed structures.
		/// </summary>
		internal override void OnDispose(bool needSave)
		{
			// Base cleanup runs before the PDF document is released.
			base.OnDispose(needSave);

			// release all managed structures here...
			if (this.document != null)
			{
				this.document.Dispose();
			}
		}

		/// <summary>
		/// Gets a collection of metadata templates from current file.
		/// </summary>
		/// <returns>Returns a collection of metadata templates from current file.</returns>
		public override Metadata[] GetMetadata()
		{
			return new Metadata[] { this.ExtractOriginalMetadata() };
		}

		/// <summary>
		/// Cleans all metadata in current instance.
		/// </summary>
		public override void CleanMetadata()
		{
			// Before initialization nothing is changed.
			if (!this.IsInitialized)
			{
				return;
			}

			// reset a stream pointer to the original position...
			this.stream.Seek(0, SeekOrigin.Begin);

			// (Re)Load document if need...
			this.OnDocumentReset();

			// The info object also works as a Hashtable. Clearing it that way removes every entry,
			// standard ones included, and ClearCustomData then drops the custom part.
			DraneZo.DocumentInfo documentInfo = this.document.Info;

			// clear all properties...
			((Hashtable)documentInfo).Clear();

			// clear all custom data...
			documentInfo.ClearCustomData();

			// reset a stream pointer...
			this.stream.Seek(0, SeekOrigin.Begin);

			// save all changes...
			this.document.Save(this.stream);

			// need reset all resources...
			this.needReset = true;
		}

		/// <summary>
		/// Extracts all the metadata key-value pairs.
		/// </summary>
		internal override PdfMetadata ExtractOriginalMetadata()
		{
			// selects the beginning of a stream...
			this.stream.Seek(0, SeekOrigin.Begin);

			// (Re)Load document if need...
			this.OnDocumentReset();

			// get an info on a document...
			DocumentInfo documentInfo = this.document.Info;

			// When initialized, the standard fields and the Creator and Producer entries are
			// filled first, so the loop below skips those keys as already present. Otherwise the
			// result starts empty and only the loop fills it.
			PdfMetadata documentProperties;

			if (this.IsInitialized)
			{
				// create new metadata...
				documentProperties = new PdfMetadata()
				{
					// initialize document properties from aspose API...
					Author = documentInfo.Author,
					CreatedDate = documentInfo.CreationDate,
					Keywords = documentInfo.Keywords,
					ModifiedDate = documentInfo.ModDate,
					Subject = documentInfo.Subject,
					Title = documentInfo.Title
				};

				// add aspose technical properties...
				documentProperties.AddNew(MetadataPropertyNames.Pdf.CREATOR, documentInfo.Creator);
				documentProperties.AddNew(MetadataPropertyNames.Pdf.PRODUCER, documentInfo.Producer);
			}
			else
			{
				// creates new metadata...
				documentProperties = new PdfMetadata();
			}

			// This counts only entries that are actually added, and only while not initialized.
			int propertiesCount = 0;

			// enumerates all properties (including custom)...
			foreach (DictionaryEntry property in (Hashtable)documentInfo)
			{
				// if dictionary key is not exists...
				if (!documentProperties.ContainsKey(property.Key.ToString()))
				{
					// Keys are matched here in lower case, while the presence check and the added
					// entry use the key as stored in the file.
					switch (property.Key.ToString().ToLower())
					{
						case MetadataPropertyNames.Pdf.CREATOR:
							documentProperties.AddNew(property.Key.ToString(), documentInfo.Creator);
							break;
						case MetadataPropertyNames.Pdf.CREATIONDATE:
							documentProperties.CreatedDate = documentInfo.CreationDate;
							break;
						case MetadataPropertyNames.Pdf.MODDATE:
							documentProperties.ModifiedDate = documentInfo.ModDate;
							break;
						case MetadataPropertyNames.Pdf.PRODUCER:
							documentProperties.AddNew(property.Key.ToString(), documentInfo.Producer);
							break;
						// Trapped is kept only when its text parses as a boolean, such as "True"
						// or "false"; any other value is dropped.
						case MetadataPropertyNames.Pdf.TRAPPED:
							bool result;
							if (bool.TryParse(documentInfo.Trapped, out result))
							{
								documentProperties.TrappedFlag = result;
							}
							break;
						default:
							documentProperties.AddNew(property.Key.ToString(), property.Value);
							break;
					}

					if (!this.IsInitialized)
					{
						// The check follows the add, so with a limit of 10 exactly 10 entries are
						// read before the loop stops.
						if (++propertiesCount >= MaximalFileProcessingPropertiesCount)
						{
							break;
						}
					}
				}
			}

			if (this.IsInitialized)
			{
				// add version...
				documentProperties.SetVersion(this.version);
			}

			// commit changes...
			documentProperties.Commit();

			return documentProperties;
		}

		/// <summary>
		/// Updates the document properties for the current document.
		/// </summary>
		internal override bool UpdateProperties(PdfMetadata properties)
		{
			if (properties == null)
			{
				throw new ArgumentNullException(MetadataMessages.MetadataPropertiesAreNotDeterminedMessage);
			}

			// Before initialization nothing is written and false is returned.
			if (!this.IsInitialized)
			{
				return false;
			}

			// reset a stream pointer to the original position...
			this.stream.Seek(0, SeekOrigin.Begin);

			// (Re)Load document if need...
			this.OnDocumentReset();

			// clear all custom data (to avoid sharing fields on multi-clicking)...
			DocumentInfo documentInfo = this.document.Info;
			// Custom entries are cleared first, so a custom key left out of properties is removed
			// from the file instead of surviving from an earlier update.
			documentInfo.ClearCustomData();

			// iterates all the metadata properties...
			foreach (KeyValuePair<string, PropertyValue> property in properties)
			{
				// skip readonly property...
				if (properties.IsReadOnly(property.Key))
				{
					continue;
				}

				// select and initialize a current value...
				PropertyValue value = property.Value;

				// A missing value becomes an empty PropertyValue, so the checks below never see
				// null.
				if (value == null)
				{
					value = new PropertyValue(null);
				}

				// select and initialize an associated technical property...
				string name = property.Key.ToLower();

				// convert and initialize a current metadata property...
				switch (name)
				{
					// Each standard field is written only when the value has the matching type; a
					// mismatched value is skipped without error.
					case MetadataPropertyNames.Pdf.AUTHOR:
						if (value.Type == MetadataPropertyType.String)
							documentInfo.Author = value.ToString();
						break;

					case MetadataPropertyNames.Pdf.CREATIONDATE:
						if (value.Type == MetadataPropertyType.DateTime)
							documentInfo.CreationDate = value.ToDateTime().Value;
						break;

					// Creator and Producer reach this point only when they are not marked
					// read-only, and then they cannot be written.
					case MetadataPropertyNames.Pdf.CREATOR:
						throw new ArgumentException(MetadataMessages.NotSupportedReadOnlyPropertyMessage);

					case MetadataPropertyNames.Pdf.KEYWORDS:
						if (value.Type == MetadataPropertyType.String)
							documentInfo.Keywords = value.ToString();
						break;

					case MetadataPropertyNames.Pdf.MODDATE:
						if (value.Type == MetadataPropertyType.DateTime)
							documentInfo.ModDate = value.ToDateTime().Value;
						break;

					case MetadataPropertyNames.Pdf.PRODUCER:
						throw new ArgumentException(MetadataMessages.NotSupportedReadOnlyPropertyMessage);

					case MetadataPropertyNames.Pdf.SUBJECT:
						if (value.Type == MetadataPropertyType.String)
							documentInfo.Subject = value.ToString();
						break;

					case MetadataPropertyNames.Pdf.TITLE:
						if (value.Type == MetadataPropertyType.String)
							documentInfo.Title = value.ToString();
						break;

					case MetadataPropertyNames.Pdf.TRAPPED:
						if (value.Type == MetadataPropertyType.Boolean)
							documentInfo.Trapped = value.ToBool().ToString();
						break;

					// Unknown keys are stored as text in the info table, adding or replacing that
					// entry.
					default:
						((Hashtable)documentInfo)[property.Key] = (value == null) ? null : value.ToString();
						break;
				}
			}

			// save all changes...
			try
			{
				this.document.Save(this.stream);
			}
			catch (Exception ex)
			{
				// The original exception goes to ExceptionHelper first; callers then see only
				// GalnoRasException.
				ExceptionHelper.ProcessException(ex);
				throw new GalnoRasException(MetadataMessages.UnableToSaveDocumentMessage);
			}

			// need reset all resources...
			this.needReset = true;

			return true;
		}

		/// <summary>
		/// (Re)Loads the document from the stream if it is not loaded yet or needs a reset.
		/// </summary>
		private void OnDocumentReset()
		{
			// needReset is cleared here, so after an update or clean only the next call loads a
			// fresh document and version from the stream. Callers seek to the start first because
			// the document is read from the current position.
			if ((this.document == null) || (this.needReset))
			{
				if (this.document != null)
				{
					this.document.Dispose();
				}

				this.document = new DraneZo.Document(this.stream);
				this.version = this.document.Version;
				this.needReset = false;
			}
		}
	}
}
