/*
 * Holds an optional replacement table and a character mapping hook that by default returns each
 * character unchanged.
 */
namespace DraneZo.Text
{
	/// <summary>Represents Font Substitution Configuration</summary>
	public class FontSubstitution
	{
		private FontFile2 replacementTable;

		internal FontFile2 GetReplacementTable()
		{
			return replacementTable;
		}

		internal void SetReplacementTable(FontFile2 value)
		{
			replacementTable = value;
		}

		internal virtual char MapCharacter(char c)
		{
			return c;
		}
	}
}
