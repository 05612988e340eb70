/*
 * Stores options as strings in its own dictionary and falls back to a second dictionary on lookup.
 * Each typed Set overload turns its value into text, joining components with ", ", and the
 * matching Get methods split on that separator and parse the parts back. All reads go through
 * GetRaw, which checks this dictionary before the fallback. Instance writes go only to this
 * dictionary, never the fallback. Get overloads with a default return it when neither dictionary
 * holds the key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

/// <summary>
/// String dictionary that falls back to a second dictionary and offers typed accessors
/// </summary>
internal sealed class LayeredDictionary : System.Collections.Generic.Dictionary<string, string>
{



    /// <summary>
    /// Fallback read after this dictionary. It is empty by default, or the caller's own dictionary
    /// object with the three-argument constructor, and it may be null because readers check for
    /// that.
    /// </summary>
    internal Dictionary<string, string> m_anEmbedDictionary;



    public LayeredDictionary()

        : base()
    {
        m_anEmbedDictionary = new Dictionary<string, string>();
    }



    public LayeredDictionary(Dictionary<string, string> source)

        : base(source)
    {
        m_anEmbedDictionary = new Dictionary<string, string>();
    }



    public LayeredDictionary(Dictionary<string, string> source, Dictionary<string, string> additionalDictionary)

        : base(source)
    {
        m_anEmbedDictionary = additionalDictionary;
    }



    /// <summary>
    /// Collects this dictionary's keys and then the fallback's into one list, so a key present in
    /// both appears twice. The returned enumerator walks that snapshot, not the live dictionaries.
    /// </summary>
    public IEnumerator<string> EnumerateAllKeys()
    {
        List<string> keyList = new List<string>();
        IEnumerator<string> enumerator;

        enumerator = this.Keys.GetEnumerator();
        while (enumerator.MoveNext())
        {
            keyList.Add(enumerator.Current);
        }

        if (m_anEmbedDictionary != null)
        {
            enumerator = m_anEmbedDictionary.Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                keyList.Add(enumerator.Current);
            }
        }

        return keyList.GetEnumerator();
    }


    /// <summary>
    /// Goes through Set, so a null value in the source is stored as an empty string and existing
    /// keys are overwritten.
    /// </summary>
    public void CopyFrom(Dictionary<string, string> source)
    {
        IEnumerator<string> enumerator = source.Keys.GetEnumerator();
        while (enumerator.MoveNext())
        {
            string key = enumerator.Current;
            Set(key, source[key]);
        }
    }



    #region Set Methods




    /// <summary>
    /// Null becomes an empty string, so values written here are never null. Returns the stored
    /// string.
    /// </summary>
    public object Set(string option, string value)
    {
        if (value == null)
        {
            value = "";
        }

        this[option] = value;
        return this[option];
    }





    public object Set(string option, string[] value)
    {
        return Set(this, option, value);
    }



    /// <summary>
    /// Joins elements with ", ", so {"a", "b"} becomes "a, b". A null array and an empty array both
    /// store "", which GetArrayV2 reads back as null.
    /// </summary>
    public static object Set(Dictionary<string, string> dictionary, string option, string[] value)
    {
        if (value == null)
        {
            dictionary[option] = "";
            return dictionary[option];
        }

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            if (i != 0)
            {
                sb.Append(", ");
            }
            sb.Append(value[i]);
        }

        dictionary[option] = sb.ToString();
        return dictionary[option];
    }



    public object Set(string option, Color value)
    {
        return Set(this, option, value);
    }

    /// <summary>
    /// Stores red, green, blue, then alpha, the order GetColor expects.
    /// </summary>
    public static object Set(Dictionary<string, string> dictionary, string option, Color value)
    {
        dictionary[option] = value.R + ", " + value.G + ", " + value.B + ", " + value.A;
        return dictionary[option];
    }



    public object Set(string option, Rectangle value)
    {
        return Set(this, option, value);
    }



    /// <summary>
    /// Stored as "X, Y, Width, Height", the layout GetRectangleF and GetRect parse.
    /// </summary>
    public static object Set(Dictionary<string, string> dictionary, string option, Rectangle value)
    {
        dictionary[option] = value.X + ", " + value.Y + ", " + value.Width + ", " + value.Height;
        return dictionary[option];
    }



    public object Set(string option, IntRect value)
    {
        return Set(this, option, value);
    }



    public static object Set(Dictionary<string, string> dictionary, string option, IntRect value)
    {

        // A null IntRect is stored as "", which GetRect turns back into null.
        dictionary[option] = (value != null) ? value.X + ", " + value.Y + ", " + value.Width + ", " + value.Height : "";
        return dictionary[option];
    }



    public object Set(string option, Size value)
    {
        return Set(this, option, value);
    }



    public static object Set(Dictionary<string, string> dictionary, string option, Size value)
    {
        dictionary[option] = value.Width + ", " + value.Height;
        return dictionary[option];
    }



    /// <summary>
    /// Assign integer
    /// </summary>
    public object Set(string option, int integer)
    {
        return Set(this, option, integer);
    }



    public static object Set(Dictionary<string, string> dictionary, string option, int integer)
    {
        dictionary[option] = Convert.ToString(integer);
        return dictionary[option];
    }



    public object Set(string option, double doubleValue)
    {
        return Set(this, option, doubleValue);
    }



    public static object Set(Dictionary<string, string> dictionary, string option, double doubleValue)
    {
        dictionary[option] = Convert.ToString(doubleValue);
        return dictionary[option];
    }



    public object Set(string option, float singleValue)
    {
        return Set(this, option, singleValue);
    }

    public static object Set(Dictionary<string, string> dictionary, string option, float singleValue)
    {
        dictionary[option] = Convert.ToString(singleValue);
        return dictionary[option];
    }



    public object Set(string option, bool boolValue)
    {
        return Set(this, option, boolValue);
    }



    public static object Set(Dictionary<string, string> dictionary, string option, bool boolValue)
    {
        dictionary[option] = Convert.ToString(boolValue);
        return dictionary[option];
    }
    #endregion

    #region Get state helper methods



    /// <summary>
    /// Looks in this dictionary first. The fallback is consulted only when the key is missing here
    /// or maps to null, so an entry here, even "", hides the fallback's value. Returns null when
    /// neither dictionary has the key.
    /// </summary>
    public string GetRaw(string option)
    {
        string retVal;
        TryGetValue(option, out retVal);
        if (retVal == null && m_anEmbedDictionary != null)
            m_anEmbedDictionary.TryGetValue(option, out retVal);
        return retVal;
    }




    public string GetRaw(string option, string output)
    {
        string result = GetRaw(option);
        if (result == null)
        {
            return output;
        }
        else
        {
            return result;
        }
    }



    public string[] GetArrayV2(string option)
    {
        return GetArrayV2(option, null);
    }



    /// <summary>
    /// Three outcomes: a missing key gives the caller's default, a stored "" gives null rather than
    /// the default, and anything else is split on ", " with empty pieces dropped.
    /// </summary>
    public string[] GetArrayV2(string option, string[] output)
    {
        string result = GetRaw(option);
        if (result == null)
        {
            return output;
        }
        else if (result.Equals(""))
        {
            return null;
        }
        else
        {
            return result.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
        }
    }




    public Color GetColor(string option)
    {
        return GetColor(option, Color.Empty);
    }



    public Color GetColor(string option, Color output)
    {
        string result = GetRaw(option);
        if (result == null)
        {
            return output;
        }
        // Expects four components in R, G, B, A order and passes alpha first to FromArgb, so "255,
        // 0, 0, 128" gives red at alpha 128. Fewer than four parts makes the indexing throw.
        string[] colorComponents = result.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
        return Color.FromArgb(int.Parse(colorComponents[3]),
            int.Parse(colorComponents[0]),
            int.Parse(colorComponents[1]),
            int.Parse(colorComponents[2]));
    }



    public RectangleF GetRectangleF(string option)
    {
        return GetRectangleF(option, RectangleF.Empty);
    }



    public RectangleF GetRectangleF(string option, RectangleF output)
    {
        string result = GetRaw(option);
        if (result == null)
        {
            return output;
        }
        string[] rectangleComponents = result.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
        // The parts are parsed as integers into a Rectangle, which converts implicitly to
        // RectangleF, so fractional values do not parse.
        return new Rectangle(int.Parse(rectangleComponents[0]),
            int.Parse(rectangleComponents[1]),
            int.Parse(rectangleComponents[2]),
            int.Parse(rectangleComponents[3]));
    }



    public IntRect GetRect(string option)
    {
        return GetRect(option, null);
    }



    public IntRect GetRect(string option, IntRect output)
    {
        string result = GetRaw(option);
        if (result == null)
        {
            return output;
        }
        // An empty string, as written for a null IntRect, reads back as null instead of the
        // default.
        if (result.Equals(""))
        {
            return null;
        }

        string[] rectangleComponents = result.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

        return new IntRect(
            int.Parse(rectangleComponents[0]),
            int.Parse(rectangleComponents[1]),
            int.Parse(rectangleComponents[2]),
            int.Parse(rectangleComponents[3])
        );
    }



    public Size GetSize(string option)
    {
        return GetSize(option, Size.Empty);
    }



    public Size GetSize(string option, Size output)
    {

        string result = GetRaw(option);
        if (result == null)
        {
            return output;
        }
        // Reads "Width, Height" and uses only the first two parts.
        string[] sizeComponents = result.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
        return new Size(int.Parse(sizeComponents[0]), int.Parse(sizeComponents[1]));
    }



    public int GetInt(string option)
    {
        return GetInt(option, 0);
    }



    //Returns Integer.
    public int GetInt(string option, int output)
    {
        // The default is turned into text and passed to GetRaw, so a missing key parses the
        // default back. A stored value that is not an integer, including "", makes Convert.ToInt32
        // throw.
        return Convert.ToInt32(GetRaw(option, Convert.ToString(output)));
    }



    public double GetDouble(string option)
    {
        return GetDouble(option, 0);
    }



    public double GetDouble(string option, double output)
    {
        // Same path as GetInt, with the default formatted and parsed in the current culture.
        return Convert.ToDouble(GetRaw(option, Convert.ToString(output)));
    }



    public float GetFloat(string option)
    {
        return GetFloat(option, 0);
    }



    public float GetFloat(string option, float output)
    {
        return Convert.ToSingle(GetRaw(option, Convert.ToString(output)));
    }



    //Returns Boolean.
    public bool GetBool(string option)
    {
        return GetBool(option, false);
    }



    //Returns Boolean. "output" is used if the value bound to this option was never set.
    public bool GetBool(string option, bool output)
    {

        // Set stores booleans as "True" or "False". Convert.ToBoolean accepts those in any letter
        // case, and other text such as "1" throws.
        string intState = GetRaw(option, Convert.ToString(output));
        return Convert.ToBoolean(intState);
    }


    #endregion
}
