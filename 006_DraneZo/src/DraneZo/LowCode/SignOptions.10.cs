using System.IO;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Options for document singng plugin
	/// </summary>
	public sealed class SignOptions : OrganizerBaseOptions
	{
		/// <summary>
		/// The path constructor fills this stream with the file read into memory. The stream
		/// constructor keeps the caller's stream as given.
		/// </summary>
		internal Stream pfxStream;
		internal string pfxPassword;

		private int _pageNumber;
		private bool _visible;
		private Rectangle _rectangle;
		private string _reason;
		private string _contact;
		private string _location;
		private string _name;

		/// <summary>
		/// Private, so every instance must receive a certificate through a public constructor.
		/// </summary>
		private SignOptions()
		{
			// Page numbers are 1-based, so the default signs the first page.
			this.PageNumber = 1;
			this.Visible = true;
			// The default field spans (10,10) to (110,110), a 100 by 100 square.
			this.Rectangle = new Rectangle(10, 10, 110, 110, true);
			this.Reason = string.Empty;
			this.Contact = string.Empty;
			this.Location = string.Empty;
			// A null Name makes Signature create a new field on PageNumber. A non-null Name
			// selects an existing field.
			this.Name = null;  // send null if new field has to be added.
		}

		/// <summary>
		/// Constructor for Signoptions class.
		/// </summary>
		/// <param name="pfx">Path to certificate single pfx file (includes private and public keys).</param>
		/// <param name="password">Certificate password</param>
		public SignOptions(string pfx, string password) : this()
		{
			// A missing or locked file throws here, at construction rather than during signing.
			this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
			this.pfxPassword = password;
		}

		/// <summary>
		/// Constructor for Signoptions class.
		/// </summary>
		/// <param name="pfx">Stream containing certificate single pfx file (includes private and public keys).</param>
		/// <param name="password">Certificate password</param>
		public SignOptions(Stream pfx, string password) : this()
		{
			this.pfxStream = pfx;
			this.pfxPassword = password;
		}

		/// <summary>
		/// Page number to apply sign. Page index starts from 1.
		/// </summary>
		public int PageNumber
		{
			get { return _pageNumber; }
			set { _pageNumber = value; }
		}

		/// <summary>
		/// Defines to make signature form field visible or not.
		/// </summary>
		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}

		/// <summary>
		/// Defines signature field rectangle. If rectangle is null, default rectangle is used.
		/// </summary>
		public Rectangle Rectangle
		{
			get { return _rectangle; }
			set { _rectangle = value; }
		}

		/// <summary>
		/// Defines signature field reason.
		/// </summary>
		public string Reason
		{
			get { return _reason; }
			set { _reason = value; }
		}

		/// <summary>
		/// Defines signature field contact.
		/// </summary>
		public string Contact
		{
			get { return _contact; }
			set { _contact = value; }
		}

		/// <summary>
		/// Defines signature field location.
		/// </summary>
		public string Location
		{
			get { return _location; }
			set { _location = value; }
		}

		/// <summary>
		/// Defines signature field name.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	}
}
