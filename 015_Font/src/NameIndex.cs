using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The class associates glyph's names and unicodes.
/// </summary>
internal abstract class NameIndex
{
    /// <summary>
    /// One name may carry several codes, and one code may be shared by several names.
    /// </summary>
    Dictionary<string, int[]> name2Codes;

    Dictionary<int, List<string>> code2Names;

    /// <summary>
    /// Constructor
    /// </summary>
    public NameIndex()
    {
        name2Codes = new Dictionary<string, int[]>();
        code2Names = new Dictionary<int, List<string>>();
    }

    /// <summary>
    /// Get unicode by glyph name.
    /// </summary>
    /// <param name="name">glyph name</param>
    /// <returns>unicode</returns>
    public virtual int GetFirstCode(string name)
    {
        if (name2Codes.ContainsKey(name))
            return name2Codes[name][0];

        return 0;
    }

    /// <summary>
    /// Get unicodes by glyph name.
    /// </summary>
    /// <param name="name">glyph name</param>
    /// <returns>unicodes</returns>
    public virtual int[] GetCodes(string name)
    {
        if (name2Codes.ContainsKey(name))
            return name2Codes[name];

        return new int[1];
    }

    /// <summary>
    /// Get glyph name (only first occurance) by unicode.
    /// </summary>
    /// <param name="code">unicode</param>
    /// <returns>glyph name</returns>
    public virtual string GetFirstName(int code)
    {
        if (code2Names.ContainsKey(code))
            return code2Names[code][0];

        return "";
    }

    /// <summary>
    /// Get glyph names by unicode.
    /// </summary>
    /// <param name="code">unicode</param>
    /// <returns>glyph names</returns>
    public virtual string[] GetNames(int code)
    {
        if (code2Names.ContainsKey(code))
            return code2Names[code].ToArray();

        return new string[] { "" };
    }

    /// <summary>
    /// Re-registering a name replaces its codes in name2Codes, but the reverse map keeps old
    /// entries and gains a duplicate name for repeated codes.
    /// </summary>
    internal void Register(string name, int[] codes)
    {
        name2Codes[name] = codes;
        foreach (int code in codes)
        {
            if (!code2Names.ContainsKey(code))
                code2Names.Add(code, new List<string>());

            code2Names[code].Add(name);
        }
    }

    internal int[] GetKeys()
    {
        int[] retVal = new int[code2Names.Keys.Count];
        int i = 0;
        foreach (int code in code2Names.Keys)
            retVal[i++] = code;

        return retVal;
    }
}
