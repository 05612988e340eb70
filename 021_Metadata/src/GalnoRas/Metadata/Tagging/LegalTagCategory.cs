namespace GalnoRas.Metadata.Tagging
{
    /// <summary>
    /// Represents metadata tags describing terms and conditions attached to e.g. documents, etc. 
    /// </summary>
    public class LegalTagCategory : TagCategory
	{
		/// <summary>
		/// Only the library can build this category. The three tags are owned by this instance and
		/// fixed once created.
		/// </summary>
		internal LegalTagCategory()
		{
			Copyright = new PropertyTag(PropertyTagId.LegalCopyright, this);
			// The summary describes Owner as the Author field, but the id is LegalOwner, so look
			// it up through this tag.
			Owner = new PropertyTag(PropertyTagId.LegalOwner, this);
			UsageTerms = new PropertyTag(PropertyTagId.LegalUsageTerms, this);
		}

		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Copyright' metadata property that
		/// provides an indication of the legal entity with the right to grant usage rights to
		/// the resource, and the time period in which that right is asserted.
		/// </summary>
		public PropertyTag Copyright { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Owner(Author)' metadata property that
		/// provides the author metadata in the document that is set in Author field in file
		/// properties. This value may be edited by the user after initial creation of the
		/// document file, so it may not reflect the latest content of the document.
		/// </summary>
		public PropertyTag Owner { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'UsageTerms' metadata property.
		/// </summary>
		public PropertyTag UsageTerms { get; private set; }
    }
}
