/*
 * Holds the target reference of a folder (database, folder type, id, subtype and workspace type)
 * as plain get/set properties with no constructor, so each string starts null until the serializer
 * or a caller sets it.
 */
namespace PeldeLin
{
	public class cIM2FolderTarget
	{

		private string _database;
		private string _folder_type;
		private string _id;
		private string _subtype;
		private string _wstype;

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
	}
}
