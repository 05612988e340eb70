namespace DraneZo.Annotations
{
	/// <summary>
	/// Class represents explicit destination which displays the destination page 
	/// with its contents magnified just enough to fit its bounding box, that is, its 
	/// smallest description containing all the objects drawn in the page, 
	/// entirely within the window both horizontally and vertically. The page 
	/// contents may not be visible entirely within the window if the aspect ratio of 
	/// its bounding box differs sufficiently from that of the window.
	/// </summary>
	public sealed class FitBExplicitDestination : ExplicitDestination
	{      
		/// <summary>
		/// String representation of destination object. 
		/// </summary>
		/// <returns>Returns string representation of the object.</returns>
		public override string ToString()
		{
			// Gives the page number and name, for example "3 /FitB", formatted with Culture.
			return string.Format(Culture, "{0} /FitB", PageNumber);
		}
	}
}
