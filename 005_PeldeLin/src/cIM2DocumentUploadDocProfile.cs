/*
 * Holds the metadata for one document upload as a plain property bag, where each public property
 * reads and writes a single private backing field with no checks or conversion. The constructor
 * seeds every field, so no string starts out null: strings start empty, the size starts at zero,
 * the flags start false, both dates start at DateTime.MinValue, and default_security starts at
 * "public".
 */
using System;

namespace PeldeLin
{
	internal class cIM2DocumentUploadDocProfile
	{

		private string _name;
		/// <summary>
		/// Held as an int, so a size above int.MaxValue (about 2 GB) cannot be stored here.
		/// </summary>
		private int _size;
		private string _type;
		private string _docclass;
		private string _author;
		private string _database;
		private string _docoperator;
		private DateTime _edit_date;
		private DateTime _create_date;
		private string _default_security;
		private string _last_user;
		private bool _in_use;
		private bool _is_checked_out;
		private string _extension;
		private bool _has_attachment;
		private bool _is_hipaa;

		/// <summary>
		/// document profile
		/// </summary>
		public cIM2DocumentUploadDocProfile()
		{
			// Assigns through the properties rather than the fields; the result is the same
			// because each setter only stores the value.
			name = string.Empty;
			size = 0;
			type = string.Empty;
			docclass = string.Empty;
			author = string.Empty;
			database = string.Empty;
			docoperator = string.Empty;
			// DateTime is a value type and cannot be null, so MinValue is the starting value; code
			// reading these dates cannot tell an unset date from a real MinValue.
			edit_date = DateTime.MinValue;
			create_date = DateTime.MinValue;
			// The only field that starts with a non-empty value; every other string starts as
			// string.Empty.
			default_security = "public";
			last_user = string.Empty;
			in_use = false;
			is_checked_out = false;
			extension = string.Empty;
			has_attachment = false;
			is_hipaa = false;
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

		public string docclass
		{
			get
			{
				return _docclass;
			}
			set
			{
				_docclass = value;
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

		public string docoperator
		{
			get
			{
				return _docoperator;
			}
			set
			{
				_docoperator = value;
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

		public string extension
		{
			get
			{
				return _extension;
			}
			set
			{
				_extension = value;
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
	}
}
