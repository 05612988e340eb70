using Aspose.Foundation.UriResolver;
using System;
using System.Drawing;

namespace DraneZo.XfaConverter
{
	/// <summary>
	/// Options for parsing XFA data ot PDF.
	/// </summary>
	public class XfaParserOptions
	{
		private UriResolver m_uriResolver;
		private Uri m_sourceDocumentPath;
		private SizeF m_pageSize;
		private bool m_signed;
		private bool m_emulateRequierdGroups;

		/// <summary>
		/// Initializes a new instance of the <see cref="XfaParserOptions"/> class.
		/// </summary>
		/// <param name="pageSize">Size of the page.</param>
		public XfaParserOptions(SizeF pageSize)
		{
			// Only the page size is set. The resolver and base path stay null, and both flags stay
			// false until assigned.
			this.m_pageSize = pageSize;
		}

		/// <summary>
		/// Gets or sets the <see cref="UriResolver"/> - an object that resolves locations for reading resources used in XFA template.
		/// </summary>
		/// <value>
		/// The <see cref="UriResolver"/>.
		/// </value>
		public UriResolver UriResolver
		{
			// Null here means no resolver has been assigned.
			get { return this.m_uriResolver; }
			set { this.m_uriResolver = value; }
		}

		/// <summary>
		/// Gets or sets the size of the page.
		/// </summary>
		/// <value>
		/// The size of the page.
		/// </value>
		public SizeF PageSize
		{
			get { return this.m_pageSize; }
			set { this.m_pageSize = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the output PDF must be signed.
		/// </summary>
		public bool Signed
		{
			get { return this.m_signed; }
			set { this.m_signed = value; }
		}

		
		/// <summary>
		/// Gets or sets a value indicating whether Requierd groups (dl) should be emulated.
		/// <para/>
		/// Requierd conditions: http://www.adobe.com/devnet/livecycle/articles/lc_formsartifactsguide_pt3.html
		/// </summary>
		public bool EmulateRequierdGroups
		{
			get { return this.m_emulateRequierdGroups; }
			set { this.m_emulateRequierdGroups = value; }
		}

		/// <summary>
		/// Gets the base path.
		/// </summary>
		public Uri BasePath
		{
			get { return this.m_sourceDocumentPath; }
			set
			{
				// The base path is stored without validation, and null is accepted.
				this.m_sourceDocumentPath = value;
			}
		}
	}
}
