/*
 * Builds, once per process, a map from the int that bsn.aufx returns for each AttrName member to
 * that member's value. ToAttrName reads the map back, and GetAttrIdMap exposes the same shared
 * dictionary.
 */
using System.Collections;
using System.Collections.Generic;

using Aspose.Pcl.Creader.Attr;

using IntIntDictionary = System.Collections.Generic.IDictionary<int, int>;

/// <summary>
/// Util helper class to convert names from PCL to AW
/// </summary>
internal sealed class AttrNameLookup
{
    static AttrNameLookup()
    {
        AttrIdMap = new Dictionary<int, int>();
        foreach (int i in System.Enum.GetValues(typeof(AttrName)))
        {
            // Dictionary.Add throws on a repeated key, so two members yielding one int would make
            // the static constructor fail.
            AttrIdMap.Add(bsn.aufx((AttrName)i), i);
        }
    }

    public static AttrName ToAttrName(int a)
    {
        // Ints absent from the map give ATTR_INVALID rather than throwing.
        return AttrIdMap.ContainsKey(a) ? (AttrName)AttrIdMap[a] : AttrName.ATTR_INVALID;
    }

    public static IntIntDictionary GetAttrIdMap()
    {
        return AttrIdMap;
    }

    #region Params

    internal static IntIntDictionary AttrIdMap;

    #endregion
}
