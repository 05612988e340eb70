namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies polygon or polyline intent.
	/// </summary>
	public enum PolyIntent
	{
		/// <summary>
		/// Undefined intent.
		/// </summary>
		Undefined,
		/// <summary>
		/// PolygonCloud (Cloud border).
		/// </summary>
		PolygonCloud,
		/// <summary>
		/// PolyLineDimension (dimension measuring).
		/// </summary>
		PolyLineDimension,
		/// <summary>
		/// PolygonDimension (dimension measuring).
		/// </summary>
		PolygonDimension
	}
}
