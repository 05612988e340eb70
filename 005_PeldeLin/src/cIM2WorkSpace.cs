/*
 * A plain data holder for one workspace record: its identity, dates, flags, ownership and size.
 * Two pieces of behaviour sit on top of these values. IManageMatterCode joins custom1 and custom2
 * into a dotted code. The static Search filters workspaces by a shared static SearchValue and has
 * the shape of Predicate<cIM2WorkSpace>, so it can be passed to List.FindAll. The comparers in
 * cIM2WorkspaceCompare sort lists of these records by id, name or edit date.
 */
using System;

namespace PeldeLin
{
    public class cIM2WorkSpace
    {
        /// <summary>
        /// id and name are the only fields that Search and the string comparers read.
        /// </summary>
        private string _id;
        private string _name;
        /// <summary>
        /// DateTime fields are value types that default to DateTime.MinValue when never set. Such a
        /// record sorts before any real date under the edit-date comparer.
        /// </summary>
        private DateTime _edit_date;
        /// <summary>
        /// The int fields default to 0, so an unset value cannot be told apart from a real 0.
        /// </summary>
        private int _document_number;
        private DateTime _activity_date;
        /// <summary>
        /// custom1 and custom2 are combined by IManageMatterCode.
        /// </summary>
        private string _custom1;
        private string _custom2;
        private string _author;
        private string _workspaceclass;
        private string _content_type;
        private DateTime _create_date;
        private string _database;
        private string _default_security;
        private DateTime _edit_profile_date;
        private DateTime _file_create_date;
        private DateTime _file_edit_date;
        /// <summary>
        /// The bool flags default to false, so false also covers "never set".
        /// </summary>
        private bool _has_attachment;
        private bool _has_subfolders;
        private bool _in_use;
        private bool _indexable;
        private bool _is_checked_out;
        private bool _is_container_saved_search;
        private bool _is_content_saved_search;
        private bool _is_external;
        private bool _is_external_as_normal;
        private bool _is_hidden;
        private bool _is_hipaa;
        private string _iwl;
        private string _last_user;
        private string _location;
        private string _workspaceoperator;
        private string _owner;
        private string _owner_description;
        private int _retain_days;
        private int _size;
        private string _subtype;
        private string _type;
        private string _version;
        /// <summary>
        /// workspace_id is stored separately from id. Search and the id comparers read only id.
        /// </summary>
        private string _workspace_id;
        private string _wstype;

        public cIM2WorkSpace()
        {
        }

        /// <summary>
        /// Matched by Search and used as the sort key by the two id comparers.
        /// </summary>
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

        /// <summary>
        /// Checked first by Search and used as the sort key by the two name comparers.
        /// </summary>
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

        /// <summary>
        /// The sort key for cIM2WorkspaceCompareeditasc.
        /// </summary>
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

        public int document_number
        {
            get
            {
                return _document_number;
            }

            set
            {
                _document_number = value;
            }
        }

        public DateTime activity_date
        {
            get
            {
                return _activity_date;
            }

            set
            {
                _activity_date = value;
            }
        }

        /// <summary>
        /// The first half of the dotted code built by IManageMatterCode.
        /// </summary>
        public string custom1
        {
            get
            {
                return _custom1;
            }

            set
            {
                _custom1 = value;
            }
        }

        /// <summary>
        /// The second half of the dotted code built by IManageMatterCode.
        /// </summary>
        public string custom2
        {
            get
            {
                return _custom2;
            }

            set
            {
                _custom2 = value;
            }
        }

        public string author
        {
            get
            {
                return _author;
            }

            set
            {
                _author = value;
            }
        }

        public string workspaceclass
        {
            get
            {
                return _workspaceclass;
            }

            set
            {
                _workspaceclass = value;
            }
        }

        public string content_type
        {
            get
            {
                return _content_type;
            }

            set
            {
                _content_type = value;
            }
        }

        public DateTime create_date
        {
            get
            {
                return _create_date;
            }

            set
            {
                _create_date = value;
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

        public DateTime edit_profile_date
        {
            get
            {
                return _edit_profile_date;
            }

            set
            {
                _edit_profile_date = value;
            }
        }

        public DateTime file_create_date
        {
            get
            {
                return _file_create_date;
            }

            set
            {
                _file_create_date = value;
            }
        }

        public DateTime file_edit_date
        {
            get
            {
                return _file_edit_date;
            }

            set
            {
                _file_edit_date = value;
            }
        }

        public bool has_attachment
        {
            get
            {
                return _has_attachment;
            }

            set
            {
                _has_attachment = value;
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

        public bool in_use
        {
            get
            {
                return _in_use;
            }

            set
            {
                _in_use = value;
            }
        }

        public bool indexable
        {
            get
            {
                return _indexable;
            }

            set
            {
                _indexable = value;
            }
        }

        public bool is_checked_out
        {
            get
            {
                return _is_checked_out;
            }

            set
            {
                _is_checked_out = value;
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

        public bool is_external
        {
            get
            {
                return _is_external;
            }

            set
            {
                _is_external = value;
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

        public bool is_hipaa
        {
            get
            {
                return _is_hipaa;
            }

            set
            {
                _is_hipaa = value;
            }
        }

        public string iwl
        {
            get
            {
                return _iwl;
            }

            set
            {
                _iwl = value;
            }
        }

        public string last_user
        {
            get
            {
                return _last_user;
            }

            set
            {
                _last_user = value;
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

        public string workspaceoperator
        {
            get
            {
                return _workspaceoperator;
            }

            set
            {
                _workspaceoperator = value;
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

        public int retain_days
        {
            get
            {
                return _retain_days;
            }

            set
            {
                _retain_days = value;
            }
        }

        public int size
        {
            get
            {
                return _size;
            }

            set
            {
                _size = value;
            }
        }

        public string subtype
        {
            get
            {
                return _subtype;
            }

            set
            {
                _subtype = value;
            }
        }

        public string type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        public string version
        {
            get
            {
                return _version;
            }

            set
            {
                _version = value;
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

        /// <summary>
        /// Both parts must be present. For example, custom1 "A100" and custom2 "007" give
        /// "A100.007". If either is null or empty the result is an empty string, not a partial
        /// code. No trimming is done, so a value that is only spaces counts as present.
        /// </summary>
        public string IManageMatterCode()
        {
            string oResult;
            if (string.IsNullOrEmpty(custom1))
            {
                oResult = string.Empty;
            }
            else
            {
                if (string.IsNullOrEmpty(custom2))
                {
                    oResult = string.Empty;
                }
                else
                {
                    oResult = custom1 + "." + custom2;
                }
            }
            return oResult;
        }


        /// <summary>
        /// One static value shared by every caller and kept between searches. It must be set before
        /// filtering, and null or empty makes Search match every workspace.
        /// </summary>
        public static string SearchValue;

        /// <summary>
        /// Returns true when SearchValue is empty, or when it appears anywhere in name or, failing
        /// that, in id. A null or empty name or id is skipped rather than matched. A null workspace
        /// throws NullReferenceException once SearchValue is set.
        /// </summary>
        public static bool Search(cIM2WorkSpace oWorkspace)
        {
            bool bResult;
            if (string.IsNullOrEmpty(SearchValue))
            {
                bResult = true;
            }
            else
            {
                // The match ignores case and follows the current culture's rules, so SearchValue
                // "smi" matches the name "Smith Holdings". Results can change with the thread's
                // culture.
                if (!string.IsNullOrEmpty(oWorkspace.name) && oWorkspace.name.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    bResult = true;
                }
                else
                {
                    // Reached only when name does not match, so a hit on either field is enough.
                    if (!string.IsNullOrEmpty(oWorkspace.id) && oWorkspace.id.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                    {
                        bResult = true;
                    }
                    else
                    {
                        bResult = false;
                    }
                }
            }
            return bResult;
        }

    }
}
