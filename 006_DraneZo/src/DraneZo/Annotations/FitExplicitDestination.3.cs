namespace DraneZo.Annotations
{
	/// <summary>
	/// Defines a fit page explicit detination
	/// </summary>
	public sealed class FitExplicitDestination : ExplicitDestination
	{
        /// <summary>
        /// Returns a string that represents the current destination
        /// </summary>
        /// <returns>A string that represents the current destination.</returns>
        public override string ToString()
        {
            // Only the page number is formatted because a fit-page destination has no coordinates.
            return string.Format(this.InvariantCulture, ResourceStrings.ezih(937217160), PageNumber);
        }
	}
}
