/*
 * Holds an integer limit, an enabled flag and a set of names. The constructor sets the limit and
 * the flag, and the name set starts empty.
 */
using System.Linq;

internal sealed class NameFilter4
{
	public NameFilter4(int extraPixels, bool simpleSpaces)
	{
		this.SetLimit(extraPixels);
		this.SetEnabled(simpleSpaces);
	}

	internal int GetLimit()
	{
		return this.extraPixels;
	}

	internal void SetLimit(int value)
	{
		this.extraPixels = value;
	}

	internal bool GetEnabled()
	{
		return this.simpleSpaces;
	}

	internal void SetEnabled(bool value)
	{
		this.simpleSpaces = value;
	}

	internal string[] GetNames()
	{
		// Returns a new array each call, so changing it does not change the set. After
		// SetNames(null), ToArray throws ArgumentNullException until AddNames creates a new set.
		return Enumerable.ToArray<string>(this.ignoredFonts);
	}

	internal void SetNames(string[] value)
	{
		if (value != null)
		{
			this.ignoredFonts = new System.Collections.Generic.HashSet<string>(value);
			return;
		}
		this.ignoredFonts = null;
	}

	public void AddNames(string[] fonts)
	{
		if (this.ignoredFonts == null)
		{
			this.ignoredFonts = new System.Collections.Generic.HashSet<string>();
		}
		// Duplicate names are kept only once, and a null array throws when it is enumerated.
		foreach (string item in fonts)
		{
			this.ignoredFonts.Add(item);
		}
	}

	private int extraPixels;

	private bool simpleSpaces;

	private System.Collections.Generic.HashSet<string> ignoredFonts = new System.Collections.Generic.HashSet<string>();
}
