namespace DraneZo.Annotations
{
	/// <summary>
	/// Class represents explicit destination which displays the named page with its 
	/// magnified just enough to fit its the entire width of the page within the 
	/// window, and its vertical coordinate Top positioned at the top edge of the 
	/// window. Top is a number expressed in unscaled default user space units. 
	/// </summary>
	public sealed class FitHExplicitDestination : ExplicitDestination
	{
		/// <summary>
		/// Vertical coordinate expressed in unscaled default user space units.
		/// </summary>
		public double Top
		{
			// Top is the array entry at index 2, after the page and the FitH name.
			get { return GetNumber(2); }
		}

		/// <summary>
		/// String representation of destination object. 
		/// </summary>
		/// <returns>Returns string representation of the object.</returns>
		public override string ToString()
		{
			// Formatted with Culture, for example "1 /FitH 792" for page 1 and Top 792.
			return string.Format(Culture, "{0} /FitH {1}", PageNumber, Top);
		}
	}
}
