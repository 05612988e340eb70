using System.Drawing;
using Aspose.Foundation.UriResolver;
using System;

namespace DraneZo.XfaConverter
{
	/// <summary>
	/// Defines a set of options which can be used during parsing Xfa template.
	/// </summary>
	public class XfaParserOptions
	{
		/// <summary>
		/// Only the page size is set here; the resolver and base path start null and both flags
		/// start false.
		/// </summary>
		public XfaParserOptions(SizeF pageSize)
		{
			m_pageSize = pageSize;
		}


		/// <summary>
		/// Gets the abstraction of URI resolution for accessing resources.
		/// </summary>
		public UriResolver UriResolver
		{
			get { return m_uriResolver; }
			set { m_uriResolver = value; }
		}


		/// <summary>
		/// Gets the default page size for the converter. This property is ignored in case of layout defined by XFA and page size was assigned to each page. 
		/// </summary>
		public SizeF PageSize
		{
			// Used as the fallback page size when the XFA layout does not give each page its own
			// size.
			get { return m_pageSize; }
			set { m_pageSize = value; }
		}


		/// <summary>
		/// Gets if file is digitally signed
		/// </summary>
		public bool Signed
		{
			get { return m_signed; }
			set { m_signed = value; }
		}
		
		/// <summary>
		/// Gets if groups apply required rules
		/// </summary>
		public bool EmulateRequierdGroups
		{
			// Backed by m_rqreq; when false, groups are not made to apply required rules.
			get { return m_rqreq; }
			set { m_rqreq = value; }
		}
		/// <summary>
		/// Base URI for the parse; stays null unless assigned.
		/// </summary>
		public Uri BasePath
		{
			get { return m_BasePath; }
			set { m_BasePath = value; }
		}
		UriResolver m_uriResolver;
		Uri m_BasePath;
		SizeF m_pageSize;
		bool m_signed;
		bool m_rqreq;
	}
}
