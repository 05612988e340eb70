using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

/// <summary>
/// Provides a dictionary of attributes. GDI+ immutable types are supported, such as Size and Drawing2D.Matrix.
/// </summary>
internal sealed class LayeredDictionary : Dictionary<string, object>
{
    /// <summary>
    /// Used internally to store inherited attributes without copying the inherited attributes.
    /// </summary>
    protected internal Dictionary<string, object> fallback;


    /// <summary>
    /// Creates an instance of the LayeredDictionary type.
    /// </summary>
    public LayeredDictionary() : base()
    {
        // The fallback starts empty rather than null, so GetAttributeAsString can check it without
        // a null test.
        this.fallback = new Dictionary<string, object>();
    }

    /// <summary>
    /// Creates an instance of the LayeredDictionary type.
    /// </summary>
    public LayeredDictionary(Dictionary<string, object> original)
        : base(original)
    {
        this.fallback = new Dictionary<string, object>();
    }

    /// <summary>
    /// Creates an instance of the LayeredDictionary type.
    /// </summary>
    public LayeredDictionary(Dictionary<string, object> original, 
                          Dictionary<string, object> parent) : base(original)
    {
        // The parent dictionary is kept by reference, not copied, so later changes to it show
        // through lookups here. Passing null makes every lookup that misses this layer throw.
        this.fallback = parent;
    }

    /// <summary>
    /// Gets an enumerator that visits each key and each fallback key.
    /// </summary>
    public IEnumerator<string> EnumerateAllKeys()
    {
        // Keys present in both this layer and the fallback are listed twice; no de-duplication is
        // done.
        string key;
        IList<string> keyList = new List<string>();

        foreach (string key2 in this.Keys)
        {
            key = key2;
            keyList.Add(key);
        }
        // The null check matters only for the three-argument constructor, since the other
        // constructors never leave the fallback null.
        if (this.fallback != null)
            foreach (string key3 in this.fallback.Keys)
                keyList.Add(key3);
        return keyList.GetEnumerator();
    }

    /// <summary>
    /// Adds all attributes in the specified dictionary to this one.
    /// </summary>
    public void MergeFrom(Dictionary<string, object> attr)
    {
        // Every value in attr must be a string, or the cast throws InvalidCastException. A null
        // value is stored as the text "null" by SetText.
        IEnumerator<string> keys = attr.Keys.GetEnumerator();
        while (keys.MoveNext())
        {
            string key = keys.Current;
            this.SetText(key, (string)attr[key]);
        }
    }

    /// <summary>
    /// Writes all key/value pairs to the console.
    /// </summary>
    public void PrintAll()
    {
        IEnumerator<string> keys = this.Keys.GetEnumerator();
        while (keys.MoveNext())
        {
            string key = keys.Current;
            Console.WriteLine(key + " = " + this[key]?.ToString());
        }
    }

    /// <summary>
    /// Adds the specified attribute to this attribute dictionary.
    /// </summary>
    /// <param name="name">The name of the attribute. If the attribute already exists, it's overwritten.</param>
    /// <param name="value">The attribute's value.</param>
    public object SetText(string name, string value)
    {
        string key = name;
        // Null is stored as the literal text "null", and the array and quad readers turn it back
        // into null. The other typed readers do not, and would try to parse it.
        string val = (value == null) ? "null" : value;

        this[key] = val;

        return this[name];
    }

    /// <summary>
    /// Adds the specified attribute to this attribute dictionary. The items in the string[] array are joined 
    /// with a space character. If an item in the array is null, it's value is ignored.
    /// </summary>
    public object SetArray(string name, string[] value)
    {
        return StoreArray(this, name, value);
    }

    /// <summary>
    /// Adds the specified attribute to the specified attribute dictionary. The items in the string[] array are joined 
    /// with a space character. If an item in the array is null, it's value is ignored.
    /// </summary>
    public static object StoreArray(Dictionary<string,object> attr, string name, string[] value)
    {
        // A null array becomes the text "null", so GetArrayOr can tell it apart from a missing
        // key.
        if (value == null)
            attr[name] = "null";
        else
        {
            StringBuilder buf = new StringBuilder();
            // Null items append nothing but still get a separator, so {"a", null, "b"} becomes "a
            // b". The empty entry is dropped again when the value is split on read.
            for (int i = 0; i < value.Length; i++)
            {
                if (i != 0)
                    buf.Append( " ");
                buf.Append(value[i]);
            }
            attr[name] = buf.ToString();
        }

        return attr[name];        
    }

    /// <summary>
    /// Adds the specified attribute to this attribute dictionary.
    /// </summary>
    public object SetColor(string name, Color value)
    {
        return StoreColor(this, name, value);
    }

    /// <summary>
    /// Adds the specified attribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreColor(Dictionary<string,object> attr, string name, Color value)
    {
        // The order is R G B A, so opaque red is "255 0 0 255". GetColorOr reads the fourth part
        // back as alpha.
        attr[name] = value.R.ToString() + " " + value.G.ToString() + " " 
                                    + value.B.ToString() + " " + value.A.ToString();
        return attr[name];
    }

    /// <summary>
    /// Adds the specified attribute to this attribute dictionary.
    /// </summary>
    public object SetRectangle(string name, Rectangle value)
    {
        return StoreRectangle(this, name, value);
    }

    /// <summary>
    /// Adds the specified attribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreRectangle(Dictionary<string,object> attr, string name, Rectangle value)
    {
        // The order is X Y Width Height. Only integer rectangles are written, and GetRectangleFOr
        // parses the parts as int.
        attr[name] = value.X.ToString() + " " + value.Y.ToString() + " " 
                                    + value.Width.ToString() + " " + value.Height.ToString();
        return attr[name];
    }

    /// <summary>
    /// Adds the specified attribute to this attribute dictionary.
    /// </summary>
    public object SetQuad(string name, IntQuad value)
    {
        return StoreQuad(this, name, value);
    }

    /// <summary>
    /// Adds the specified attribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreQuad(Dictionary<string,object> attr, string name, IntQuad value)
    {
        if (value == null)
        {
            attr[name] = "null";
            return attr[name];
        }

        // The four parts must stay in this order, because GetQuadOr passes them to the IntQuad
        // constructor in the same positions.
        attr[name] = value.First.ToString() + " " + value.flbu.ToString() + " "
                + value.Third.ToString() + " " + value.Fourth.ToString();
        return attr[name];
    }

    /// <summary>
    /// Adds the specified attribute to this attribute dictionary.
    /// </summary>
    public object SetSize(string name, Size value)
    {
        return StoreSize(this, name, value);
    }

    /// <summary>
    /// Adds the specified attribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreSize(Dictionary<string, object> attr, string name, Size value)
    {
        attr[name] = value.Width.ToString() + " " + value.Height.ToString();
        return attr[name];
    }

    /// <summary>
    /// Adds the specified attribute to this attribute dictionary.
    /// </summary>
    public object SetInt(string name, int value)
    {
        return StoreInt(this, name, value);
    }

    /// <summary>
    /// Adds the specified attribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreInt(Dictionary<string, object> attr, string name, int value)
    {
        // Convert.ToString uses the current culture. The numeric readers parse with the current
        // culture too, so the text round-trips only if the culture is unchanged between store and
        // read.
        attr[name] = Convert.ToString(value);
        return attr[name];
    }

    /// <summary>
    /// Adds the specified attribute to this attribute dictionary.
    /// </summary>
    public object SetDouble(string name, double value)
    {
        return StoreDouble(this, name, value);
    }

    /// <summary>
    /// Adds the specified attribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreDouble(Dictionary<string, object> attr, string name, double value)
    {
        // In cultures that use a decimal comma, 1.5 is stored as "1,5".
        attr[name] = Convert.ToString(value);
        return attr[name];
    }

    /// <summary>
    /// Adds the specifiedattribute to this attribute dictionary.
    /// </summary>
    public object SetFloat(string name, float value)
    {
        return StoreFloat(this, name, value);
    }

    /// <summary>
    /// Adds the specifiedattribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreFloat(Dictionary<string, object> attr, string name, float value)
    {
        attr[name] = Convert.ToString(value);
        return attr[name];
    }

    /// <summary>
    /// Adds the specifiedattribute to this attribute dictionary.
    /// </summary>
    public object SetBool(string name, bool value)
    {
        return StoreBool(this, name, value);
    }

    /// <summary>
    /// Adds the specifiedattribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreBool(Dictionary<string, object> attr, string name, bool value)
    {
        attr[name] = Convert.ToString(value);
        return attr[name];
    }

    /// <summary>
    /// Adds the specifiedattribute to this attribute dictionary.
    /// </summary>
    public object SetMatrix(string name, Matrix value)
    {
        return StoreMatrix(this, name, value);
    }

    /// <summary>
    /// Adds the specifiedattribute to the specified attribute dictionary.
    /// </summary>
    public static object StoreMatrix(Dictionary<string, object> attr, string name, Matrix value)
    {
        // The Matrix object itself is stored, not text, so it is shared with the caller. Any text
        // reader would throw InvalidCastException on this key.
        attr[name] = value;
        return attr[name];
    }

    /// <summary>
    /// Gets the attribute value as a string. If the attribute with the specified name doesn't exist, 
    /// this method returns a null value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public string GetAttributeAsString(string name)
    {
        // This layer wins over the fallback. A non-string value, such as a stored Matrix, throws
        // InvalidCastException.
        if (ContainsKey(name))
            return (string)this[name];

        if (this.fallback.ContainsKey(name))
            return (string)this.fallback[name];

        return null;
    }

    /// <summary>
    /// Gets the attribute value as a string. If the attribute with the specified name doesn't exist or is empty, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public string GetAttributeAsString(string name, string defValue)
    {
        string result = GetAttributeAsString(name);
        // An empty string counts as missing here, so "" falls back to defValue. The text "null"
        // does not, and is returned as it is.
        return (!string.IsNullOrEmpty(result)) ? result : defValue;
    }

    /// <summary>
    /// Gets the attribute value as an array of strings. If the attribute with the specified name doesn't exist, 
    /// this method returns a null value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public string[] GetArray(string name)
    {
        return GetArrayOr(name, null);
    }

    /// <summary>
    /// Gets the attribute value as an array of strings. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public string[] GetArrayOr(string name, string[] defValue)
    {
        string val = GetAttributeAsString(name);
        if (val == null)
            return defValue;
        else if (val.Equals("null"))
            return null;

        string[] parts = val.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

        return parts;
    }

    /// <summary>
    /// Gets the attribute value as a System.Drawing.Color. If the attribute with the specified name doesn't exist, 
    /// this method returns an Empty color.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public Color GetColor(string name)
    {
        return GetColorOr(name, Color.Empty);
    }

    /// <summary>
    /// Gets the attribute value as a System.Drawing.Color. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public Color GetColorOr(string name, Color defValue)
    {
        string val = GetAttributeAsString(name);
        if (val == null)
            return defValue;

        var parts = val.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

        // A value with fewer than four parts throws IndexOutOfRangeException, and the text "null"
        // throws FormatException. The arguments are reordered from the stored R G B A into
        // FromArgb's A R G B.
        return Color.FromArgb(int.Parse(parts[3]), int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
    }

    /// <summary>
    /// Gets the attribute value as a System.Drawing.RectangleF. If the attribute with the specified name doesn't exist, 
    /// this method returns an Empty RectangleF.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public RectangleF GetRectangleF(string name)
    {
        return GetRectangleFOr(name, RectangleF.Empty);
    }

    /// <summary>
    /// Gets the attribute value as a System.Drawing.RectangleF. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public RectangleF GetRectangleFOr(string name, RectangleF defValue)
    {
        string val = GetAttributeAsString(name);
        if (val == null)
            return defValue;

        string[] parts = val.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

        // The stored values are integers, so fractional coordinates can never round-trip through
        // this attribute.
        return (RectangleF)new Rectangle(int.Parse(parts[0]), int.Parse(parts[1]),
                         int.Parse(parts[2]), int.Parse(parts[3]));
    }

    /// <summary>
    /// Gets the attribute value as an IntQuad. If the attribute with the specified name doesn't exist, 
    /// this method returns null.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public IntQuad GetQuad(string name)
    {
        return GetQuadOr(name, null);
    }

    /// <summary>
    /// Gets the attribute value as an IntQuad. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public IntQuad GetQuadOr(string name, IntQuad defValue)
    {
        string[] pairs;
        string val = GetAttributeAsString(name);
        if (val == null)
            return defValue;
        else if (val.Equals("null"))
            return null;

        pairs = val.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

        // The text "null" is handled above, but fewer than four parts throws
        // IndexOutOfRangeException.
        return new IntQuad(int.Parse(pairs[0]), int.Parse(pairs[1]),
            int.Parse(pairs[2]), int.Parse(pairs[3]));
    }

    /// <summary>
    /// Gets the attribute value as a System.Drawing.Size. If the attribute with the specified name doesn't exist, 
    /// this method returns an Empty Size.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public Size GetSize(string name)
    {
        return GetSizeOr(name, Size.Empty);
    }

    /// <summary>
    /// Gets the attribute value as a System.Drawing.Size. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public Size GetSizeOr(string name, Size defValue)
    {
        string val = GetAttributeAsString(name);
        if (val == null)
            return defValue;

        string[] parts = val.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

        return new Size(int.Parse(parts[0]), int.Parse(parts[1]));
    }

    /// <summary>
    /// Gets the attribute value as an integer. If the attribute with the specified name doesn't exist, 
    /// this method returns zero.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public int GetInt(string name)
    {
        return GetIntOr(name, 0);
    }

    /// <summary>
    /// Gets the attribute value as an integer. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public int GetIntOr(string name, int defValue)
    {
        // The default is converted to text and parsed again, so a missing or empty key yields
        // defValue. A stored "null" throws FormatException.
        return Convert.ToInt32(GetAttributeAsString(name, Convert.ToString(defValue)));
    }

    /// <summary>
    /// Gets the attribute value as a double. If the attribute with the specified name doesn't exist, 
    /// this method returns zero.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public double GetDouble(string name)
    {
        return GetDoubleOr(name, (double)0.0);
    }

    /// <summary>
    /// Gets the attribute value as a double. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public double GetDoubleOr(string name, double defValue)
    {
        return Convert.ToDouble(GetAttributeAsString(name, Convert.ToString(defValue)));
    }

    /// <summary>
    /// Gets the attribute value as a float. If the attribute with the specified name doesn't exist, 
    /// this method returns zero.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public float GetFloat(string name)
    {
        return GetFloatOr(name, (float)0.0);
    }

    /// <summary>
    /// Gets the attribute value as a float. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public float GetFloatOr(string name, float defValue)
    {
        return Convert.ToSingle(GetAttributeAsString(name, Convert.ToString(defValue)));
    }

    /// <summary>
    /// Gets the attribute value as a Matrix. If the attribute with the specified name doesn't exist, 
    /// this method returns a null value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public Matrix GetMatrix(string name)
    {
        // Matrix lookups check only this layer and never the fallback.
        if (ContainsKey(name))
            return (Matrix)this[name];

        return null;
    }

    /// <summary>
    /// Gets the attribute value as a Matrix. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public Matrix GetMatrixOr(string name, Matrix defValue)
    {
        if (ContainsKey(name))
            return (Matrix)this[name];

        return defValue;
    }

    /// <summary>
    /// Gets the attribute value as a Boolean. If the attribute with the specified name doesn't exist, 
    /// this method returns false.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    public bool GetBool(string name)
    {
        return GetBoolOr(name, false);
    }

    /// <summary>
    /// Gets the attribute value as a Boolean. If the attribute with the specified name doesn't exist, 
    /// this method returns the default value.
    /// </summary>
    /// <param name="name">The name of the attribute to retrieve.</param>
    /// <param name="defValue">The default value to return if the attribute with the specified name doesn't exist.</param>
    public bool GetBoolOr(string name, bool defValue)
    {
        // Convert.ToBoolean accepts "True" or "False" in any letter case. The text "null" throws
        // FormatException.
        return Convert.ToBoolean(GetAttributeAsString(name, Convert.ToString(defValue)));
    }
}
