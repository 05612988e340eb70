/// <summary>
/// Holds NamedValue, an immutable name and description pair set only by its constructor.
/// </summary>
internal sealed class Keys
{
	internal struct NamedValue
	{
		internal readonly string Name;

		internal readonly string Description;

		internal NamedValue(string name, string description)
		{
			Name = name;
			Description = description;
		}
	}
}
