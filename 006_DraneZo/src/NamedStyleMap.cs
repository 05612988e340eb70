/*
 * A string-keyed dictionary of qdu values. Its static constructor creates eleven shared static qdu
 * instances, each built from a string-table name. They are created once, before the class is first
 * used.
 */
using System.Collections.Generic;
sealed partial class NamedStyleMap:Dictionary<string,qdu>
{
    static NamedStyleMap()
    {
        dmcg = new qdu(StringTable.aavq(244377037));
        dmch = new qdu(StringTable.aavq(244377066));
        dmci = new qdu(StringTable.aavq(244376970));
        dmcj = new qdu(StringTable.aavq(244376988));
        dmck = new qdu(StringTable.aavq(244376995));
        dmcl = new qdu(StringTable.aavq(244377012));
        dmcm = new qdu(StringTable.aavq(244377176));
        dmcn = new qdu(StringTable.aavq(244377197));
        dmco = new qdu(StringTable.aavq(244377200));
        dmcp = new qdu(StringTable.aavq(244377113));
        dmcq = new qdu(StringTable.aavq(244377126));
        
    }
}
