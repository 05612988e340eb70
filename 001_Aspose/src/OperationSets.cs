/*
 * Groups ObjectIdentifier constants from several key providers into four lookup sets that are
 * filled once in the static constructor and only read afterwards. Each IsIn method tests
 * membership of one set, and MatchesCatalog compares against the single key ChartKey085. The
 * combined checks chain these tests with short-circuit evaluation.
 */
using System;
using System.Collections.Generic;

internal static class OperationSets
{
    private static readonly HashSet<ObjectIdentifier> firstSet;

    private static readonly HashSet<ObjectIdentifier> secondSet;

    private static readonly HashSet<ObjectIdentifier> thirdSet;

    private static readonly HashSet<ObjectIdentifier> fourthSet;

    static OperationSets()
    {
        // The sets receive 7, 7, 8 and 5 entries in that order. None of the sets is exposed, so
        // adding an identifier here is the only way to extend one.
        firstSet = new HashSet<ObjectIdentifier>();
        secondSet = new HashSet<ObjectIdentifier>();
        thirdSet = new HashSet<ObjectIdentifier>();
        fourthSet = new HashSet<ObjectIdentifier>();
        firstSet.Add(BinaryKeyProvider.bmnw);
        firstSet.Add(BinaryKeyProvider.bmof);
        firstSet.Add(BinaryKeyProvider.bmoo);
        firstSet.Add(jwq.bvrq);
        firstSet.Add(jwq.bvrr);
        firstSet.Add(jwq.bvrs);
        firstSet.Add(WellKnownNames.aryd);
        secondSet.Add(BinaryKeyProvider.bmnv);
        secondSet.Add(BinaryKeyProvider.bmoe);
        secondSet.Add(BinaryKeyProvider.bmon);
        secondSet.Add(jwq.bvrn);
        secondSet.Add(jwq.bvro);
        secondSet.Add(jwq.bvrp);
        secondSet.Add(WellKnownNames.aryc);
        thirdSet.Add(BinaryKeyProvider.bmnr);
        thirdSet.Add(BinaryKeyProvider.bmoa);
        thirdSet.Add(BinaryKeyProvider.bmoj);
        thirdSet.Add(ShapeKeyProvider.PrimaryKey);
        thirdSet.Add(ShapeKeyProvider.SecondaryKey);
        thirdSet.Add(ShapeKeyProvider.TertiaryKey);
        thirdSet.Add(NamespaceConstants.FirstNamespace);
        thirdSet.Add(WellKnownNames.Name18);
        fourthSet.Add(CoreMembers.bzrt);
        fourthSet.Add(ChartRecordKeys.ChartKey031);
        fourthSet.Add(ChartRecordKeys.ChartKey032);
        fourthSet.Add(KnownOids.aoqo);
        fourthSet.Add(KnownOids.aoqq);
    }

    internal static bool IsInFirstSet(ObjectIdentifier oid)
    {
        return firstSet.Contains(oid);
    }

    public static bool IsInSecondSet(ObjectIdentifier oid)
    {
        return secondSet.Contains(oid);
    }

    public static bool IsInThirdSet(ObjectIdentifier oid)
    {
        return thirdSet.Contains(oid);
    }

    public static bool IsInFourthSet(ObjectIdentifier oid)
    {
        return fourthSet.Contains(oid);
    }

    public static bool MatchesCatalog(ObjectIdentifier oid)
    {
        // Unlike the set tests, this check uses IsSameAs on ChartKey085, with the argument cast to
        // BinaryObject, instead of a HashSet lookup.
        return ChartRecordKeys.ChartKey085.IsSameAs((BinaryObject)oid);
    }

    public static bool IsInFirstOrSecondSet(ObjectIdentifier oid)
    {
        // The second set is tested first, and the first set is consulted only when that test
        // misses.
        return IsInSecondSet(oid) || IsInFirstSet(oid);
    }

    public static bool IsAnyKnown(ObjectIdentifier oid)
    {
        // The third and fourth sets play no part in this check, so an identifier found only there
        // yields false.
        return IsInFirstOrSecondSet(oid) || MatchesCatalog(oid);
    }
}
