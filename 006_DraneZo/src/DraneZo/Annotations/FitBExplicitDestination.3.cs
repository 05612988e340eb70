namespace DraneZo.Annotations
{
	/// <summary>
	/// Defines a fit bounding box explicit destiantion
	/// </summary>
	public sealed class FitBExplicitDestination : ExplicitDestination
	{
        /// <summary>
        /// Returns a string that represents the current destination
        /// </summary>
        /// <returns>A string that represents the current destination.</returns>
        public override string ToString()
        {
            // Only the page number is formatted because this destination carries no coordinates.
            return string.Format(this.InvariantCulture, ResourceStrings.ezih(937217223), this.PageNumber);
        }
	}
}
