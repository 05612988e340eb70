using DraneZo.Facades;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents options for rotating Pdf pages.
	/// </summary>
	public sealed class RotateOptions : OrganizerBaseOptions
	{
		/// <summary>
		/// Gets or sets rotation applied to the pages.
		/// </summary>
		public Rotation Rotation { get; set; }

		/// <summary>
		/// Constructor for RotateOptions sets property <see cref="Rotation"/> to
		/// <see cref="DraneZo.Rotation.None"/>
		/// </summary>
		public RotateOptions()
		{
			// The None default leaves pages in their orientation unless Rotation is set.
			Rotation = Rotation.None;
		}
	}
}
