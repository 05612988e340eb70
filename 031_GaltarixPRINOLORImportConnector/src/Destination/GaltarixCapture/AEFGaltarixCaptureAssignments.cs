/*
 * Records, for each message attachment, its file path and the capture folder and document it is
 * assigned to, and deletes the files afterwards. Attachment2DocAssignments owns a list of
 * Attachment2DocAssignment entries. AddAttachment creates an entry, and AddOriginal, AddEml and
 * AddMsg later attach extra file paths to the entry whose message and attachment are the very same
 * objects. The Build methods turn the entries into a string of quoted file paths, skipping
 * messages in either retry-queue overflow status. Each entry's Dispose deletes whichever of its
 * files exist; the collection itself never calls Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Galtarix.AscentCaptureModule;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Guid = System.Guid;
using Message = Galtarix.PRINOLOR.ImportConnector.Messages.Message;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture
{
	public class Attachment2DocAssignment : IDisposable
	{
		/// <summary>
		/// Public fields are read and rewritten by Attachment2DocAssignments directly.
		/// BuildAttachmentGuidList may replace _sAttFilePath with the renamed file's path.
		/// </summary>
		public Message _message;
		public Attachment _attachment;
		public String _sAttFilePath;
		public String _sOrigFilePath;
		public String _sEmlFilePath;
        public String _sMsgFilePath;
        public bool _bIsTempFile;
		public bool _bIsGuidName;
		public bool _bQC;
		public bool _move2Document;

		// capture folder and document objects associated with the attachment
		private Folder _folder;
		private Document _document;

        //gets the logger instance in which loggings are being made        
        private readonly ILogger _logger = LogRegistry.GetLoggerInstance();

		private const int RETRY_TIME_MILISECONDS = 5000;
		private const int RETRY_MAX_TIMES = 5;

		/// <summary>
		/// Empty entry with null paths and no folder or document; GetDocumentInfo hands one out for
		/// an index past the end.
		/// </summary>
		public Attachment2DocAssignment()
		{
            _message = null;
			_attachment = null;
			_sAttFilePath = null;
			_sOrigFilePath = null;
            _sEmlFilePath = null;
            _sMsgFilePath = null;
            _bIsTempFile = false;
			_bIsGuidName = false;
			_folder = null;
			_document = null;
			_move2Document = false;
			_bQC = false;
		}

		/// <summary>
		/// The original, EML and MSG paths start empty and are set only through the matching Add
		/// methods of the collection, so Dispose skips them until then.
		/// </summary>
		public Attachment2DocAssignment(Message message, Attachment attachment, String sAttFilePath, bool bIsTempFile, bool bIsGuidName, Folder folder, Document document, bool move2Document, bool bQC)
		{
            _message = message;
			_attachment = attachment;
			_sAttFilePath = sAttFilePath;
			_sOrigFilePath = String.Empty;
            _sEmlFilePath = String.Empty;
            _sMsgFilePath = String.Empty;

            _bIsTempFile = bIsTempFile;
			_bIsGuidName = bIsGuidName;
			_folder = folder;
			_document = document;
			_move2Document = move2Document;
			_bQC = bQC;
		}

		/// <summary>
		/// Each of the four paths is checked with File.Exists, which is false for null or empty
		/// paths, then deleted through RetryHelper.Do with the retry interval and count constants.
		/// An exception escaping the retries is logged and the remaining files are still tried.
		/// Deletion does not depend on _bIsTempFile.
		/// </summary>
		public void Dispose()
		{
			if (File.Exists(_sAttFilePath))
			{
                _logger.LogInfo(GetType(), "Trying to delete temp file " + _sAttFilePath);
				try
				{
					RetryHelper.Do(delegate { File.Delete(_sAttFilePath); }, TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);
				}
				catch (Exception ex)
				{
					_logger.LogError(GetType(), "FAILED to delete temp file " + _sAttFilePath, ex);
				}
				_logger.LogInfo(GetType(),"Successfully deleted temp file " + _sAttFilePath);
			}

			if (File.Exists(_sEmlFilePath))
			{
                _logger.LogInfo(GetType(), "Trying to delete temp file " + _sEmlFilePath);
                try
				{
					RetryHelper.Do(delegate { File.Delete(_sEmlFilePath); }, TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);
				}
				catch (Exception ex)
				{
					_logger.LogError(GetType(), "FAILED to delete temp file " + _sEmlFilePath, ex);
				}
				_logger.LogInfo(GetType(),"Successfully deleted temp file " + _sEmlFilePath);
			}

            if (File.Exists(_sMsgFilePath))
            {
                _logger.LogInfo(GetType(), "Trying to delete temp file " + _sMsgFilePath);
                try
                {
                    RetryHelper.Do(delegate { File.Delete(_sMsgFilePath); }, TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);
                }
                catch (Exception ex)
                {
                    _logger.LogError(GetType(), "FAILED to delete temp file " + _sMsgFilePath, ex);
                }
                _logger.LogInfo(GetType(), "Successfully deleted temp file " + _sMsgFilePath);
            }

			if (File.Exists(_sOrigFilePath))
			{
                _logger.LogInfo(GetType(), "Trying to delete temp file " + _sOrigFilePath);
                try
				{
					RetryHelper.Do(delegate { File.Delete(_sOrigFilePath); }, TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);
				}
				catch (Exception ex)
				{
					_logger.LogError(GetType(), "FAILED to delete temp file " + _sOrigFilePath, ex);
				}
                _logger.LogInfo(GetType(), "Successfully deleted temp file " + _sOrigFilePath);
			}
        }

		/// <summary>
		/// ReleaseDocuments sets this to null.
		/// </summary>
		public Folder KCFolder
		{
			get { return _folder; }
			set { _folder = value; }
		}

		public Document KCDocument
		{
			get { return _document; }
			set { _document = value; }
		}
	}

	public class Attachment2DocAssignments
	{
		private List<Attachment2DocAssignment> _att2Doc;
		private List<String> _originalsSkipped;
        //gets the logger instance in which loggings are being made        
        private readonly ILogger _logger = LogRegistry.GetLoggerInstance();

		public Attachment2DocAssignments()
		{
			_att2Doc = new List<Attachment2DocAssignment>();
			_originalsSkipped = new List<string>();
		}

		public void AddAttachment(Message message, Attachment attachment, String sFilePath, bool bIsTempFile, bool bIsGuidName, Folder folder, Document document, bool move2Document, bool bQC)
		{
			_att2Doc.Add(new Attachment2DocAssignment(message,attachment, sFilePath, bIsTempFile, bIsGuidName, folder, document, move2Document, bQC));
		}

		public void AddOriginal(Message message, Attachment attachment, String sOrigFilePath)
		{
			// Matches by reference identity of both the message and the attachment, not by value.
			// With no match the path is silently dropped, and with several matches only the first
			// entry is updated.
			Attachment2DocAssignment att2DocInfo = _att2Doc.Find(delegate(Attachment2DocAssignment attInf) { return ReferenceEquals(attInf._attachment, attachment) && ReferenceEquals(attInf._message, message); });

			if (att2DocInfo != null)
			{
				att2DocInfo._sOrigFilePath = sOrigFilePath;
			}
		}

        public void AddEml(Message message, Attachment attachment, String sEmlFilePath)
        {
            Attachment2DocAssignment att2DocInfo = _att2Doc.Find(delegate(Attachment2DocAssignment attInf) { return ReferenceEquals(attInf._attachment, attachment) && ReferenceEquals(attInf._message, message); });

            if (att2DocInfo != null)
            {
                att2DocInfo._sEmlFilePath = sEmlFilePath;
            }
        }

        public void AddMsg(Message message, Attachment attachment, String sMsgFilePath)
        {
            Attachment2DocAssignment att2DocInfo = _att2Doc.Find(delegate(Attachment2DocAssignment attInf) { return ReferenceEquals(attInf._attachment, attachment) && ReferenceEquals(attInf._message, message); });

            if (att2DocInfo != null)
            {
                att2DocInfo._sMsgFilePath = sMsgFilePath;
            }
        }

        public bool IsFilePathUnique(String sFilePath)
		{
			// An exact, case-sensitive comparison with every entry's attachment path, so paths
			// that differ only in letter case count as unique.
			return !_att2Doc.Exists(delegate(Attachment2DocAssignment attInfo) { return attInfo._sAttFilePath.Equals(sFilePath); });
		}

		public List<Attachment2DocAssignment> GetAssignments()
		{
			// Returns the internal list, not a copy, so callers that add or remove entries change
			// this collection.
			return _att2Doc;
		}

		// use index
		public Attachment2DocAssignment GetDocumentInfo(int index)
		{
			// Example: with three entries, index 3 or more returns a new empty entry. A negative
			// index passes this check and makes the list indexer throw
			// ArgumentOutOfRangeException.
			if (_att2Doc.Count > index)
			{
				return _att2Doc[index]; // found object

			}
			else
			{
				// return empty document info object
				return new Attachment2DocAssignment();
			}
		}

		public String BuildAttachmentList()
		{
			StringBuilder sAttachments = new StringBuilder();
			foreach (Attachment2DocAssignment att2DocInfo in _att2Doc)
			{
                // Entries whose message is in either retry-queue overflow state are left out
                // entirely.
                switch (att2DocInfo._message.ConfirmStatus)
                {
                    case (eMessageStatus.CONFIRM_RETRYQ_OVERFLOW):
                    case (eMessageStatus.NOT_CONFIRM_RETRYQ_OVERFLOW):
                        break;
                    default:
                        // Paths are appended without separators, each in double quotes and
                        // followed by QC when flagged. Entries a.pdf (QC) and b.tif give
                        // "a.pdf"QC"b.tif".
                        sAttachments.Append("\"");
                        sAttachments.Append(att2DocInfo._sAttFilePath);
                        sAttachments.Append("\"");

                        if (att2DocInfo._bQC)
                            sAttachments.Append("QC");
                        break;
                }
            }

			return sAttachments.ToString();
		}


		public String BuildAttachmentGuidList()
		{
			StringBuilder sAttachments = new StringBuilder();

			// Renaming happens only when at least one entry is not GUID-named; if all are, the
			// result is empty and no file is touched. When it does happen, every non-overflow
			// entry is renamed, GUID-named ones included.
			if (_att2Doc.FindAll(delegate(Attachment2DocAssignment attInfo) { return attInfo._bIsGuidName; }).Count < _att2Doc.Count)
			{
				foreach (Attachment2DocAssignment att2DocInfo in _att2Doc)
				{
                    switch (att2DocInfo._message.ConfirmStatus)
                    {
                        case eMessageStatus.CONFIRM_RETRYQ_OVERFLOW:
                        case eMessageStatus.NOT_CONFIRM_RETRYQ_OVERFLOW:
                            break;

                        default:
                            sAttachments.Append("\"");

                            String sChangedName = Path.GetFileName(att2DocInfo._sAttFilePath);
                            String sPath = Path.GetDirectoryName(att2DocInfo._sAttFilePath);
                            String sExt = Path.GetExtension(att2DocInfo._sAttFilePath);

                            // The new name is a fresh GUID plus the old extension in the same
                            // folder, so C:\t\inv.pdf becomes C:\t\<guid>.pdf.
                            String sNewExportFileName = System.IO.Path.Combine(sPath, (Guid.NewGuid().ToString() + sExt));

                            // Replace the file name that will be used in the XML to GUID
                            System.IO.File.Copy(att2DocInfo._sAttFilePath, sNewExportFileName);
                            // The rename is a copy followed by a delete. A failure in either
                            // throws out of the method and leaves earlier entries already renamed.
                            System.IO.File.Delete(att2DocInfo._sAttFilePath);

                            sAttachments.Append(sNewExportFileName);
                            // The entry now points at the renamed file, so its Dispose deletes
                            // that file.
                            att2DocInfo._sAttFilePath = sNewExportFileName;
                            sAttachments.Append("\"");


                            if (att2DocInfo._bQC)
                                sAttachments.Append("QC");

                            break;
                    }
                }

				return sAttachments.ToString();
			}
			else
			{
				return string.Empty;
			}
		}


		/// <summary>
		/// Paths are stored as given, and duplicates are kept.
		/// </summary>
		public void AddSkippedOriginals(String path)
		{
			_originalsSkipped.Add(path);
		}

		public List<String> GetSkippedOriginals()
		{
			// Returns the internal list itself.
			return _originalsSkipped;
		}

		public void ReleaseDocuments()
		{
			// Only drops the folder and document references. Entries, paths and files stay, so
			// Dispose still works afterwards.
			for (int ix = 0; ix < _att2Doc.Count; ix++)
			{
				Attachment2DocAssignment att2DocInfo = _att2Doc[ix];
				att2DocInfo.KCDocument = null;
				att2DocInfo.KCFolder = null;
			}
		}
	}
}
