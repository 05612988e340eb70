/// <summary>
/// Reorders runs by treating GetFlags() as a level. Working from the highest level down to the
/// lowest odd one, it reverses each longest span of adjacent runs at or above the current level.
/// The reversal happens in a new list; the input array is left as it was.
/// </summary>
internal static class RunReorderer {
    public static System.Collections.Generic.List<ItemCollection2> ReorderRuns(ItemCollection2[] runs) {
        int i;
        System.Collections.Generic.List<ItemCollection2> result = new System.Collections.Generic.List<ItemCollection2>(runs);
        if (result.Count <= 1) {
            return result;
        }
        int level, lowestOdd;
        int highest = 0;
        lowestOdd = int.MaxValue;
        i = 0;
        for (; i < result.Count; i++) {
            if (result[i].GetFlags() > highest) {
                highest = result[i].GetFlags();
            }
            if ((result[i].GetFlags() & 1) != 0 && result[i].GetFlags() < lowestOdd) {
                lowestOdd = result[i].GetFlags();
            }
        }
        // When no run has an odd level, nothing is reversed, even if some even levels are above 0.
        if (lowestOdd == int.MaxValue) {
            return result;
        }
        // For levels A0 B1 C1 D2 E0, level 2 reverses D alone and level 1 reverses B to D, giving
        // A D C B E.
        for (level = highest; level >= lowestOdd; level--) {
            i = 0;
            while (i < result.Count) {
                if (result[i].GetFlags() >= level) {
                    int start = i;
                    for (; i < result.Count && result[i].GetFlags() >= level; i++) {
                    }
                    int end = i - 1;
                    ReverseRange(result, start, end);
                } else {
                    i++;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Swaps the two ends of the inclusive range and moves both inward until they meet.
    /// </summary>
    private static void ReverseRange(System.Collections.Generic.List<ItemCollection2> list, int start, int end) {
        for (; start < end; end--) {
            ItemCollection2 temp = list[start];
            list[start] = list[end];
            list[end] = temp;
            start++;
        }
    }
}
