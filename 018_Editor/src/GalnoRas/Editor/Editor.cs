using System;
using System.IO;
using GalnoRas.Editor.Cryptography;
using GalnoRas.Editor.Extensions;
using GalnoRas.Editor.Formats.Abstraction;
using GalnoRas.Editor.FormFields;
using GalnoRas.Editor.HtmlCss.Resources;
using GalnoRas.Editor.Interfaces;
using GalnoRas.Editor.Internal;
using GalnoRas.Editor.Loader;
using GalnoRas.Editor.Metadata;
using GalnoRas.Editor.Model;
using GalnoRas.Editor.Options;
using GalnoRas.Editor.Resources;
using GalnoRas.Editor.Resources.Localization;

namespace GalnoRas.Editor
{
    /// <summary>
	/// Main document representation from where all specific documents can be edited: Word, Excel, PowerPoint, Pdf, Ppt, Xls and others
	/// </summary>
    public sealed class Editor : IAuxDisposable
    {        
		private readonly string sourceFilePath;
		private Stream stream;
	    private readonly ILoadOptions loadOptions = null;
	    private readonly long initialStreamPosition;		

		private bool _disposed;
		
		private readonly OfficeDocumentHandle documentLoader;

        /// <summary>
        /// Represents an empty document
        /// </summary>
        /// <param name="format">Xml format of an empty document</param>
        public Editor(DocumentFormatBase format)
		{
			documentLoader = new OfficeDocumentHandle();
			stream = DocumentConverter.CreateEmptyDocument(format,documentLoader);
			stream.Seek(0, SeekOrigin.Begin);
			initialStreamPosition = 0;
		}

		/// <summary>
		/// Initializes a new instance of the Editor class
		/// </summary>
		/// <param name="document">document to load</param>
		public Editor(Stream document) : this(document,null)
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the Editor class loading document from the stream 
		/// </summary>
		/// <param name="document">document to load</param>
		/// <param name="loadOptions">Document loading options</param>
		public Editor(Stream document, ILoadOptions loadOptions) 
		{
			if (document is null)
			{
				throw new ArgumentNullException(EditorErrorMessages.DATA_STREAM_NULL, EditorErrorMessages.DATA_STREAM_NAME);
			}

			stream = new MemoryStream();

			try
			{
				document.CopyTo(stream);
				stream.Position = 0;
			}
			catch (Exception exc)
			{
				throw new ArgumentException(EditorErrorMessages.PASSED_STREAM_LOAD_FAILED, EditorErrorMessages.DOCUMENT_STREAM_ARG_NAME, exc);
			}

			long length;
			try
			{
				length = stream.Length;
			}
			catch (ObjectDisposedException)
			{
				throw new ArgumentException(EditorErrorMessages.STREAM_DISPOSED, EditorErrorMessages.DOCUMENT_STREAM_ARG_NAME);
			}

			if (length == 0)
			{
				throw new ArgumentException(EditorErrorMessages.STREAM_LENGTH_ZERO, EditorErrorMessages.DOCUMENT_STREAM_ARG_NAME);
			}

			if (stream.Position >= length - 1)
			{
				throw new ArgumentException(EditorErrorMessages.STREAM_POSITION_OUT_OF_RANGE, EditorErrorMessages.DOCUMENT_STREAM_ARG_NAME);
			}

			if (!stream.CanRead)
			{
				throw new ArgumentException(EditorErrorMessages.STREAM_CANT_READ, EditorErrorMessages.DOCUMENT_STREAM_ARG_NAME);
			}
			initialStreamPosition = stream.Position;
			sourceFilePath = null;
			if (loadOptions != null)
				this.loadOptions = loadOptions;
			documentLoader = new OfficeDocumentHandle();

		}

		/// <summary>
		/// Initializes a new instance of the Editor class
		/// </summary>
		/// <param name="filePath">The path to the file</param>
		/// <param name="loadOptions">Document Loading options</param>
		public Editor(string filePath, ILoadOptions loadOptions)
		{
			if (string.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentException(EditorErrorMessages.EMPTY_FILE_PATH, nameof(filePath));
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(EditorErrorMessages.FILE_NOT_FOUND_IN_PATH + filePath + $"{ExceptionConstants.DotWithLinebreaks}{ExceptionConstants.PathExceptionDescription}");
			}
			stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.Asynchronous);
			initialStreamPosition = 0;
			sourceFilePath = filePath;

			if (loadOptions != null)
				this.loadOptions = loadOptions;
			documentLoader = new OfficeDocumentHandle();
		}

		/// <summary>
		/// Initializes a new instance of the Editor class
		/// </summary>
		/// <param name="filePath">The path to the file</param>
		public Editor(string filePath) : this(filePath,null)
		{
			
		}

	    /// <summary>
	    /// Set stream to initial position 
	    /// </summary>
	    private void ResetStreamPosition()
	    {
		    if (stream != null && 
		        stream.Position != initialStreamPosition && 
		        stream.CanSeek)
		    {
			    stream.Position = initialStreamPosition;
		    }
	    }

	    private static bool IsPathValid(string path)
	    {
		    return !StringUtil.IsNullOrEmpty(path)        &&
		           path.IndexOfAny(Path.GetInvalidPathChars()) == -1 &&
		           Path.IsPathRooted(path)                  &&
		           !Path.GetPathRoot(path).Equals(Path.DirectorySeparatorChar.ToString(), System.StringComparison.Ordinal);
	    }		

		/// <summary>
		/// Gets form field manager for current document. <br/>
		/// Form field can be added in current document using <see cref="FormFieldManager.NewTextInput"/> method.
		/// <br/>
		/// Form filed update example:
		/// <code>
		/// <![CDATA[
		///  using (Editor editor = new Editor(inputPath)) {
		///	 	FormFieldManager formFieldManager = editor.FormFieldManager;
		///	 	FormFieldTextInput tempField = formFieldManager.NewTextInput();
		///	 	tempField.Title = "Title";
		///	 	tempField.Tooltip = "This is tooltip";
		///	 	tempField.Text = "This is my new text";
		///	 	formFieldManager.Add(tempField);
		///
		///	 	Console.WriteLine($"Total Form Fields : {formFieldManager.Count}");
		/// 	formFieldManager.RemoveAll();
		/// 	Console.WriteLine($"Total Form Fields : {formFieldManager.Count}");
		///
		///	 	editor.Save(outputPath);
		///  }
		/// ]]>
		/// </code>
		/// </summary>
		public FormFieldManager FormFieldManager
		{
			get
			{
				return documentLoader.CreateFormFieldManager(this);
			}
		}

		/// <summary>
		/// Edit document and create  <see cref="EditableDocument" /> instance for editing.
		/// </summary>
		/// <param name="editOptions">
		/// Edit document options.
		/// </param>
		/// <returns>
		/// Instance of <see cref="EditableDocument" />.
		/// </returns>
		public EditableDocument Edit(IEditOptions editOptions)
		{
			return documentLoader.Load(this, editOptions, null);
		}

		/// <summary>
		/// Edit document and create  <see cref="EditableDocument" /> instance for editing.
		/// </summary>
		/// <returns>
		/// An instance of <see cref="EditableDocument" />.
		/// </returns>
		public EditableDocument Edit()
		{
			return documentLoader.Load(this, null, null);
		}

		/// <summary>
		/// Save edited document to stream with specified options
		/// </summary>
		/// <param name="inputDocument">
		/// Edited document <see cref="EditableDocument"/>
		/// </param>
		/// <param name="outputDocument">
		/// The document to save.
		/// </param>
		/// <param name="saveOptions">
		/// Save options.
		/// </param>
		public void Save(EditableDocument inputDocument, Stream outputDocument, ISaveOptions saveOptions)
		{
			documentLoader.Save(this, outputDocument, inputDocument, saveOptions, null);
		}

		/// <summary>
		/// Save edited document to file with specified options
		/// </summary>
		/// <param name="inputDocument">
		/// Edited document <see cref="EditableDocument"/>
		/// </param>
		/// <param name="filePath">
		/// Document save path.
		/// </param>
		/// <param name="saveOptions">
		/// Save options
		/// </param>
		public void Save(EditableDocument inputDocument, string filePath, ISaveOptions saveOptions)
		{
			documentLoader.Save(this, filePath, inputDocument, saveOptions, null);
		}
		
		/// <summary>
		/// Save edited document to file
		/// </summary>
		/// <param name="inputDocument">
		/// Edited document <see cref="EditableDocument"/>
		/// </param>
		/// <param name="filePath">
		/// Document save path.
		/// </param>
		public void Save(EditableDocument inputDocument, string filePath)
		{
			documentLoader.Save(this, filePath, inputDocument, null, null);
		}
		
		/// <summary>
		/// Save document to stream with specified options
		/// </summary>
		/// <param name="outputDocument">
		/// The document to save.
		/// </param>
		/// <param name="saveOptions">
		/// Word save options.
		/// </param>
		/// <returns>
		/// Result copy of the editor stream
		/// </returns>
		public Stream Save(Stream outputDocument, WordProcessingSaveOptions saveOptions)
		{
			return documentLoader.Save(this, outputDocument, null, saveOptions, null);
		}
		
		/// <summary>
		/// Save document to stream
		/// </summary>
		/// <param name="outputDocument">
		/// The document to save.
		/// </param>
		/// <returns>
		/// Result copy of the editor stream
		/// </returns>
		public Stream Save(Stream outputDocument)
		{
			return documentLoader.Save(this, outputDocument, null, null, null);
		}
		
		/// <summary>
		/// Gets document related information
		/// </summary>
		/// <param name="password">
		/// Initial document password
		/// </param>
		/// <returns></returns>
		public IDocumentInfo GetDocumentInfo(string password)
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(EditorErrorMessages.EDITOR_ALREADY_DISPOSED);
			}
			
			if (String.IsNullOrEmpty(password) && loadOptions != null)
			{
				password = loadOptions.Password;
			}

			try
			{
				return DocumentInfoReader.GetDocumentInfo(stream, password, documentLoader, null);
			}
			finally
			{
				ResetStreamPosition();
			}
		}

		/// <summary>
		/// Dispose the instance.
		/// </summary>
		public void Dispose()
		{
			if (_disposed)
			{
				return;
			}

			if (sourceFilePath != null && stream != null)
			{
				stream.Dispose();
				stream = null;
			}

			documentLoader.Dispose();
			_disposed = true;
			EventHandler eventHandler = this.disposed;
			if (eventHandler == null)
			{
				return;
			}
			eventHandler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Gets a value indicating whether this instance has been disposed.
		/// </summary>
		public bool IsDisposed { get => _disposed; }
		private EventHandler disposed;
		/// <summary>
		/// Be aware that this event delegate won't be called in the case of the <see cref="M:System.Object.Finalize" /> being invoked, i.e. this event is raised whenever we Dispose explicitly or on the usage of a <i>using</i> statement.
		/// </summary>
		public event EventHandler Disposed
		{
			add
			{
				EventHandler eventHandler = disposed;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref disposed, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
			remove
			{
				EventHandler eventHandler = disposed;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref disposed, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
		}
    }
}
