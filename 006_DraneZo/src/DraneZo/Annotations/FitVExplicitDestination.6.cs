namespace DraneZo.Annotations
{
	/// <summary>
	/// Class represents explicit destination which displays named page with its 
	/// contents magnified just enough to fit the entire height of the page within 
	/// the window, and its horizontal coordinate Left positioned at the left edge of 
	/// the window. Left is a number expressed in unscaled default user space 
	/// units.
	/// </summary>
	public sealed class FitVExplicitDestination : ExplicitDestination
	{
		/// <summary>
		/// Horizontal coordinate expressed in unscaled default user space units.
		/// </summary>
		public double Left
		{
			// Left is the array entry at index 2, after the page and the FitV name.
			get { return GetNumber(2); }
		}

		/// <summary>
		/// String representation of destination object. 
		/// </summary>
		/// <returns>Returns string representation of the object.</returns>
		public override string ToString()
		{
			// Formatted with Culture, for example "5 /FitV 0" for page 5 and Left 0.
			return string.Format(Culture, "{0} /FitV {1}", PageNumber, Left);
		}
	}
}
