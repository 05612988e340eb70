/// <summary>
/// Lazily yields each ily in the collection whose gokv check, given that collection, returns true.
/// </summary>
internal static class ElementFilterExtensions
{
	public static System.Collections.Generic.IEnumerable<ily> Filter(this dgr collection)
	{
		foreach (ily current in (System.Collections.Generic.IEnumerable<ily>)(object)collection)
		{
			if (current.gokv(collection))
			{
				yield return current;
			}
		}
	}
}
