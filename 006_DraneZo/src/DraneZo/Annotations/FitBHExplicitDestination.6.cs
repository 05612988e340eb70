namespace DraneZo.Annotations
{
	/// <summary>
	/// Class represents explicit destination which displays the named page with the 
	/// vertical coordinate top positioned at the top edge of the view window and the 
	/// contents of the page magnified just enough to fit the entire width of its 
	/// bounding box within the window. Top is a number expressed in unscaled 
	/// default user space units.
	/// </summary>
	public sealed class FitBHExplicitDestination : ExplicitDestination
	{
		/// <summary>
		/// Vertical coordinate expressed in unscaled default user space units.
		/// </summary>
		public double Top
		{
			// Top is the array entry at index 2, after the page and the FitBH name.
			get { return GetNumber(2); }
		}

		/// <summary>
		/// String representation of destination object. 
		/// </summary>
		/// <returns>Returns string representation of the object.</returns>
		public override string ToString()
		{
			// Formatted with Culture, for example "1 /FitBH 700" for page 1 and Top 700.
			return string.Format(Culture, "{0} /FitBH {1}", PageNumber, Top);
		}
	}
}
