namespace GalnoRas.Metadata.Tagging
{
    /// <summary>
    /// Defines metadata tags relating to the internal organization of the document file
    /// or package. 
    /// </summary>
    public class DocumentTagCategory : TagCategory
	{
		/// <summary>
		/// Only the library can build this category. Every tag is created once here and owned by
		/// this instance.
		/// </summary>
		internal DocumentTagCategory()
		{
			// Properties
			BuiltIn = new PropertyTag(PropertyTagId.DocumentPropertyTypeBuiltIn, this);
			// Like BuiltIn, the ReadOnly id is a DocumentProperty id, so both tag traits of a
			// document property.
			ReadOnly = new PropertyTag(PropertyTagId.DocumentPropertyReadOnly, this);

			// Content
			HiddenData = new PropertyTag(PropertyTagId.DocumentHiddenData, this);
			// HiddenData and UserComment form the content group of this category.
			UserComment = new PropertyTag(PropertyTagId.DocumentUserComment, this);

			// Page, Statistic, Field and Revision each use their own Document id, and each
			// property has one tag.
			Page = new PropertyTag(PropertyTagId.DocumentPage, this);
			Statistic = new PropertyTag(PropertyTagId.DocumentStatistic, this);
			Field = new PropertyTag(PropertyTagId.DocumentField, this);
		    Revision = new PropertyTag(PropertyTagId.DocumentRevision, this);
        }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'BuiltIn' metadata property. Indicates, if
		///  true, that the Document is a built-in document.
		/// </summary>
		public PropertyTag BuiltIn { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'ReadOnly' metadata property. Indicates, if
		/// true, that the Document is read-only. The data is locked for changes.
		/// </summary>
		public PropertyTag ReadOnly { get; private set; }

		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'HiddenData' metadata property. This property
		/// holds the hidden data values.
		/// </summary>
		public PropertyTag HiddenData { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'UserComment' metadata property.
		/// </summary>
		public PropertyTag UserComment { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Page' metadata property.
		/// </summary>
		public PropertyTag Page { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Statistic' metadata property.
		/// </summary>
		public PropertyTag Statistic { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Field' metadata property.
		/// </summary>
		public PropertyTag Field { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Revision' metadata property. This property enables to get information about internal 
        /// document revisions.
		/// </summary>
		public PropertyTag Revision { get; private set; }
    }
}
