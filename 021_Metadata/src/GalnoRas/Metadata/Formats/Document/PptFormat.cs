/*
 * Reads, rewrites and clears the metadata of PPT and PPTX presentations through Aspose.Slides.
 * OnInitalize validates the stream and records its load format. GetPresentation then loads a
 * Presentation from the start of the stream and keeps reusing it until needReset is set.
 * ExtractOriginalMetadata copies standard and custom document properties into a PptMetadata, while
 * UpdateProperties and CleanMetadata change the loaded presentation. OnDocumentSave writes the
 * presentation to a temporary file and replaces the stream with a copy of it. Each write ends by
 * setting needReset, so the next read loads the presentation again from the new stream.
 */
namespace GalnoRas.Metadata.Formats.Document
{
	using GalnoRas.Metadata.Common;
	using GalnoRas.Metadata.Exceptions;
	using GalnoRas.Metadata.Formats.Document.Ppt;
	using GalnoRas.Metadata.MetadataProperties;
	using GalnoRas.Metadata.Standards.Ppt;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Aspose.Slides;
	using Aspose.Slides.Export;

	/// <summary>
	/// Represents the PPT file format.
	/// </summary>
	public sealed partial class PptFormat : DocumentFormat<PptMetadata, PptMetadataProperty>
	{
		/// <summary>
		/// Set in OnInitalize. GetPresentation and OnDocumentSave both read it, so it must exist
		/// before any load or save.
		/// </summary>
		private FormatInfo formatInfo;

		/// <summary>
		/// Cached presentation shared by every read and write. GetPresentation hands it back until
		/// needReset is set. It is disposed when it is replaced and in OnDispose.
		/// </summary>
		private Presentation presentation;

		/// <summary>
		/// Gets the file type.
		/// </summary>
		/// <value>
		/// The file type.
		/// </value>
		public override DocumentType Type
		{
			get { return DocumentType.Ppt; }
		}

		/// <summary>
		/// Gets the presentation document properties.
		/// </summary>
		/// <value>
		/// The document properties.
		/// </value>
		public override PptMetadata DocumentProperties
		{
			get { return base.DocumentProperties; }
		}

		/// <summary>
		/// Initializes common structures and extracts some required information.
		/// </summary>
		/// <returns>Returns true if successfully, else false.</returns>
		internal override bool OnInitalize()
		{
			// An invalid stream throws here and never reaches the format check below.
			PptFileChecker checker = new PptFileChecker();
			if (!checker.IsValidFormat(this.stream))
			{
				throw new InvalidFormatException(MetadataMessages.InvalidFileFormatMessage);
			}

			FormatInfo formatInfo = new FormatInfo();
			formatInfo.LoadFormat = checker.GetLoadFormat();
			this.formatInfo = formatInfo;

			// Only Pptx and Ppt load formats count as initialized. Any other format the checker
			// reports makes this return false.
			switch (this.formatInfo.LoadFormat)
			{
				case LoadFormat.Pptx:
					return true;
				case LoadFormat.Ppt:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Releases all managed structures.
		/// </summary>
		internal override void OnDispose(bool needSave)
		{
			base.OnDispose(needSave);

			// release all managed structures here...
			if (this.presentation != null)
			{
				this.presentation.Dispose();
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
			if (!this.IsInitialized)
			{
				return;
			}

			// Loads the presentation, or reuses the cached one if no write has happened since it
			// was loaded.
			this.presentation = this.GetPresentation(this.stream, this.formatInfo.LoadFormat);

			IDocumentProperties documentProperties = this.presentation.DocumentProperties;

			// clear all custom properties...
			int countCustomProperties = documentProperties.CountOfCustomProperties;

			// Removes from the last index down to zero, so removing by name never shifts an index
			// still to be visited. With three custom properties, indices 2, 1 and 0 are taken in
			// that order. Only custom properties are removed; standard ones keep their values.
			for (int index = countCustomProperties - 1; index >= 0; index--)
			{
				string name = documentProperties.GetCustomPropertyName(index);
				documentProperties.RemoveCustomProperty(name);
			}

			// Saving replaces the stream. needReset is then set so the next read loads from the
			// new content rather than the cached presentation.
			this.OnDocumentSave();

			// need reset all resources...
			this.needReset = true;
		}
		
		/// <summary>
		/// Extracts all the metadata key-value pairs.
		/// </summary>
		internal override PptMetadata ExtractOriginalMetadata()
		{
			// Returns the metadata built by the last extraction when one exists and no update or
			// clean has set needReset since.
			if ((this.prs != null) && (!this.needReset))
			{
				return this.prs;
			}

			this.presentation = GetPresentation(this.stream, this.formatInfo.LoadFormat);
			DocumentProperties documentProperties = (DocumentProperties)this.presentation.DocumentProperties;

			// Takes a snapshot of the 22 standard properties as name-to-value pairs. They are
			// added below with true as the third argument; custom properties are added with false.
			Dictionary<string, object> standardPropertyValues = new Dictionary<string, object>()
			{
				{ MetadataPropertyNames.Ppt.AUTHOR, documentProperties.Author },
				{ MetadataPropertyNames.Ppt.APPVERSION, documentProperties.AppVersion },
				{ MetadataPropertyNames.Ppt.APPLICATIONTEMPLATE, documentProperties.ApplicationTemplate },
				{ MetadataPropertyNames.Ppt.CATEGORY, documentProperties.Category },
				{ MetadataPropertyNames.Ppt.COMMENTS, documentProperties.Comments },
				{ MetadataPropertyNames.Ppt.COMPANY, documentProperties.Company },
				{ MetadataPropertyNames.Ppt.CONTENTSTATUS, documentProperties.ContentStatus },
				{ MetadataPropertyNames.Ppt.CONTENTTYPE, documentProperties.ContentType },
				{ MetadataPropertyNames.Ppt.CREATEDTIME, documentProperties.CreatedTime },
				{ MetadataPropertyNames.Ppt.HYPERLINKBASE, documentProperties.HyperlinkBase },
				{ MetadataPropertyNames.Ppt.KEYWORDS, documentProperties.Keywords },
				{ MetadataPropertyNames.Ppt.LASTPRINTED, documentProperties.LastPrinted },
				{ MetadataPropertyNames.Ppt.LASTSAVEDBY, documentProperties.LastSavedBy },
				{ MetadataPropertyNames.Ppt.LASTSAVEDTIME, documentProperties.LastSavedTime },
				{ MetadataPropertyNames.Ppt.MANAGER, documentProperties.Manager },
				{ MetadataPropertyNames.Ppt.NAMEOFAPPLICATION, documentProperties.NameOfApplication },
				{ MetadataPropertyNames.Ppt.PRESENTATIONFORMAT, documentProperties.PresentationFormat },
				{ MetadataPropertyNames.Ppt.REVISIONNUMBER, documentProperties.RevisionNumber },
				{ MetadataPropertyNames.Ppt.SHAREDDOC, documentProperties.SharedDoc },
				{ MetadataPropertyNames.Ppt.SUBJECT, documentProperties.Subject },
				{ MetadataPropertyNames.Ppt.TITLE, documentProperties.Title },
				{ MetadataPropertyNames.Ppt.TOTALEDITINGTIME, documentProperties.TotalEditingTime }
			};

			int counter = 0;
			PptMetadata properties = new PptMetadata();

			// extract all standard properties...
			foreach (KeyValuePair<string, object> property in standardPropertyValues)
			{
				// maximum limit for free version...
				if ((!this.IsInitialized) && (counter >= MaximalFileProcessingPropertiesCount))
				{
					break;
				}

				properties.AddNew(property.Key, property.Value, true);

				counter++;
			}

			// extract all custom properties...
			for (int index = 0; index < documentProperties.CountOfCustomProperties; index++)
			{
				// maximum limit for free version...
				if ((!this.IsInitialized) && (counter >= MaximalFileProcessingPropertiesCount))
				{
					break;
				}

				string propertyName = documentProperties.GetCustomPropertyName(index);

				// A custom name that is already present, such as one matching a standard name, is
				// not added again. It still counts toward the limit below.
				if ((properties[propertyName] == null))
				{
					object propertyValue = GetCustomDocumentPropertyValue(documentProperties, propertyName);

					properties.AddNew(propertyName, propertyValue, false);
				}

				counter++;
			}

			// Stores the result so the next call can return it directly until needReset is set.
			this.prs = properties;
			properties.Commit();

			return properties;
		}

		/// <summary>
		/// Updates the document properties for the current document.
		/// </summary>
		internal override bool UpdateProperties(PptMetadata properties)
		{
			if (properties == null)
			{
				throw new ArgumentNullException(MetadataMessages.MetadataPropertiesAreNotDeterminedMessage);
			}

			if (!this.IsInitialized)
			{
				return false;
			}

			// Clears every custom property first. Custom properties missing from the given
			// metadata are dropped from the file, and the rest are written again below.
			this.presentation = this.GetPresentation(this.stream, this.formatInfo.LoadFormat);
			IDocumentProperties documentProperties = this.presentation.DocumentProperties;
			documentProperties.ClearCustomProperties();

			foreach (KeyValuePair<string, PropertyValue> property in properties)
			{
				if (properties.IsReadOnly(property.Key))
				{
					continue;
				}

				PropertyValue value = property.Value;

				// A null value is treated as an empty string so the conversions and type checks
				// below have something to work on.
				if (value == null)
				{
					value = new PropertyValue(string.Empty);
				}

				// Every conversion is taken up front. Each branch below uses only the one that
				// matches the value's Type.
				bool? vBool = value.ToBool();
				DateTime? vDate = value.ToDateTime();
				double? vDouble = value.ToDouble();
				int? vInt = value.ToInt();
				TimeSpan? vSpan = value.ToTimeSpan();

				// Standard names are assigned to the typed document properties. A value whose Type
				// does not match is ignored without error: a String given for CreatedTime leaves
				// CreatedTime unchanged.
				if (PptPropertyHelper.IsStandardProperty(property.Key))
				{
					switch (property.Key.ToLower())
					{
						// Writing AppVersion throws GalnoRasException, and writing
						// NameOfApplication throws ArgumentException. Either way the loop stops
						// before OnDocumentSave, so nothing is saved to the stream.
						case MetadataPropertyNames.Ppt.APPVERSION:
							throw new GalnoRasException(MetadataMessages.NotSupportedReadOnlyPropertyMessage);
						case MetadataPropertyNames.Ppt.APPLICATIONTEMPLATE:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.ApplicationTemplate = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.AUTHOR:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.Author = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.CATEGORY:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.Category = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.COMMENTS:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.Comments = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.COMPANY:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.Company = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.CONTENTSTATUS:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.ContentStatus = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.CONTENTTYPE:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.ContentType = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.CREATEDTIME:
							if ((value.Type == MetadataPropertyType.DateTime) && (vDate.HasValue))
								documentProperties.CreatedTime = vDate.Value;
							break;
						case MetadataPropertyNames.Ppt.HYPERLINKBASE:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.HyperlinkBase = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.KEYWORDS:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.Keywords = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.LASTPRINTED:
							if ((value.Type == MetadataPropertyType.DateTime) && (vDate.HasValue))
								documentProperties.LastPrinted = vDate.Value;
							break;
						case MetadataPropertyNames.Ppt.LASTSAVEDBY:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.LastSavedBy = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.LASTSAVEDTIME:
							if ((value.Type == MetadataPropertyType.DateTime) && (vDate.HasValue))
								documentProperties.LastSavedTime = vDate.Value;
							break;
						case MetadataPropertyNames.Ppt.MANAGER:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.Manager = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.NAMEOFAPPLICATION:
							throw new ArgumentException(MetadataMessages.NotSupportedReadOnlyPropertyMessage);
						case MetadataPropertyNames.Ppt.PRESENTATIONFORMAT:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.PresentationFormat = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.REVISIONNUMBER:
							if ((value.Type == MetadataPropertyType.Integer) && (vInt.HasValue))
								documentProperties.RevisionNumber = vInt.Value;
							break;
						case MetadataPropertyNames.Ppt.SHAREDDOC:
							if ((value.Type == MetadataPropertyType.Boolean) && (vBool.HasValue))
								documentProperties.SharedDoc = vBool.Value;
							break;
						case MetadataPropertyNames.Ppt.SUBJECT:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.Subject = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.TITLE:
							if (value.Type == MetadataPropertyType.String)
								documentProperties.Title = value.ToString();
							break;
						case MetadataPropertyNames.Ppt.TOTALEDITINGTIME:
							if ((value.Type == MetadataPropertyType.TimeSpan) && (vSpan.HasValue))
								documentProperties.TotalEditingTime = vSpan.Value;
							break;
					}
				}
				else
				{
					// Any name that is not standard becomes a custom property, stored according to
					// the value's Type.
					switch (value.Type)
					{
						case MetadataPropertyType.Boolean:
							documentProperties.SetCustomPropertyValue(property.Key, vBool.Value);
							break;
						case MetadataPropertyType.DateTime:
							documentProperties.SetCustomPropertyValue(property.Key, vDate.Value);
							break;
						case MetadataPropertyType.TimeSpan:
							if (value.Type == MetadataPropertyType.TimeSpan)
							{
								// A TimeSpan is stored as a date: the current local time plus the
								// span. A two-hour span written at 10:00 is stored as 12:00 that
								// day.
								DateTime startTime = DateTime.Now;
								DateTime endTime = startTime.Add(vSpan.Value);

								documentProperties.SetCustomPropertyValue(property.Key, endTime);
							}
							else if (value.Type == MetadataPropertyType.DateTime)
							{
								documentProperties.SetCustomPropertyValue(property.Key, vDate.Value);
							}
							break;
						case MetadataPropertyType.Double:
							documentProperties.SetCustomPropertyValue(property.Key, vDouble.Value);
							break;
						case MetadataPropertyType.Integer:
							documentProperties.SetCustomPropertyValue(property.Key, vInt.Value);
							break;
						case MetadataPropertyType.String:
							documentProperties.SetCustomPropertyValue(property.Key, value.ToString());
							break;
						// Types not handled above are stored as their string form.
						default:
							documentProperties.SetCustomPropertyValue(property.Key, (value == null) ? null : value.ToString());
							break;
					}
				}
			}

			// Saves only after every property is applied, then marks resources for reload.
			this.OnDocumentSave();

			// need reset all resources...
			this.needReset = true;

			return true;
		}

		/// <summary>
		/// Obtains a presentation document from the specified stream.
		/// </summary>
		internal Presentation GetPresentation(Stream stream, LoadFormat format)
		{
			// Reuses the loaded presentation unless a write has set needReset.
			if ((this.presentation != null) && (!this.needReset))
			{
				return this.presentation;
			}

			// A null stream throws. Otherwise the stream is rewound, because the presentation is
			// read from its current position.
			if (stream == null)
			{
				throw new ArgumentNullException(MetadataMessages.InputStreamIDeterminedMessage);
			}
			else
			{
				// selects the beginning of a stream...
				stream.Seek(0, SeekOrigin.Begin);
			}

			LoadOptions loadOptions = new LoadOptions(format);

			try
			{
				// The old presentation is disposed only after the new one has loaded. If loading
				// throws, the exception goes to ExceptionHelper, null is returned and the cached
				// field keeps its previous value.
				Presentation loaded = new Presentation(stream, loadOptions);
				if (this.presentation != null)
				{
					this.presentation.Dispose();
				}

				return this.presentation = loaded;
			}
			catch (Exception ex)
			{
				ExceptionHelper.ProcessException(ex);

				return null;
			}
		}

		/// <summary>
		/// Gets a value from a specified custom <paramref name="propertyName"/> property.
		/// </summary>
		internal object GetCustomDocumentPropertyValue(DocumentProperties documentProperties, string propertyName)
		{
			// Throws on a null or empty name. It reads the indexer only to learn the value's
			// runtime type, then calls the matching typed GetCustomPropertyValue. A Single is
			// widened to double; any other type gives null.
			object result = null;

			if (String.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException(MetadataMessages.PropertyNameIsNotSpecifiedMessage);
			}

			object value = documentProperties[propertyName];

			// depending on type, it's needed different methods...
			if (value is string)
			{
				string strValue;
				documentProperties.GetCustomPropertyValue(propertyName, out strValue);

				result = strValue;
			}
			else if (value is int)
			{
				int intValue;
				documentProperties.GetCustomPropertyValue(propertyName, out intValue);

				result = intValue;
			}
			else if (value is double)
			{
				double vDouble;
				documentProperties.GetCustomPropertyValue(propertyName, out vDouble);

				result = vDouble;
			}
			else if (value is Single)
			{
				Single vSingle;
				documentProperties.GetCustomPropertyValue(propertyName, out vSingle);
				double vDouble = (double)vSingle;

				result = vDouble;
			}
			else if (value is DateTime)
			{
				DateTime dt;
				documentProperties.GetCustomPropertyValue(propertyName, out dt);

				result = dt;
			}
			else if (value is bool)
			{
				bool vBool;
				documentProperties.GetCustomPropertyValue(propertyName, out vBool);

				result = vBool;
			}

			return result;
		}

		/// <summary>
		/// Saves the presentation through a temporary file and reloads the main stream from it.
		/// </summary>
		private void OnDocumentSave()
		{
			// The lower-cased save format name serves as the file extension.
			// TemporaryFilesTemplate is filled with the temp directory, a new Guid and that
			// extension.
			SaveFormat saveFormat = this.formatInfo.GetSaveFormat();
			string extension = saveFormat.ToString().ToLower();

			string outputFileFullName = String.Format(TemporaryFilesTemplate, Path.GetTempPath(), Guid.NewGuid(), extension);
			
			// at first, remove if exists...
			FileHelper.RemoveFile(outputFileFullName);

			try
			{
				this.presentation.Save(outputFileFullName, saveFormat);
			}
			catch (Exception ex)
			{
				// Save errors go to ExceptionHelper and are then rethrown as GalnoRasException,
				// with the original kept as the inner exception.
				ExceptionHelper.ProcessException(ex);
				// On a failed save, the partly written temporary file is removed before the
				// wrapped exception is thrown.
				FileHelper.RemoveFile(outputFileFullName);
				throw new GalnoRasException(MetadataMessages.UnableToSaveDocumentMessage, ex);
			}

			// need store all changes in a main stream...
			using (FileStream dataStream = File.Open(outputFileFullName, FileMode.Open))
			{
				// The stream is replaced by a copy of the saved file. The using block closes the
				// file before it is deleted below.
				this.stream = FileHelper.GetStreamCopy(dataStream);
			}

			// finally, remove an old temporary file...
			FileHelper.RemoveFile(outputFileFullName);
		}

		/// <summary>
		/// Holds the load format of the current presentation.
		/// </summary>
		internal sealed partial class FormatInfo
		{
			/// <summary>
			/// Set once in OnInitalize from the checker's result, and read on every load.
			/// </summary>
			private LoadFormat loadFormat;

			/// <summary>
			/// Gets or sets the load format.
			/// </summary>
			internal LoadFormat LoadFormat
			{
				get { return this.loadFormat; }
				set { this.loadFormat = value; }
			}
		}
	}
}
