namespace GalnoRas.Metadata.Tagging
{
    /// <summary>
    /// Represents metadata tags that describes the content of the resource.
    /// </summary>
    public class ContentTagCategory : TagCategory
	{
		/// <summary>
		/// Only the library can build this category. Each tag gets this instance as its owner, and
		/// with private setters the set of tags stays fixed for the life of the instance.
		/// </summary>
		internal ContentTagCategory()
		{
			// Misc
			Description = new PropertyTag(PropertyTagId.ContentDescription, this);
			// Comment and Description use separate ids, so each can be looked up on its own.
			Comment = new PropertyTag(PropertyTagId.ContentComment, this);
			Title = new PropertyTag(PropertyTagId.ContentTitle, this);
			Thumbnail = new PropertyTag(PropertyTagId.ContentThumbnail, this);
			Language = new PropertyTag(PropertyTagId.ContentLanguage, this);
			// Subject uses ContentSubject, which is separate from ContentKeywords, even though the
			// summaries of both mention keywords.
			Subject = new PropertyTag(PropertyTagId.ContentSubject, this);
			TableOfContents = new PropertyTag(PropertyTagId.ContentTableOfContents, this);
			// Type uses ContentType, which is distinct from FileFormat's ContentFileFormat.
			Type = new PropertyTag(PropertyTagId.ContentType, this);
			Rating = new PropertyTag(PropertyTagId.ContentRating, this);

			// Content
			Keywords = new PropertyTag(PropertyTagId.ContentKeywords, this);
			// FileFormat is placed under the Content group rather than with Type in the group
			// above.
			FileFormat = new PropertyTag(PropertyTagId.ContentFileFormat, this);
			Status = new PropertyTag(PropertyTagId.ContentStatus, this);
		    // Version uses ContentVersion and is unrelated to the XmpVersion history entries.
		    Version = new PropertyTag(PropertyTagId.ContentVersion, this);
		    // SharedDoc and HyperlinksChanged use ids without the Content prefix but are still
		    // owned by this category.
		    SharedDoc = new PropertyTag(PropertyTagId.SharedDoc, this);
		    HyperlinksChanged = new PropertyTag(PropertyTagId.HyperlinksChanged, this);
		    // Body is the last tag created, and it has no summary of its own beyond the property
		    // name.
		    Body = new PropertyTag(PropertyTagId.ContentBody, this);
        }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Description' metadata property that provides
		///  a textual account of the content. In the case of a multi-language resource, 
		/// keywords are the same regardless of language.
		/// </summary>
		public PropertyTag Description { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Comment' metadata property that
		/// contains comments that were input in what is called Document Comments field in file
		/// properties. This text might be used by application as a tool tip when pointing to
		/// the file.
		/// </summary>
		public PropertyTag Comment { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Title' metadata that provides a label for the content.
		/// </summary>
		public PropertyTag Title { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Thumbnail' metadata property that provides thumbnails
		/// of the resource.
		/// </summary>
		public PropertyTag Thumbnail { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Language' metadata property that indicates
		/// the language of the intellectual content of the resource. The presence of this
		/// metadata value often aids in presenting the document to the user with appropriate
		/// user interface and tools for capture, spell-checking, language translation
		/// dictionaries, and so forth. Note that for language fallbacks those text, which is
		/// typed will be formatted in document in specified language.
		/// </summary>
		public PropertyTag Language { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Subject(Keywords)' metadata property that
		/// contains keywords that were input in Keywords field in file properties.
		/// </summary>
		public PropertyTag Subject { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'TableOfContents' metadata property.
		/// </summary>
		public PropertyTag TableOfContents { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Type' metadata property.
		/// </summary>
		public PropertyTag Type { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Rating' metadata property.
		/// </summary>
		public PropertyTag Rating { get; private set; }

		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Keywords' metadata property that are
		/// comma-separated that describe the content of the file. This value may be edited by
		/// the user after initial creation of the document file, so it may not reflect the
		/// latest content of the document.
		/// </summary>
		public PropertyTag Keywords { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'FileFormat' metadata property that
		/// provides the data format of the intellectual content of the document.
		/// </summary>
		public PropertyTag FileFormat { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Status' metadata property that
		/// indicates the current status of the resource.
		/// </summary>
		public PropertyTag Status { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Version' metadata property that indicates the version
		/// of the document, for example, 1.0, 1.1, 3.0, and so on.
		/// </summary>
		public PropertyTag Version { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'SharedDoc' metadata property. Indicates, if
		/// true, that this file is the first part of hierarchical file
		/// structure as a whole.
		/// </summary>
		public PropertyTag SharedDoc { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'HyperlinksChanged' metadata property.
		/// Indicates, if true, that hyperlinks in the document have been updated to match the
		/// hyperlink targets.
		/// </summary>
		public PropertyTag HyperlinksChanged { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Body' metadata property.
		/// </summary>
		public PropertyTag Body { get; private set; }
    }
}
