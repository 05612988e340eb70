/*
 * Carries one trustee entry for a document upload, made of a name, an id and an access string,
 * through plain get/set properties; the constructor sets all three to empty strings so that none
 * starts null.
 */
namespace PeldeLin
{
	internal class cIM2DocumentUploadTrustee
	{

		private string _name;
		private string _id;
		private string _access;

		/// <summary>
		/// document trustee
		/// </summary>
		public cIM2DocumentUploadTrustee()
		{
			name = string.Empty;
			id = string.Empty;
			access = string.Empty;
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

		public string access
		{
			get
			{
				return _access;
			}
			set
			{
				_access = value;
			}
		}
	}
}
