/*
 * Stores typed settings as strings in a string-keyed dictionary and parses them back on read. Each
 * Set overload writes a text form under the key and returns the stored object. Composite values
 * such as colors, rectangles, paddings, sizes and arrays are joined with one shared separator, and
 * null arrays or paddings store a separate marker string. Readers go through GetValue, which
 * checks this dictionary first and then bapv, and they split on the same separator. Writers and
 * readers must therefore agree on field order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed partial class PropertyDictionary : Dictionary<string, object>
{
    /// <summary>
    /// Lists this dictionary's keys and then bapv's, so a key present in both appears twice.
    /// Because a snapshot list is built, later changes do not disturb the returned enumerator.
    /// </summary>
    public IEnumerator<string> AllKeys()
    {
        IList<string> keys = new List<string>();
        foreach (string key in base.Keys)
        {
            keys.Add(key);
        }
        if (bapv != null)
        {
            foreach (string key in bapv.Keys)
            {
                keys.Add(key);
            }
        }
        return keys.GetEnumerator();
    }

    /// <summary>
    /// Each source value is cast to string, so a non-string value throws InvalidCastException. Null
    /// values pass through Set and become the marker.
    /// </summary>
    public void CopyFrom(Dictionary<string, object> source)
    {
        foreach (string key in source.Keys)
        {
            this.Set(key, (string)source[key]);
        }
    }

    public object Set(string key, string value)
    {
        // Null becomes the marker string, which GetStringArray and GetPadding later turn back into
        // null.
        base[key] = value == null ? StringTable.aavq(243319837) : value;
        return base[key];
    }

    public object Set(string key, string[] values)
    {
        return Set(this, key, values);
    }

    public static object Set(Dictionary<string, object> target, string key, string[] values)
    {
        if (values == null)
        {
            target[key] = StringTable.aavq(243319837);
            return target[key];
        }
        // Elements are joined with the separator and no trailing one, so {"a","b"} becomes a,
        // separator, b. Reads drop empty pieces, so {"a","","b"} reads back as two items, and an
        // empty array stores an empty string.
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                builder.Append(StringTable.aavq(243326127));
            }
            builder.Append(values[i]);
        }
        target[key] = builder.ToString();
        return target[key];
    }

    public object Set(string key, Color value)
    {
        return Set(this, key, value);
    }

    public static object Set(Dictionary<string, object> target, string key, Color value)
    {
        // Fields are written in R, G, B, A order. Color.Red (255,0,0,255) is stored as 255, 0, 0,
        // 255 with separators between them, and GetColor reads alpha from the fourth field.
        target[key] = string.Concat(new string[]
        {
            value.R.ToString(), StringTable.aavq(243326127),
            value.G.ToString(), StringTable.aavq(243326127),
            value.B.ToString(), StringTable.aavq(243326127),
            value.A.ToString()
        });
        return target[key];
    }

    public object Set(string key, Rectangle value)
    {
        return Set(this, key, value);
    }

    public static object Set(Dictionary<string, object> target, string key, Rectangle value)
    {
        // Fields are written as X, Y, Width, Height, matching the indexes GetRectangleF reads.
        target[key] = string.Concat(new string[]
        {
            value.X.ToString(), StringTable.aavq(243326127),
            value.Y.ToString(), StringTable.aavq(243326127),
            value.Width.ToString(), StringTable.aavq(243326127),
            value.Height.ToString()
        });
        return target[key];
    }

    public object Set(string key, Padding value)
    {
        return Set(this, key, value);
    }

    public static object Set(Dictionary<string, object> target, string key, Padding value)
    {
        // A null padding is stored as the marker string, and GetPadding maps the marker back to
        // null.
        if (value == null)
        {
            target[key] = StringTable.aavq(243319837);
            return target[key];
        }
        // Fields dozo through dozr are written in that order, and GetPadding passes them back to
        // the constructor by position.
        target[key] = string.Concat(new string[]
        {
            value.dozo.ToString(), StringTable.aavq(243326127),
            value.dozp.ToString(), StringTable.aavq(243326127),
            value.dozq.ToString(), StringTable.aavq(243326127),
            value.dozr.ToString()
        });
        return target[key];
    }

    public object Set(string key, Size value)
    {
        return Set(this, key, value);
    }

    public static object Set(Dictionary<string, object> target, string key, Size value)
    {
        target[key] = string.Concat(value.Width.ToString(), StringTable.aavq(243326127), value.Height.ToString());
        return target[key];
    }

    public object Set(string key, int value)
    {
        return Set(this, key, value);
    }

    public static object Set(Dictionary<string, object> target, string key, int value)
    {
        target[key] = Convert.ToString(value);
        return target[key];
    }

    public object Set(string key, double value)
    {
        return Set(this, key, value);
    }

    public static object Set(Dictionary<string, object> target, string key, double value)
    {
        target[key] = Convert.ToString(value);
        return target[key];
    }

    public object Set(string key, float value)
    {
        return Set(this, key, value);
    }

    public static object Set(Dictionary<string, object> target, string key, float value)
    {
        target[key] = Convert.ToString(value);
        return target[key];
    }

    public object Set(string key, bool value)
    {
        return Set(this, key, value);
    }

    public static object Set(Dictionary<string, object> target, string key, bool value)
    {
        target[key] = Convert.ToString(value);
        return target[key];
    }

    /// <summary>
    /// Returns null when the key is in neither dictionary. A stored value that is not a string
    /// throws InvalidCastException.
    /// </summary>
    public string GetValue(string key)
    {
        if (base.ContainsKey(key))
        {
            return (string)base[key];
        }
        if (bapv != null && bapv.ContainsKey(key))
        {
            return (string)bapv[key];
        }
        return null;
    }

    public string GetValue(string key, string defaultValue)
    {
        // A missing key and an empty string both fall back to defaultValue.
        string value = GetValue(key);
        return !string.IsNullOrEmpty(value) ? value : defaultValue;
    }

    public string[] GetStringArray(string key)
    {
        return GetStringArray(key, null);
    }

    /// <summary>
    /// There are three outcomes: a missing key returns defaultValue, the marker returns null, and
    /// any other text is split with empty pieces removed.
    /// </summary>
    public string[] GetStringArray(string key, string[] defaultValue)
    {
        string value = GetValue(key);
        if (value == null)
        {
            return defaultValue;
        }
        if (value.Equals(StringTable.aavq(243319837)))
        {
            return null;
        }
        return value.Split(new string[] { StringTable.aavq(243326127) }, StringSplitOptions.RemoveEmptyEntries);
    }

    public Color GetColor(string key)
    {
        return GetColor(key, Color.Empty);
    }

    public Color GetColor(string key, Color defaultValue)
    {
        string value = GetValue(key);
        if (value == null)
        {
            return defaultValue;
        }
        string[] parts = value.Split(new string[] { StringTable.aavq(243326127) }, StringSplitOptions.RemoveEmptyEntries);
        // Color.FromArgb takes alpha first, so parts[3] leads. Fewer than four fields throws
        // IndexOutOfRangeException, and non-numeric text throws FormatException.
        return Color.FromArgb(int.Parse(parts[3]), int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
    }

    public RectangleF GetRectangleF(string key)
    {
        return GetRectangleF(key, RectangleF.Empty);
    }

    public RectangleF GetRectangleF(string key, RectangleF defaultValue)
    {
        string value = GetValue(key);
        if (value == null)
        {
            return defaultValue;
        }
        string[] parts = value.Split(new string[] { StringTable.aavq(243326127) }, StringSplitOptions.RemoveEmptyEntries);
        // Builds an integer Rectangle from the four fields, which is converted implicitly to
        // RectangleF on return.
        return new Rectangle(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
    }

    public Padding GetPadding(string key)
    {
        return GetPadding(key, null);
    }

    public Padding GetPadding(string key, Padding defaultValue)
    {
        string value = GetValue(key);
        if (value == null)
        {
            return defaultValue;
        }
        // The marker yields null even when a non-null default was supplied.
        if (value.Equals(StringTable.aavq(243319837)))
        {
            return null;
        }
        string[] parts = value.Split(new string[] { StringTable.aavq(243326127) }, StringSplitOptions.RemoveEmptyEntries);
        return new Padding(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
    }

    public Size GetSize(string key)
    {
        return GetSize(key, Size.Empty);
    }

    public Size GetSize(string key, Size defaultValue)
    {
        string value = GetValue(key);
        if (value == null)
        {
            return defaultValue;
        }
        string[] parts = value.Split(new string[] { StringTable.aavq(243326127) }, StringSplitOptions.RemoveEmptyEntries);
        // Needs at least two fields, Width and then Height.
        return new Size(int.Parse(parts[0]), int.Parse(parts[1]));
    }

    public int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    public int GetInt(string key, int defaultValue)
    {
        // The default is turned into text and parsed back, so a missing or empty key returns
        // defaultValue. Stored non-numeric text throws FormatException.
        return Convert.ToInt32(GetValue(key, Convert.ToString(defaultValue)));
    }

    public double GetDouble(string key)
    {
        return GetDouble(key, 0d);
    }

    public double GetDouble(string key, double defaultValue)
    {
        return Convert.ToDouble(GetValue(key, Convert.ToString(defaultValue)));
    }

    public float GetFloat(string key)
    {
        return GetFloat(key, 0f);
    }

    public float GetFloat(string key, float defaultValue)
    {
        return Convert.ToSingle(GetValue(key, Convert.ToString(defaultValue)));
    }

    public bool GetBool(string key)
    {
        return GetBool(key, false);
    }

    public bool GetBool(string key, bool defaultValue)
    {
        // Convert.ToBoolean accepts only True or False text in any letter case; any other text
        // throws FormatException.
        return Convert.ToBoolean(GetValue(key, Convert.ToString(defaultValue)));
    }
}
