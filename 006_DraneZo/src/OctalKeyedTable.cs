/*
 * Maps integer keys to strings in a Dictionary subclass whose own indexer returns null for an
 * absent key instead of throwing. RegisterDefaults fills the table by passing pairs of strings
 * obtained from bjbg to StoreOctalEntry, which parses the first string of each pair as a base-8
 * number and stores the second under the resulting integer. SetEntry, the indexer setter and
 * StoreOctalEntry all write through the base indexer, so writing an existing key replaces its
 * value rather than raising a duplicate-key error. Keys supplied by RegisterDefaults read as null
 * until that method has run.
 */
using System.Collections.Generic;
using System;
using static StringTable;
/// <summary>
/// Used to map ID to actual string by single call of function.
/// </summary>
internal sealed class OctalKeyedTable : Dictionary<int, string>
{
    /// <summary>
    /// Adding new entry by a specific key.
    /// </summary>
    public void SetEntry(int key, string value)
    {
        // Assigning through the base indexer adds the key or overwrites the existing value,
        // whereas Dictionary.Add would throw ArgumentException on a duplicate key.
        base[key] = value;
    }

    /// <summary>
    /// Indexer. If entry exists, it will return value if exists, if not, return
    /// null.
    /// </summary>
    public new string this[int key]
    {
        // Because this indexer is declared with new, it only takes effect when the reference's
        // static type is OctalKeyedTable. Code holding the object as Dictionary<int, string> or
        // IDictionary<int, string> reaches the base indexer instead, which throws
        // KeyNotFoundException for a missing key.
        get
        {
            // A stored value may itself be null, so a null result does not tell an absent key
            // apart from a key mapped to null. Callers that need that distinction must call
            // ContainsKey themselves.
            if (!ContainsKey(key))
            {
                return null;
            }

            // The check above has confirmed the key is present, so the base indexer does not throw
            // here.
            return base[key];
        }

        set
        {
            // Behaves the same as SetEntry: the key is inserted if absent and its value is
            // replaced if present.
            base[key] = value;
        }
    }

    /// <summary>
    /// Registers the default entries, keys given in base 8 representation.
    /// </summary>
    public void RegisterDefaults()
    {
        // The pairs are applied in the order written. If two pairs parse to the same integer, the
        // later value wins. If one key fails to parse, the exception propagates and the entries
        // stored before that call remain in the table.
        StoreOctalEntry(bjbg(391488643), bjbg(391535147));
        StoreOctalEntry(bjbg(391488665), bjbg(391389352));
        StoreOctalEntry(bjbg(391488663), bjbg(391535458));
        StoreOctalEntry(bjbg(391488685), bjbg(391388397));
        StoreOctalEntry(bjbg(391578296), bjbg(391541023));
        StoreOctalEntry(bjbg(391488699), bjbg(391388389));
        StoreOctalEntry(bjbg(391488689), bjbg(391388413));
        StoreOctalEntry(bjbg(391488719), bjbg(391388405));
        StoreOctalEntry(bjbg(391488709), bjbg(391389965));
        StoreOctalEntry(bjbg(391488723), bjbg(391535421));
        StoreOctalEntry(bjbg(391573639), bjbg(391389957));
        StoreOctalEntry(bjbg(391488745), bjbg(391389981));
        StoreOctalEntry(bjbg(391488743), bjbg(391389973));
        StoreOctalEntry(bjbg(391488765), bjbg(391389367));
        StoreOctalEntry(bjbg(391490315), bjbg(391389997));
        StoreOctalEntry(bjbg(391575124), bjbg(391389989));
        StoreOctalEntry(bjbg(391490305), bjbg(391390013));
        StoreOctalEntry(bjbg(391577386), bjbg(391389405));
        StoreOctalEntry(bjbg(391490335), bjbg(391389376));
        StoreOctalEntry(bjbg(391575165), bjbg(391535466));
        StoreOctalEntry(bjbg(391490325), bjbg(391390005));
        StoreOctalEntry(bjbg(391490339), bjbg(391555460));
        StoreOctalEntry(bjbg(391490361), bjbg(391390029));
        StoreOctalEntry(bjbg(391575172), bjbg(391390021));
        StoreOctalEntry(bjbg(391490359), bjbg(391390045));
        StoreOctalEntry(bjbg(391490381), bjbg(391390037));
        StoreOctalEntry(bjbg(391490395), bjbg(391390061));
        StoreOctalEntry(bjbg(391490385), bjbg(391390053));
        StoreOctalEntry(bjbg(391490415), bjbg(391390077));
        StoreOctalEntry(bjbg(391575203), bjbg(391390069));
        StoreOctalEntry(bjbg(391490405), bjbg(391390164));
        StoreOctalEntry(bjbg(391490419), bjbg(391389669));
        StoreOctalEntry(bjbg(391490441), bjbg(391612284));
        StoreOctalEntry(bjbg(391490439), bjbg(391388565));
        StoreOctalEntry(bjbg(391575234), bjbg(391390134));
        StoreOctalEntry(bjbg(391490461), bjbg(391389749));
        StoreOctalEntry(bjbg(391573631), bjbg(391388651));
        StoreOctalEntry(bjbg(391575066), bjbg(391388372));
        StoreOctalEntry(bjbg(391490475), bjbg(391518452));
        StoreOctalEntry(bjbg(391490465), bjbg(391390099));
        StoreOctalEntry(bjbg(391574950), bjbg(391545529));
        StoreOctalEntry(bjbg(391490495), bjbg(391389716));
        StoreOctalEntry(bjbg(391578527), bjbg(391389732));
        StoreOctalEntry(bjbg(391490485), bjbg(391390093));
        StoreOctalEntry(bjbg(391490499), bjbg(391390115));
        StoreOctalEntry(bjbg(391490521), bjbg(391389231));
        StoreOctalEntry(bjbg(391490519), bjbg(391389531));
        StoreOctalEntry(bjbg(391490541), bjbg(391556191));
        StoreOctalEntry(bjbg(391490555), bjbg(391389315));
        StoreOctalEntry(bjbg(391490545), bjbg(391389265));
        StoreOctalEntry(bjbg(391576120), bjbg(391389803));
        StoreOctalEntry(bjbg(391490063), bjbg(391389681));
        StoreOctalEntry(bjbg(391575419), bjbg(391388292));
        StoreOctalEntry(bjbg(391490053), bjbg(391388657));
        StoreOctalEntry(bjbg(391576171), bjbg(391389867));
        StoreOctalEntry(bjbg(391580423), bjbg(391390188));
        StoreOctalEntry(bjbg(391574760), bjbg(391389461));
        StoreOctalEntry(bjbg(391490067), bjbg(391389478));
        StoreOctalEntry(bjbg(391490089), bjbg(391389259));
        StoreOctalEntry(bjbg(391573539), bjbg(391388558));
        StoreOctalEntry(bjbg(391490087), bjbg(391389243));
        StoreOctalEntry(bjbg(391490109), bjbg(391389433));
        StoreOctalEntry(bjbg(391490123), bjbg(391390180));
        StoreOctalEntry(bjbg(391575378), bjbg(391388285));
        StoreOctalEntry(bjbg(391490113), bjbg(391389605));
        StoreOctalEntry(bjbg(391576040), bjbg(391389343));
        StoreOctalEntry(bjbg(391490143), bjbg(391389464));
        StoreOctalEntry(bjbg(391490133), bjbg(391388351));
        StoreOctalEntry(bjbg(391490147), bjbg(391388509));
        StoreOctalEntry(bjbg(391490169), bjbg(391389786));
        StoreOctalEntry(bjbg(391490167), bjbg(391390204));
        StoreOctalEntry(bjbg(391490189), bjbg(391518276));
        StoreOctalEntry(bjbg(391490203), bjbg(391388252));
        StoreOctalEntry(bjbg(391490193), bjbg(391518329));
        // The parsed key, not the order of these calls, determines where each value lands, so the
        // pairs do not need to be sorted.
        StoreOctalEntry(bjbg(391576128), bjbg(391389854));
        StoreOctalEntry(bjbg(391575307), bjbg(391388225));
        StoreOctalEntry(bjbg(391490223), bjbg(391389809));
        StoreOctalEntry(bjbg(391490213), bjbg(391514487));
        StoreOctalEntry(bjbg(391490227), bjbg(391391023));
        StoreOctalEntry(bjbg(391490249), bjbg(391389673));
        StoreOctalEntry(bjbg(391575468), bjbg(391388363));
        StoreOctalEntry(bjbg(391490247), bjbg(391389919));
        StoreOctalEntry(bjbg(391490269), bjbg(391389584));
        StoreOctalEntry(bjbg(391576181), bjbg(391389923));
        StoreOctalEntry(bjbg(391490283), bjbg(391389943));
        StoreOctalEntry(bjbg(391490273), bjbg(391542896));
        StoreOctalEntry(bjbg(391490303), bjbg(391389283));
        StoreOctalEntry(bjbg(391490293), bjbg(391546086));
        StoreOctalEntry(bjbg(391489795), bjbg(391547732));
        StoreOctalEntry(bjbg(391574806), bjbg(391390196));
        StoreOctalEntry(bjbg(391489817), bjbg(391519201));
        StoreOctalEntry(bjbg(391489815), bjbg(391556167));
        StoreOctalEntry(bjbg(391575429), bjbg(391388320));
        StoreOctalEntry(bjbg(391489837), bjbg(391390984));
        StoreOctalEntry(bjbg(391489851), bjbg(391520012));
        StoreOctalEntry(bjbg(391489841), bjbg(391389202));
        StoreOctalEntry(bjbg(391574840), bjbg(391520029));
        StoreOctalEntry(bjbg(391489871), bjbg(391388297));
        StoreOctalEntry(bjbg(391489861), bjbg(391388537));
        StoreOctalEntry(bjbg(391489875), bjbg(391540798));
        StoreOctalEntry(bjbg(391577517), bjbg(391390998));
        StoreOctalEntry(bjbg(391576002), bjbg(391389302));
        StoreOctalEntry(bjbg(391489897), bjbg(391388193));
        StoreOctalEntry(bjbg(391489895), bjbg(391389345));
        StoreOctalEntry(bjbg(391489917), bjbg(391389418));
        StoreOctalEntry(bjbg(391489931), bjbg(391390981));
        StoreOctalEntry(bjbg(391489921), bjbg(391542737));
        StoreOctalEntry(bjbg(391576296), bjbg(391561494));
        StoreOctalEntry(bjbg(391573590), bjbg(391388618));
        StoreOctalEntry(bjbg(391573924), bjbg(391388634));
        StoreOctalEntry(bjbg(391489951), bjbg(391388571));
        StoreOctalEntry(bjbg(391573679), bjbg(391388173));
        StoreOctalEntry(bjbg(391489941), bjbg(391389494));
        StoreOctalEntry(bjbg(391577771), bjbg(391389620));
        StoreOctalEntry(bjbg(391489955), bjbg(391388666));
        StoreOctalEntry(bjbg(391489977), bjbg(391389708));
        StoreOctalEntry(bjbg(391489975), bjbg(391388357));
        StoreOctalEntry(bjbg(391489997), bjbg(391389658));
        StoreOctalEntry(bjbg(391490011), bjbg(391388526));
        StoreOctalEntry(bjbg(391490001), bjbg(391389561));
        StoreOctalEntry(bjbg(391490031), bjbg(391389896));
        StoreOctalEntry(bjbg(391490021), bjbg(391389580));
        StoreOctalEntry(bjbg(391575291), bjbg(391390148));
        StoreOctalEntry(bjbg(391490035), bjbg(391388581));
        StoreOctalEntry(bjbg(391565731), bjbg(391389524));
        StoreOctalEntry(bjbg(391489545), bjbg(391389882));
        StoreOctalEntry(bjbg(391574873), bjbg(391540776));
        StoreOctalEntry(bjbg(391575993), bjbg(391389274));
        StoreOctalEntry(bjbg(391489543), bjbg(391389700));
        StoreOctalEntry(bjbg(391489565), bjbg(391542768));
        StoreOctalEntry(bjbg(391489579), bjbg(391388304));
        StoreOctalEntry(bjbg(391489569), bjbg(391388257));
        StoreOctalEntry(bjbg(391489599), bjbg(391388267));
        StoreOctalEntry(bjbg(391489589), bjbg(391388190));
        StoreOctalEntry(bjbg(391574012), bjbg(391543353));
        StoreOctalEntry(bjbg(391489603), bjbg(391389798));
        StoreOctalEntry(bjbg(391489625), bjbg(391544298));
        StoreOctalEntry(bjbg(391489623), bjbg(391388213));
        StoreOctalEntry(bjbg(391575946), bjbg(391389190));
        StoreOctalEntry(bjbg(391489645), bjbg(391388223));
        StoreOctalEntry(bjbg(391489659), bjbg(391547434));
        StoreOctalEntry(bjbg(391489649), bjbg(391546065));
        StoreOctalEntry(bjbg(391574897), bjbg(391540816));
        StoreOctalEntry(bjbg(391489679), bjbg(391543405));
        StoreOctalEntry(bjbg(391574942), bjbg(391542985));
        StoreOctalEntry(bjbg(391489669), bjbg(391542994));
        StoreOctalEntry(bjbg(391489683), bjbg(391389824));
        StoreOctalEntry(bjbg(391489705), bjbg(391389724));
        // As the last pair, this one overwrites any value already stored under the same parsed
        // key, including one set through SetEntry before RegisterDefaults ran.
        StoreOctalEntry(bjbg(391573728), bjbg(391388202));
    }

    /// <summary>
    /// Stores an entry whose key is given as a base 8 string.
    /// </summary>
    protected void StoreOctalEntry(string octalKey, string value)
    {
        // Parses the string as base 8, so "17" becomes 1*8+7 = 15 and "777" becomes 7*64+7*8+7 =
        // 511. A digit 8 or 9 raises FormatException, and a leading minus sign is rejected for a
        // non-decimal base. For a non-decimal base, the digits are read as a 32-bit pattern:
        // "37777777777" yields -1, and anything needing more than 32 bits raises
        // OverflowException.
        int key = Convert.ToInt32(octalKey, 8);
        // Writes directly through the base indexer, the same as SetEntry, so a key that is already
        // present is overwritten silently.
        base[key] = value;
    }
}
