namespace DraneZo.Annotations
{
	/// <summary>
	/// Class represents explicit destination which displays the destination page 
	/// with its contents magnified just enough to fit the entire width of its bounding 
	/// box within the window.
	/// </summary>
	public sealed class FitExplicitDestination : ExplicitDestination
	{
		/// <summary>
		/// String representation of destination object. 
		/// </summary>
		/// <returns>Returns string representation of the object.</returns>
		public override string ToString()
		{
			// Only the page number and name are written, for example "4 /Fit".
			return string.Format(Culture, "{0} /Fit", PageNumber);
		}
	}
}
