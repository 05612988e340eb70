/// <summary>
/// Adds nothing to ReservedKeywordList beyond a public parameterless constructor.
/// </summary>
internal sealed class PlaceholderLayer : ReservedKeywordList
	{
		// Constructors
		public PlaceholderLayer()
		{
		}
	}
