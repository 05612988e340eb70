/*
 * Represents one folder as read from the service's JSON, mostly through plain properties that
 * JavaScriptSerializer fills by name when cIM2Folders deserializes a response. Three members add
 * behaviour. QualifiedName joins a parent name, stored by SetQualifiedParentName, to this folder's
 * name. The static Search predicate filters folders against the shared static SearchValue.
 * SubFolders fetches this folder's children through cIM2Folders.GetSubFolders the first time it is
 * read and caches them, and that call stores this folder's name as the parent name of each child
 * it returns.
 */
using System;
using System.Collections.Generic;

namespace PeldeLin
{
	public class cIM2Folder
	{

		private string _id;
		private string _name;
		private DateTime _edit_date;
		private string _custom3;
		private string _database;
		private string _default_security;
		private string _description;
		private string _folder_type;
		private bool _has_subfolders;
		private bool _is_container_saved_search;
		private bool _is_content_saved_search;
		private bool _is_external_as_normal;
		private bool _is_hidden;
		private string _location;
		private string _owner;
		private string _owner_description;
		private string _parent_id;
		private string _view_type;
		private string _workspace_id;
		private string _workspace_name;
		private string _wstype;
		/// <summary>
		/// Nested object that the serializer fills from the JSON target field when the field is
		/// present; otherwise it stays null.
		/// </summary>
		private cIM2FolderTarget _target;

		/// <summary>
		/// Null until SubFolders is first read, and still null after that when has_subfolders is
		/// false.
		/// </summary>
		private List<cIM2Folder> moSubFolders;
		/// <summary>
		/// Starts false and is set before the fetch, so each instance makes at most one request for
		/// its subfolders.
		/// </summary>
		private bool mbSubFoldersRetrieved;

		/// <summary>
		/// Static, so a single value is shared by every instance and every caller of Search.
		/// </summary>
		public static string SearchValue;

		/// <summary>
		/// Parent part of QualifiedName; empty for folders whose parent name was never set.
		/// </summary>
		private string msQualifiedParentName;

		public cIM2Folder()
		{
			moSubFolders = null;
			msQualifiedParentName = string.Empty;
		}

		public string id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public DateTime edit_date
		{
			get
			{
				return _edit_date;
			}
			set
			{
				_edit_date = value;
			}
		}


		public string custom3
		{
			get
			{
				return _custom3;
			}
			set
			{
				_custom3 = value;
			}
		}

		public string database
		{
			get
			{
				return _database;
			}
			set
			{
				_database = value;
			}
		}

		public string default_security
		{
			get
			{
				return _default_security;
			}
			set
			{
				_default_security = value;
			}
		}

		public string description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public string folder_type
		{
			get
			{
				return _folder_type;
			}
			set
			{
				_folder_type = value;
			}
		}

		public bool has_subfolders
		{
			get
			{
				return _has_subfolders;
			}
			set
			{
				_has_subfolders = value;
			}
		}

		public bool is_container_saved_search
		{
			get
			{
				return _is_container_saved_search;
			}
			set
			{
				_is_container_saved_search = value;
			}
		}

		public bool is_content_saved_search
		{
			get
			{
				return _is_content_saved_search;
			}
			set
			{
				_is_content_saved_search = value;
			}
		}

		public bool is_external_as_normal
		{
			get
			{
				return _is_external_as_normal;
			}
			set
			{
				_is_external_as_normal = value;
			}
		}

		public bool is_hidden
		{
			get
			{
				return _is_hidden;
			}
			set
			{
				_is_hidden = value;
			}
		}

		public string location
		{
			get
			{
				return _location;
			}
			set
			{
				_location = value;
			}
		}

		public string owner
		{
			get
			{
				return _owner;
			}
			set
			{
				_owner = value;
			}
		}

		public string owner_description
		{
			get
			{
				return _owner_description;
			}
			set
			{
				_owner_description = value;
			}
		}

		public string parent_id
		{
			get
			{
				return _parent_id;
			}
			set
			{
				_parent_id = value;
			}
		}

		public string view_type
		{
			get
			{
				return _view_type;
			}
			set
			{
				_view_type = value;
			}
		}

		public string workspace_id
		{
			get
			{
				return _workspace_id;
			}
			set
			{
				_workspace_id = value;
			}
		}

		public string workspace_name
		{
			get
			{
				return _workspace_name;
			}
			set
			{
				_workspace_name = value;
			}
		}

		public string wstype
		{
			get
			{
				return _wstype;
			}
			set
			{
				_wstype = value;
			}
		}

		public cIM2FolderTarget target
		{
			get
			{
				return _target;
			}
			set
			{
				_target = value;
			}
		}

		/// <summary>
		/// GetSubFolders calls this on each child with the parent's plain name, so a child knows
		/// only one level of ancestry.
		/// </summary>
		public void SetQualifiedParentName(string sQualifiedParentName)
		{
			msQualifiedParentName = sQualifiedParentName;
		}

		public string QualifiedName
		{
			get
			{
				// A null or empty parent name means the folder's own name is the whole qualified
				// name.
				if (string.IsNullOrEmpty(msQualifiedParentName)) {
					return name;
				}
				// Example: parent "Clients" and name "Smith" give "Clients\Smith".
				return msQualifiedParentName + "\\" + name;
			}
		}

		/// <summary>
		/// Its shape matches Predicate&lt;cIM2Folder&gt;, so it can be passed to methods such as
		/// List.FindAll. An empty SearchValue matches every folder; otherwise a folder matches when
		/// SearchValue occurs anywhere in its name or its id. Example: SearchValue "tax" matches
		/// the name "Annual Taxes", because the check ignores case.
		/// </summary>
		public static bool Search(cIM2Folder oFolder)
		{
			if (string.IsNullOrEmpty(SearchValue)) {
				return true;
			}
			// A null or empty name is skipped rather than searched; the comparison ignores case
			// under the current culture's rules.
			if (!string.IsNullOrEmpty(oFolder.name) && oFolder.name.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1) {
				return true;
			}
			if (!string.IsNullOrEmpty(oFolder.id) && oFolder.id.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1) {
				return true;
			}

			return false;
		}

		public List<cIM2Folder> SubFolders
		{
			get
			{
				// Later reads return the cached list, even when the first fetch failed and
				// produced an empty list.
				if (mbSubFoldersRetrieved) {
					return moSubFolders;
				}
				// Set before the request, so a failed or empty fetch is not retried on the next
				// read.
				mbSubFoldersRetrieved = true;
				// When has_subfolders is false no request is made and the property returns null
				// rather than an empty list.
				if (has_subfolders) {
					// Only the list is kept; the error text and total_count of the returned
					// cIM2Folders are not stored.
					moSubFolders = cIM2Folders.GetSubFolders(this).data;
				}
				return moSubFolders;
			}
		}

	}
}
