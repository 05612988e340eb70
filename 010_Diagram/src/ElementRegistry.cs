using System;
using System.Collections;

/// <summary>
/// Static table mapping placeholder names to the resolvers that produce their text.
/// </summary>
internal sealed class ElementRegistry
{
	private static Hashtable elements;

	public ElementRegistry()
	{
	}

	static ElementRegistry()
	{
		elements = new Hashtable();
        elements[StringTable.GetString2(-231399412)] = new ValueStringConverter();
        elements[StringTable.GetString2(-231399419)] = new StringFormatter2();
        elements[StringTable.GetString2(-231399394)] = new StringValueConverter();
        elements[StringTable.GetString2(-231399401)] = new TextResolver();
        elements[StringTable.GetString2(-231399192)] = new ValueFormatter2();
        elements[StringTable.GetString2(-231399199)] = new UnitFormatter();
        elements[StringTable.GetString2(-231399174)] = new cca();
        elements[StringTable.GetString2(-231399181)] = new TextFormatter();
        elements[StringTable.GetString2(-231399228)] = new TextExtractor();
        // Two different keys share the same resolver type.
        elements[StringTable.GetString2(-231399203)] = new TextExtractor();
	}

	/// <summary>
	/// Retrieve element definition by specified Universal Name.
	/// </summary>
	/// <param name="uName">The Universal Name.</param>
	/// <returns>
	///		Element definition corresponding to specified Universal Name, 
	///		or <c>null</c> if nothing can be found.
	/// </returns>
	public static INameResolver Find(string uName)
	{
		return (INameResolver)elements[uName];
	}

	/// <summary>
	/// Gets visio element defintion universal names.
	/// </summary>
	public static System.Collections.ICollection GetKeys()
	{
		return elements.Keys;
	}

	public static string Localize(string text, SessionInfo conext)
	{
		// Null and empty input are returned unchanged.
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		string retText = text;

		ArrayList keys = new ArrayList(GetKeys());
		// Keys are sorted before replacing, so the order in which overlapping placeholders are
		// substituted is fixed.
		keys.Sort(new nr());

		foreach (string key in keys)
		{
			INameResolver ed = Find(key);
			if (ed != null)
			{
				string value = ed.ResolveName(conext);
				// Each replacement runs on the output of the previous one, so a resolved value
				// containing a later key is replaced again.
				retText = retText.Replace(key, value);
			}
		}
		return retText;
	}
}
