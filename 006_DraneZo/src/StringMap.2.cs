/*
 * A string-to-string map whose dictionary is created lazily on the first SetValue; reads made
 * before that report no key and return null.
 */
using System.Collections.Generic;

internal sealed class StringMap
{
  private Dictionary<string, string> values;

  internal void SetValue(string key, string value)
  {
		if (values == null)
		{
				values = new Dictionary<string, string>();
		}
		// Setting an existing key replaces its value instead of throwing as Dictionary.Add would.
		if (ContainsKey(key))
		{
				values[key] = value;
		}
		else
		{
				values.Add(key, value);
		}
  }

  internal void SetValue(string key, int value)
  {
		if (values == null)
		{
				values = new Dictionary<string, string>();
		}
		if (ContainsKey(key))
		{
				values[key] = value.ToString();
		}
		else
		{
				values.Add(key, value.ToString());
		}
  }

  internal void SetValue(string key, float value)
  {
		if (values == null)
		{
				values = new Dictionary<string, string>();
		}
		if (ContainsKey(key))
		{
				// Numbers are stored through ToString with the current culture, so 1.5 may be
				// stored as "1,5" on some locales.
				values[key] = value.ToString();
		}
		else
		{
				values.Add(key, value.ToString());
		}
  }

  internal bool ContainsKey(string key)
  {
		if (values != null)
		{
				return values.ContainsKey(key);
		}
		return false;
  }

  /// <summary>
  /// A missing key gives null rather than a KeyNotFoundException.
  /// </summary>
  internal string GetValue(string key)
  {
		if (values != null && values.ContainsKey(key))
		{
				return values[key];
		}
		return null;
  }
}
