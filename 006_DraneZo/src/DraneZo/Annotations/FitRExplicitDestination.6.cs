namespace DraneZo.Annotations
{
	/// <summary>
	/// Class represents explicit destination which displays named page so that the 
	/// rectangle specified by left, bottom, right and top fills the window. Left, bottom, 
	/// right, and top are the numbers expressed in unscaled default user space 
	/// units, and shall satisfy left &lt;= right and bottom &lt;= top.
	/// </summary>
	public sealed class FitRExplicitDestination : ExplicitDestination
	{
		/// <summary>
		/// Horizontal coordinate expressed in unscaled default user space units.
		/// </summary>
		public double Left
		{
			// Indices 2 to 5 hold left, bottom, right and top in that order; the getters do not
			// check left <= right or bottom <= top.
			get { return GetNumber(2); }
		}

		/// <summary>
		/// Vertical coordinate expressed in unscaled default user space units.
		/// </summary>
		public double Bottom
		{
			get { return GetNumber(3); }
		}

		/// <summary>
		/// Horizontal coordinate expressed in unscaled default user space units.
		/// </summary>
		public double Right
		{
			get { return GetNumber(4); }
		}

		/// <summary>
		/// Vertical coordinate expressed in unscaled default user space units.
		/// </summary>
		public double Top
		{
			get { return GetNumber(5); }
		}

		/// <summary>
		/// String representation of destination object. 
		/// </summary>
		/// <returns>Returns string representation of the object.</returns>
		public override string ToString()
		{
			// Coordinates follow array order, for example "2 /FitR 10 20 300 400" for left 10,
			// bottom 20, right 300 and top 400.
			return string.Format(Culture, "{0} /FitR {1} {2} {3} {4}", PageNumber, Left, Bottom, Right, Top);
		}
	}
}
