/*
 * Settings object for a parser that is created with a page size and can also carry a URI resolver,
 * a base URI, a signed flag and a flag for emulating required groups. Each property reads and
 * writes its backing field directly, with no checks, so null values are stored as given.
 */
using System;
using System.Drawing;
using Aspose.Foundation.UriResolver;

namespace DraneZo.XfaConverter
{
	public class XfaParserOptions
	{
		public XfaParserOptions(SizeF pageSize)
		{
			this.pageSize = pageSize;
		}

		public UriResolver UriResolver
		{
			get
			{
				return this.uriResolver;
			}
			set
			{
				this.uriResolver = value;
			}
		}

		public SizeF PageSize
		{
			get
			{
				return this.pageSize;
			}
			set
			{
				this.pageSize = value;
			}
		}

		public bool Signed
		{
			get
			{
				return this.signed;
			}
			set
			{
				this.signed = value;
			}
		}

		/// <summary>
		/// Backed by emulateRequiredGroups, which stays false, as Signed does, until a caller sets
		/// it.
		/// </summary>
		public bool EmulateRequierdGroups
		{
			get
			{
				return this.emulateRequiredGroups;
			}
			set
			{
				this.emulateRequiredGroups = value;
			}
		}

		public Uri BasePath
		{
			get
			{
				return this.basePath;
			}
			set
			{
				this.basePath = value;
			}
		}

		private UriResolver uriResolver;

		private Uri basePath;

		private SizeF pageSize;

		private bool signed;

		private bool emulateRequiredGroups;
	}
}
