namespace DraneZo.InteractiveFeatures
{
	/// <summary>
	/// Represents different types of media action.
	/// </summary>
	public enum LaunchActionOperation
	{
		/// <summary>
		/// Undefined action
		/// </summary>
		Undefined,
		/// <summary>
		/// Perform an Open action on the file. 
		/// If the file is of a type that an application cannot open, the PDF viewing application may open it for editor use with an appropriate application.
		/// This is the default action.
		/// </summary>
		Open, 
		/// <summary>
		/// Print the file directly, bypassing the open step. 
		/// If the file is of a type that an application cannot print, this action may have no effect.
		/// </summary>
		Print
	}
}
