namespace GalnoRas.Metadata.Tagging
{
    /// <summary>
    /// Defines metadata tags grouping information about business and organization.
    /// </summary>
    public class CorporateTagCategory : TagCategory
	{
		/// <summary>
		/// Only the library can build this category. Both tags are owned by this instance and are
		/// fixed once created.
		/// </summary>
		internal CorporateTagCategory()
		{
			Company = new PropertyTag(PropertyTagId.CorporateCompany, this);
			// Manager has its own id, separate from Company, so the two can be queried
			// independently.
			Manager = new PropertyTag(PropertyTagId.CorporateManager, this);
		}

		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Company' metadata property 
		/// that provides the Company entry in the document property of the same
		/// name. This value may be edited by the user after initial creation of the document
		/// file, so it may not reflect the latest content of the document.
		/// </summary>
		public PropertyTag Company { get; private set; }
		/// <summary>
		/// Gets the <see cref="PropertyTag"/> for 'Manager' metadata property
		/// that contains the document's author 	specified Manager entry 
		/// in the Company metadata property of the file or package. 
		/// </summary>
		public PropertyTag Manager { get; private set; }
    }
}
