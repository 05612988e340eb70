namespace DraneZo.Annotations
{
	/// <summary>
	/// Class represents explicit destination which displays named page with the 
	/// horizontal coordinate Left positioned at the left edge of the window and the 
	/// contents of the page magnified just enough to fit the entire height of its 
	/// bounding box within the window. Left is a number expressed in 
	/// unscaled default user space units. 
	/// </summary>
	public sealed class FitBVExplicitDestination : ExplicitDestination
	{
		/// <summary>
		/// Horizontal coordinate expressed in unscaled default user space units.
		/// </summary>
		public double Left
		{
			// Left is the array entry at index 2, after the page and the FitBV name.
			get { return GetNumber(2); }
		}

		/// <summary>
		/// String representation of destination object. 
		/// </summary>
		/// <returns>Returns string representation of the object.</returns>
		public override string ToString()
		{
			// Formatted with Culture, for example "2 /FitBV 36" for page 2 and Left 36.
			return string.Format(Culture, "{0} /FitBV {1}", PageNumber, Left);
		}
	}
}
