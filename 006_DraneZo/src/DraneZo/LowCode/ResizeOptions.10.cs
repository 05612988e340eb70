namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents options for Pdf page resizing.
	/// </summary>
	public sealed class ResizeOptions : OrganizerBaseOptions
	{
		/// <summary>
		/// Gets or sets page size to resize to.
		/// </summary>
		public PageSize PageSize { get; set; }

		/// <summary>
		/// Constructor for ResizeOptions sets property <see cref="PageSize"/> to
		/// <see cref="DraneZo.PageSize.A4"/>
		/// </summary>
		public ResizeOptions()
		{
			// Defaults to A4, so resizing without setting PageSize yields A4 pages.
			PageSize = PageSize.A4;
		}
	}
}
