/// <summary>
/// Keeps ten property-name keywords and resolves a name against them. "Untitled" yields the text's
/// length, each of the other nine yields a PropertyAccessor over the text and name, and an unknown
/// or null name returns null or throws. InvokeStatic calls a named TextHelper method with the text
/// placed before the given arguments.
/// </summary>
internal sealed class NameResolver
{
	public static ElementList3<string> Keywords;

	static NameResolver()
	{
		string[] collection = new string[10]
		{
			"Untitled",
			"App1",
			"App3",
			"App2",
			"App4",
			"Title",
			"Titl",
			"Subj",
			"Auth",
			"Keyw"
		};
		Keywords = new ElementList3<string>(collection);
	}

	public static object ResolveToken(string text, string name, bool throwIfMissing)
	{
		string key = name;
		if (key != null)
		{
			// The lookup table lives in WidthTables.adwr and is built once, on the first call. Its
			// numbering differs from Keywords, but only 0 versus the rest matters below.
			if (WidthTables.adwr == null)
			{
				System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(10);
				dictionary.Add("Untitled", 0);
				dictionary.Add("App2", 1);
				dictionary.Add("App4", 2);
				dictionary.Add("Title", 3);
				dictionary.Add("Titl", 4);
				dictionary.Add("Subj", 5);
				dictionary.Add("Auth", 6);
				dictionary.Add("Keyw", 7);
				dictionary.Add("App3", 8);
				dictionary.Add("App1", 9);
				WidthTables.adwr = dictionary;
			}
			if (WidthTables.adwr.TryGetValue(key, out var value))
			{
				switch (value)
				{
				case 0:
					return text.Length;
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
					return new PropertyAccessor(text, name, 0);
				}
			}
		}
		// A null name also arrives here, as does an unknown one.
		if (throwIfMissing)
		{
			throw ExceptionWrapper.Wrap(ValueConverter2.cqab(ValueConverter2.cqab("Unable to read value of the system property ", name), "."));
		}
		return null;
	}

	public static object InvokeStatic(string text, string methodName, object[] arguments)
	{
		object[] array = null;
		if (arguments == null)
		{
			// Without arguments, the call receives the text alone.
			string[] array2 = new string[1] { text };
			array = array2;
		}
		else
		{
			// Arguments shift up by one so the text sits at index 0, e.g. ("s", m, [a, b]) becomes
			// ["s", a, b].
			array = new object[arguments.Length + 1];
			int index = 0;
			int count = arguments.Length;
			while (index < count)
			{
				int current = index++;
				array[current + 1] = arguments[current];
			}
			array[0] = text;
		}
		return ValueConverter2.cpzw(typeof(TextHelper), methodName, array);
	}
}
