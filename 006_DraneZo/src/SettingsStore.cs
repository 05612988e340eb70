/*
 * Keeps settings as a string-keyed dictionary of mostly text values, with a second fallback
 * dictionary consulted on reads. Setters turn colors, rectangles, sizes, numbers, booleans and
 * string arrays into text joined by one separator from StringTable5, and one marker string stands
 * in for null. Matrices are kept as objects instead. Getters fetch text through GetRawString,
 * which prefers this dictionary over the fallback, then split and parse it, returning the caller's
 * default when the key is absent. The static Store methods write the same formats into any
 * dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Linq;

internal sealed class SettingsStore : Dictionary<string, object>
{
  /// <summary>
  /// Read-side source of values: getters other than GetMatrix use it only when a key is missing
  /// here, and no setter writes to it.
  /// </summary>
  protected internal Dictionary<string, object> fallback;

  public SettingsStore() => this.fallback = new Dictionary<string, object>();

  public SettingsStore(Dictionary<string, object> dictionary)
    : base((IDictionary<string, object>) dictionary)
  {
    this.fallback = new Dictionary<string, object>();
  }

  /// <summary>
  /// Copies dict into this store but keeps ext itself as the fallback, so later changes to ext show
  /// through reads.
  /// </summary>
  public SettingsStore(Dictionary<string, object> dict, Dictionary<string, object> ext)
    : base((IDictionary<string, object>) dict)
  {
    this.fallback = ext;
  }

  /// <summary>
  /// Yields own keys first, then fallback keys, so a key present in both appears twice. The list is
  /// built up front, so later changes don't affect a returned enumerator.
  /// </summary>
  public IEnumerator<string> EnumerateKeys()
  {
    IList<string> stringList = (IList<string>) new List<string>();
    using (IEnumerator<string> enumerator = this.Keys.GetEnumerator())
    {
      while (((IEnumerator) enumerator).MoveNext())
      {
        string current = enumerator.Current;
        stringList.Add(current);
      }
    }
    if (this.fallback != null)
    {
      using (IEnumerator<string> enumerator = this.fallback.Keys.GetEnumerator())
      {
        while (((IEnumerator) enumerator).MoveNext())
        {
          string current = enumerator.Current;
          stringList.Add(current);
        }
      }
    }
    return stringList.GetEnumerator();
  }

  /// <summary>
  /// Passes every entry through SetString, so each value must be a string or the cast throws. Null
  /// values become the null marker, and existing keys are overwritten.
  /// </summary>
  public void MergeFrom(Dictionary<string, object> other)
  {
    IEnumerator<string> enumerator = other.Keys.GetEnumerator();
    while (((IEnumerator) enumerator).MoveNext())
    {
      string index = enumerator.Current;
      this.SetString(index, (string) other[index]);
    }
  }

  public void PrintAll()
  {
    IEnumerator<string> enumerator = this.Keys.GetEnumerator();
    while (((IEnumerator) enumerator).MoveNext())
    {
      string current = enumerator.Current;
      // Prints own keys only, not fallback ones. A null value prints as empty because the
      // null-conditional ToString yields null.
      Console.WriteLine(current + StringTable5.Lookup(-844765738) + this[current]?.ToString());
    }
  }

  public object SetString(string key, string value)
  {
    // Storing the marker instead of null lets GetStringArray and GetEdges tell a key set to null
    // apart from a missing key.
    this[key] = value == null ? (object) StringTable5.Lookup(-844753787) : (object) value;
    return this[key];
  }

  public object SetStringArray(string key, string[] arr)
  {
    return SettingsStore.StoreStringArray((Dictionary<string, object>) this, key, arr);
  }

  /// <summary>
  /// Joins elements with no trailing separator, so {"a","b"} becomes a, separator, b. An empty
  /// array becomes an empty string, and a null array becomes the null marker.
  /// </summary>
  public static object StoreStringArray(
    Dictionary<string, object> dict,
    string key,
    string[] arr)
  {
    if (arr == null)
    {
      dict[key] = (object) StringTable5.Lookup(-844753787);
      return dict[key];
    }
    StringBuilder stringBuilder = new StringBuilder();
    for (int index = 0; index < arr.Length; ++index)
    {
      if (index != 0)
        stringBuilder.Append(StringTable5.Lookup(-844758424));
      stringBuilder.Append(arr[index]);
    }
    dict[key] = (object) stringBuilder.ToString();
    return dict[key];
  }

  public object SetColor(string key, System.Drawing.Color color)
  {
    return SettingsStore.StoreColor((Dictionary<string, object>) this, key, color);
  }

  public static object StoreColor(
    Dictionary<string, object> dict,
    string key,
    System.Drawing.Color color)
  {
    // Order is R, G, B, A with alpha last; R=10, G=20, B=30, A=255 is written as 10, 20, 30, 255
    // joined by the separator.
    dict[key] = (object) (color.R.ToString() + StringTable5.Lookup(-844758424) + (object) color.G + StringTable5.Lookup(-844758424) + (object) color.B + StringTable5.Lookup(-844758424) + (object) color.A);
    return dict[key];
  }

  public object SetRectangle(string key, System.Drawing.Rectangle rect)
  {
    return SettingsStore.StoreRectangle((Dictionary<string, object>) this, key, rect);
  }

  public static object StoreRectangle(
    Dictionary<string, object> dict,
    string key,
    System.Drawing.Rectangle rect)
  {
    dict[key] = (object) (rect.X.ToString() + StringTable5.Lookup(-844758424) + (object) rect.Y + StringTable5.Lookup(-844758424) + (object) rect.Width + StringTable5.Lookup(-844758424) + (object) rect.Height);
    return dict[key];
  }

  public object SetEdges(string key, IntRect rect)
  {
    return SettingsStore.StoreEdges((Dictionary<string, object>) this, key, rect);
  }

  public static object StoreEdges(
    Dictionary<string, object> dict,
    string key,
    IntRect rect)
  {
    // Unlike StoreRectangle, this accepts null and records the null marker, which GetEdges maps
    // back to null.
    if (rect == (IntRect) null)
    {
      dict[key] = (object) StringTable5.Lookup(-844753787);
      return dict[key];
    }
    dict[key] = (object) (rect.X.ToString() + StringTable5.Lookup(-844758424) + (object) rect.Y + StringTable5.Lookup(-844758424) + (object) rect.Width + StringTable5.Lookup(-844758424) + (object) rect.Height);
    return dict[key];
  }

  public object SetSize(string key, System.Drawing.Size size)
  {
    return SettingsStore.StoreSize((Dictionary<string, object>) this, key, size);
  }

  public static object StoreSize(
    Dictionary<string, object> dict,
    string key,
    System.Drawing.Size size)
  {
    dict[key] = (object) (size.Width.ToString() + StringTable5.Lookup(-844758424) + (object) size.Height);
    return dict[key];
  }

  public object SetInt(string key, int value)
  {
    return SettingsStore.StoreInt((Dictionary<string, object>) this, key, value);
  }

  public static object StoreInt(
    Dictionary<string, object> dict,
    string key,
    int value)
  {
    dict[key] = (object) Convert.ToString(value);
    return dict[key];
  }

  public object SetDouble(string key, double value)
  {
    return SettingsStore.StoreDouble((Dictionary<string, object>) this, key, value);
  }

  public static object StoreDouble(
    Dictionary<string, object> dict,
    string key,
    double value)
  {
    // Convert.ToString uses the current culture's number format, so GetDouble and GetFloat read
    // the text back as written only under the same culture.
    dict[key] = (object) Convert.ToString(value);
    return dict[key];
  }

  public object SetFloat(string key, float value)
  {
    return SettingsStore.StoreFloat((Dictionary<string, object>) this, key, value);
  }

  public static object StoreFloat(
    Dictionary<string, object> dict,
    string key,
    float value)
  {
    dict[key] = (object) Convert.ToString(value);
    return dict[key];
  }

  public object SetBool(string key, bool value)
  {
    return SettingsStore.StoreBool((Dictionary<string, object>) this, key, value);
  }

  public static object StoreBool(
    Dictionary<string, object> dict,
    string key,
    bool value)
  {
    dict[key] = (object) Convert.ToString(value);
    return dict[key];
  }

  public object SetMatrix(string key, Matrix m)
  {
    return SettingsStore.StoreMatrix((Dictionary<string, object>) this, key, m);
  }

  public static object StoreMatrix(
    Dictionary<string, object> dict,
    string key,
    Matrix m)
  {
    // Stores the Matrix object itself rather than text, so only GetMatrix reads this key; the
    // string getters cast values to string.
    dict[key] = (object) m;
    return dict[key];
  }

  public string GetRawString(string key)
  {
    // Own entries win over the fallback, so with "x" in both the own value is returned. A key
    // found in neither gives null, and a stored non-string makes the cast throw.
    if (((Dictionary<string, object>) this).ContainsKey(key))
      return (string) this[key];
    return fallback.ContainsKey(key) ? (string) fallback[key] : (string) null;
  }

  public string GetRawString(string key, string defaultValue)
  {
    string val = this.GetRawString(key);
    // Empty text counts as missing here. So GetInt with default 5 on a missing or empty key
    // converts "5" and returns 5.
    return string.IsNullOrEmpty(val) ? defaultValue : val;
  }

  public string[] GetStringArray(string key)
  {
    return this.GetStringArray(key, (string[]) null);
  }

  public string[] GetStringArray(string key, string[] defaultValue)
  {
    string str = this.GetRawString(key);
    if (str == null)
      return defaultValue;
    // A missing key gives the default, while the null marker gives null. RemoveEmptyEntries drops
    // empty pieces, so a stored empty array reads back as empty, and {"a","","b"} reads back as
    // {"a","b"}.
    return str.Equals(StringTable5.Lookup(-844753787)) ? (string[]) null : str.Split(new string[1]
    {
      StringTable5.Lookup(-844758424)
    }, StringSplitOptions.RemoveEmptyEntries);
  }

  public System.Drawing.Color GetColor(string key)
  {
    return this.GetColor(key, System.Drawing.Color.Empty);
  }

  public System.Drawing.Color GetColor(string key, System.Drawing.Color defaultValue)
  {
    string str = this.GetRawString(key);
    if (str == null)
      return defaultValue;
    string[] strArray = str.Split(new string[1]
    {
      StringTable5.Lookup(-844758424)
    }, StringSplitOptions.RemoveEmptyEntries);
    // Stored order is R, G, B, A, but FromArgb takes alpha first, so 10, 20, 30, 255 becomes
    // FromArgb(255, 10, 20, 30).
    return System.Drawing.Color.FromArgb(int.Parse(strArray[3]), int.Parse(strArray[0]), int.Parse(strArray[1]), int.Parse(strArray[2]));
  }

  public RectangleF GetRectangleF(string key)
  {
    return this.GetRectangleF(key, RectangleF.Empty);
  }

  public RectangleF GetRectangleF(string key, RectangleF defaultValue)
  {
    string str = this.GetRawString(key);
    if (str == null)
      return defaultValue;
    string[] strArray = str.Split(new string[1]
    {
      StringTable5.Lookup(-844758424)
    }, StringSplitOptions.RemoveEmptyEntries);
    // Values are parsed as integers X, Y, Width, Height and converted from Rectangle, so the
    // result never has fractional parts.
    return (RectangleF) new System.Drawing.Rectangle(int.Parse(strArray[0]), int.Parse(strArray[1]), int.Parse(strArray[2]), int.Parse(strArray[3]));
  }

  public IntRect GetEdges(string key)
  {
    return this.GetEdges(key, (IntRect) null);
  }

  public IntRect GetEdges(string key, IntRect defaultValue)
  {
    string str = this.GetRawString(key);
    if (str == null)
      return defaultValue;
    // The null marker yields null here, which differs from a missing key, which yields
    // defaultValue.
    if (str.Equals(StringTable5.Lookup(-844753787)))
      return (IntRect) null;
    string[] strArray = str.Split(new string[1]
    {
      StringTable5.Lookup(-844758424)
    }, StringSplitOptions.RemoveEmptyEntries);
    return new IntRect(int.Parse(strArray[0]), int.Parse(strArray[1]), int.Parse(strArray[2]), int.Parse(strArray[3]));
  }

  public System.Drawing.Size GetSize(string key)
  {
    return this.GetSize(key, System.Drawing.Size.Empty);
  }

  public System.Drawing.Size GetSize(string key, System.Drawing.Size defaultValue)
  {
    string str = this.GetRawString(key);
    if (str == null)
      return defaultValue;
    string[] strArray = str.Split(new string[1]
    {
      StringTable5.Lookup(-844758424)
    }, StringSplitOptions.RemoveEmptyEntries);
    return new System.Drawing.Size(int.Parse(strArray[0]), int.Parse(strArray[1]));
  }

  public int GetInt(string key)
  {
    return this.GetInt(key, 0);
  }

  public int GetInt(string key, int defaultValue)
  {
    // The default is turned into text so GetRawString can substitute it, then the result is
    // parsed. Non-numeric stored text makes Convert.ToInt32 throw FormatException.
    return Convert.ToInt32(this.GetRawString(key, Convert.ToString(defaultValue)));
  }

  public double GetDouble(string key)
  {
    return this.GetDouble(key, 0.0);
  }

  public double GetDouble(string key, double defaultValue)
  {
    return Convert.ToDouble(this.GetRawString(key, Convert.ToString(defaultValue)));
  }

  public float GetFloat(string key)
  {
    return this.GetFloat(key, 0.0f);
  }

  public float GetFloat(string key, float defaultValue)
  {
    return Convert.ToSingle(this.GetRawString(key, Convert.ToString(defaultValue)));
  }

  public Matrix GetMatrix(string key)
  {
    // Looks only in this dictionary, never the fallback.
    if (((Dictionary<string, object>) this).ContainsKey(key))
      return (Matrix) this[key];
    return (Matrix) null;
  }

  public Matrix GetMatrix(string key, Matrix defaultValue)
  {
    if (((Dictionary<string, object>) this).ContainsKey(key))
      return (Matrix) this[key];
    return defaultValue;
  }

  public bool GetBool(string key)
  {
    return this.GetBool(key, false);
  }

  public bool GetBool(string key, bool defaultValue)
  {
    // Convert.ToBoolean reads the True or False text that StoreBool writes, ignoring case.
    return Convert.ToBoolean(this.GetRawString(key, Convert.ToString(defaultValue)));
  }
}
