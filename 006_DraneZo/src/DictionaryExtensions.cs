/*
 * Returns the value under key only when its runtime type is exactly T; otherwise returns
 * default(T).
 */
using System.Collections.Generic;

internal static class DictionaryExtensions
{
	public static T GetTypedValue<T>(Dictionary<string, object> dictionary, string key)
	{
		if (dictionary.ContainsKey(key))
		{
			object obj = dictionary[key];
			if (obj != null && obj.GetType() == typeof(T))
			{
				return (T)obj;
			}
		}
		return default(T);
	}
}
