namespace Galnoras.Core.Application
{
	using System;
	using System.Linq;
	using System.IO;

	using Galnoras.Auxiliary;
	using Galnoras.Data;
	using Galnoras.Common;
	using Galnoras.Services;
	using Galnoras.Security;

	/// <summary>
	/// Document management service.
	/// </summary>
	public class DocumentManagementService : IDocumentManagementService
	{
		private IDocumentService _documentService;
		private IDocumentUserService _documentUserService;
		private IDocumentVersionService _documentVersionService;
		private IUserService _userService;
		private IAccountManagementService _accountMgmtService;
		private IFolderManagementService _folderMgmtService;
		private IJobService _jobService;

		/// <summary>
		/// Document management service constructor.
		/// </summary>
		/// <param name="documentSvc">The document service instance.</param>
		/// <param name="documentUserSvc">The document user service instance.</param>
		/// <param name="documentVersionSvc">The document version service instance.</param>
		/// <param name="userSvc">The user service instance.</param>
		/// <param name="accountMgmtSvc">The account management service instance.</param>
		/// <param name="folderMgmtSvc">The folder management service instance.</param>
		/// <param name="jobService">The job service instance.</param>
		public DocumentManagementService(
			IDocumentService documentSvc,
			IDocumentUserService documentUserSvc,
			IDocumentVersionService documentVersionSvc,
			IUserService userSvc,
			IAccountManagementService accountMgmtSvc,
			IFolderManagementService folderMgmtSvc,
			IJobService jobService)
		{
			this._documentService = documentSvc;
			this._documentUserService = documentUserSvc;
			this._documentVersionService = documentVersionSvc;
			this._userService = userSvc;
			this._accountMgmtService = accountMgmtSvc;
			this._folderMgmtService = folderMgmtSvc;
			this._jobService = jobService;
		}

		/// <summary>
		/// Add new document for user.
		/// </summary>
		public bool AddUserDocument(long userId, string path, Document document)
		{
			// The folder at path, and any missing folders above it, are created first so the
			// document can be saved under that folder's id.
			Throw.IfNotGreater(userId, 0, "Invalid user id");
			Throw.IfNull(document, "Document is null");

			Folder folder = _folderMgmtService.CreateUserFolder(userId, path);
			document.FolderId = folder.Id;

			return _documentService.AddDocument(document);
		}

		/// <summary>
		/// Remove document by unique id.
		/// </summary>
		public bool RemoveDocument(decimal id)
		{
			Throw.IfNotGreater(id, 0, "Invalid document id");

			Document document = _documentService.GetDocument(id);

			return RemoveDocument(document);
		}

		/// <summary>
		/// Remove document.
		/// </summary>
		public bool RemoveDocument(Document document)
		{
			Throw.IfNull(document, "Document is null");

			// Sharer links are removed before the document; if that fails, the document is kept
			// and false is returned.
			return _documentUserService.RemoveDocumentUsers(document.Id)
				&& _documentService.RemoveDocument(document);
		}

		/// <summary>
		/// Update document by unique id.
		/// </summary>
		public bool UpdateDocument(long userId, Document document)
		{
			Throw.IfNull(document, "Document is null");

			return _documentService.UpdateDocument(document);
		}

		/// <summary>
		/// Change document name.
		/// </summary>
		public bool RenameDocument(Document document, string newName)
		{
			Throw.IfNull(document, "Document is null");
			Throw.IfNull(newName, "NewName is null");

			// The document is saved before its head version, so if the version update fails the
			// document keeps the new name and false is returned.
			document.Name = newName;
			if (!_documentService.UpdateDocument(document))
			{
				return false;
			}

			DocumentVersion headVersion = _documentVersionService.GetDocumentHeadVersion(document.Id);
			// A document with no versions counts as renamed once the document itself is saved.
			if (headVersion == null)
			{
				return true;
			}

			headVersion.FileName = newName;
			return _documentVersionService.UpdateDocumentVersion(headVersion);
		}

		/// <summary>
		/// Reassign ownership of documents.
		/// </summary>
		public bool ReassignDocuments(Document[] documents, long userId)
		{
			Throw.IfNull(documents, "Documents is null");
			Throw.IfNotGreater(userId, 0, "Invalid user id");
			
			// Because of the short-circuit, once one reassignment fails the remaining documents
			// are not reassigned.
			bool success = true;

			Array.ForEach(
				documents,
				delegate(Document document)
				{
					success = success && this._documentUserService.ReassignOwner(document.Id, userId);
				});

			return success;
		}

		/// <summary>
		/// Reassign jobs documents.
		/// </summary>
		public bool ReassignJobDocuments(decimal jobId, long userId)
		{
			Document[] documents = this._documentService.GetJobDocuments(jobId);
			return ReassignDocuments(documents, userId);
		}

		/// <summary>
		/// Manage document sharers.
		/// </summary>
		public bool SetDocumentSharers(Document document, string[] emails)
		{
			Throw.IfNull(document, "Document is null");
			Throw.IfNull(emails, "Sharers emails is null");

			// Sharers are matched by user name against the given e-mails, with exact comparison.
			// Except removes duplicates, so an e-mail listed twice is added once.
			User[] sharers = _documentUserService.GetDocumentSharers(document.Id);
			var usernames = sharers.Select(u => u.UserName);
			var sharersEmailsExceptInputEmails = usernames.Except(emails);
			foreach (var sharerEmail in sharersEmailsExceptInputEmails)
			{
				User sharerToDel = sharers.First(u => u.UserName == sharerEmail);
				this._documentUserService.RemoveDocumentUser(document.Id, sharerToDel.Id);
			}

			User documentOwner = _documentUserService.GetDocumentOwner(document.Id);

			// The owner is never added as a sharer. A new address with no user gets an account
			// created first.
			var emailsExceptOwner = emails.Except(usernames).Except(new[] { documentOwner.UserName });
			foreach (string email in emailsExceptOwner)
			{
				User user = _userService.GetUser(email);
				if (user == null)
				{
					// account
					Account account = _accountMgmtService.CreateAccount(email, Security.KeyGenerator.Generate(16), Strings.Constants.InternalNotes);
					if (account != null)
					{
						user = _userService.GetPrimaryUser(account.Id);
					}
				}

				if (user != null)
				{
					_documentUserService.AddDocumentUser(document.Id, user.Id);
				}
			}

			// The document stays shared if any current sharer is kept or any new one is added.
			// Example: sharers {a, b} and input {b, c} remove only a (1 < 2), so Viewer. An empty
			// input removes everyone and adds nobody, so Private.
			document.Access = (sharersEmailsExceptInputEmails.Count() < usernames.Count() || emailsExceptOwner.Count() > 0) ? (byte)AccessLevel.Viewer : (byte)AccessLevel.Private;

			return _documentService.UpdateDocument(document);

		}

		/// <summary>
		/// Remove document sharers.
		/// </summary>
		public bool RemoveDocumentSharers(Document document)
		{
			Throw.IfNull(document, "Document is null");

			if (!this._documentUserService.RemoveDocumentUsers(document.Id))
			{
				return false;
			}

			document.Access = (byte)AccessLevel.Private;
			return this._documentService.UpdateDocument(document);
		}

		/// <summary>
		/// Remove document versions.
		/// </summary>
		public bool RemoveDocumentVersions(Document document)
		{
			Throw.IfNull(document, "Document is null");

			return _documentVersionService.RemoveDocumentVersions(document.Id);
		}

		/// <summary>
		/// Get document file full path for FileSystem. Used for pdf file generation.
		/// </summary>
		public string GetDocumentPath(Document document)
		{
			Throw.IfNull(document, "Document is null");

			IFolderManagementService folderMgmtService = this._folderMgmtService;
			// A null folder id is looked up as 0.
			Folder folder = folderMgmtService.GetFolder(document.FolderId ?? 0);
			DocumentVersion headVersion = this._documentVersionService.GetDocumentHeadVersion(document.Id);

			// The head version's file name takes precedence; the document name is used only when
			// there is no head version or its file name is empty.
			string name = (headVersion == null) || string.IsNullOrEmpty(headVersion.FileName) ? document.Name : headVersion.FileName;

			// Escaping turns an absolute URI into a single path segment.
			if (Uri.IsWellFormedUriString(name, UriKind.Absolute))
			{
				name = Uri.EscapeDataString(name);
			}

			if (folder != null)
			{
				var path = folder.Path;
				// If the folder path already ends with the name, the path is returned as is.
				// Example: folder "a\b" and name "c.pdf" give "a\b\c.pdf".
				return Path.GetFileName(path) != name ? Path.Combine(path, name) : path;
			}

			return name;
		}

		/// <summary>
		/// Get document by unique url.
		/// </summary>
		public Document GetDocument(string guid)
		{
			return this._documentService.GetDocument(guid);
		}

		public Document GetDocument(decimal folderId, string name)
		{
			return this._documentService.GetDocument(folderId, name);
		}

		/// <summary>
		/// Find document by user and virtual path.
		/// </summary>
		public Document FindDocument(long userId, string path)
		{
			Throw.IfNull(path, "Path is null");

			// An absolute URI is looked up whole, as a name in the root folder. A relative path
			// splits into folder and file name: "docs\a.pdf" gives folder "docs" and name "a.pdf".
			var personalPath = Uri.IsWellFormedUriString(path, UriKind.Absolute) ? string.Empty : Path.GetDirectoryName(path);
			Folder folder = this._folderMgmtService.GetUserFolder(userId, personalPath);
			if (folder == null)
			{
				return null;
			}

			var name = Uri.UnescapeDataString(Uri.IsWellFormedUriString(path, UriKind.Absolute) ? path : Path.GetFileName(path));
			return this._documentService.GetDocument(folder.Id, name);
		}
	}
}
