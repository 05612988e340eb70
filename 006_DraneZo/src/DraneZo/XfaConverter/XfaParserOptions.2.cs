using System;
using System.Drawing;
using Aspose.Foundation.UriResolver;

namespace DraneZo.XfaConverter
{
	/// <summary>
	/// Represents XFA conversion options
	/// </summary>
	public class XfaParserOptions
	{
		/// <summary>
		/// Null unless a caller assigns one, since no constructor sets it.
		/// </summary>
		private UriResolver uriResolver;

		private Uri basePath;

		private SizeF pageSize;

		private bool signed;

		private bool emulateRequiredGroups;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.XfaConverter.XfaParserOptions" /> class.
		/// </summary>
		/// <param name="pageSize">A default page size.</param>
		public XfaParserOptions(SizeF pageSize)
		{
			// The page size is the only value set here; the resolver and base path stay null and
			// both flags stay false until assigned.
			this.pageSize = pageSize;
		}

		/// <summary>
		/// Gets or sets a resolver for resource resolving.
		/// </summary>
		public UriResolver UriResolver
		{
			get
			{
				return uriResolver;
			}
			set
			{
				uriResolver = value;
			}
		}

		/// <summary>
		/// Gets or sets a default page size for conversion.
		/// </summary>
		public SizeF PageSize
		{
			get
			{
				return pageSize;
			}
			set
			{
				pageSize = value;
			}
		}

		/// <summary>
		/// Specifies whether xfa file have been signed.
		/// </summary>
		public bool Signed
		{
			get
			{
				return signed;
			}
			set
			{
				signed = value;
			}
		}

		/// <summary>
		/// Specifies to conversion process is still process missed required elements.
		/// </summary>
		public bool EmulateRequierdGroups
		{
			get
			{
				return emulateRequiredGroups;
			}
			set
			{
				emulateRequiredGroups = value;
			}
		}

		/// <summary>
		/// A location of dependent resources.
		/// </summary>
		public Uri BasePath
		{
			get
			{
				return basePath;
			}
			set
			{
				basePath = value;
			}
		}
	}
}
