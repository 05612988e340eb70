/// <summary>
/// Holds no fields and has only an empty public constructor.
/// </summary>
internal sealed class PlaceholderHolder

{

	public PlaceholderHolder()

	{

	}

}
