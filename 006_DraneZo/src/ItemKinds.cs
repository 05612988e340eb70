/*
 * Defines four shared ItemKind code values. Each is built once in the static constructor from a
 * string looked up by number. That constructor runs before any of these fields is first read.
 */
using System;

internal sealed partial class ItemKinds : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
    public sealed partial class ItemKind : CodeEnumBase
    {
        public static ItemKinds.ItemKind FirstKind;
        public static ItemKinds.ItemKind SecondKind;
        public static ItemKinds.ItemKind ThirdKind;
        public static ItemKinds.ItemKind FourthKind;

        /// <summary>
        /// Unlike Command, these kinds are constructed without calling Register.
        /// </summary>
        static ItemKind()
        {
            ItemKinds.ItemKind.FirstKind = new ItemKinds.ItemKind(ResourceLookup.GetString(487779730));
            ItemKinds.ItemKind.SecondKind = new ItemKinds.ItemKind(ResourceLookup.GetString(487780812));
            ItemKinds.ItemKind.ThirdKind = new ItemKinds.ItemKind(ResourceLookup.GetString(487780835));
            ItemKinds.ItemKind.FourthKind = new ItemKinds.ItemKind(ResourceLookup.GetString(487780754));
        }
    }
}
