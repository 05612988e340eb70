/*
 * Reorders annotations by priority level. For every level from the highest priority down to the
 * lowest odd priority, each maximal run of entries at or above that level is reversed in place.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;

internal static class BidiReorder
{
    // Converts array of Annotations to list sorted by z-order
    public static List<AnnotationCollection2> BidiReorder2(AnnotationCollection2[] annotations)
    {
        // Copy of the input, so the caller's array keeps its order.
        var al = new List<AnnotationCollection2>(annotations);

        if (al.Count <= 1)
            return al;

        // first of all we need to find out maximum z-order
        // and minimal odd z-order.
        int minOrder = Int32.MaxValue;
        // Starting at 0 means negative priorities never raise the maximum.
        int maxOrder = 0;
        for (int i = 0; i < al.Count; i++)
        {
            if (al[i].GetPriority() > maxOrder)
                maxOrder = al[i].GetPriority();
            if (((al[i].GetPriority()) & 1) != 0 && al[i].GetPriority() < minOrder)
                minOrder = al[i].GetPriority();
        }

        if (minOrder == Int32.MaxValue)
            return al; // no odd z-orders were found. No sorting is needed.

        // Example: priorities [0,1,1,2] give max 2 and min odd 1. Level 2 reverses the one-element
        // run at index 3. Level 1 reverses indices 1..3. The result is A0, A3, A2, A1.
        for (int currOrder = maxOrder; currOrder >= minOrder; currOrder--)
        {
            int i = 0;
            while (i < al.Count)
            {
                if (al[i].GetPriority() >= currOrder)
                {
                    int startIndex = i;
                    while (i < al.Count && al[i].GetPriority() >= currOrder)
                        ++i;
                    int endIndex = i - 1;

                    Reverse(al, startIndex, endIndex);
                }
                else
                {
                    ++i;
                }
            }
        }

        return al;
    }

    /// <summary>
    /// Both bounds are inclusive, and a run of one element is left as is.
    /// </summary>
    private static void Reverse(List<AnnotationCollection2> annotations, int startIndex, int endIndex)
    {
        while (startIndex < endIndex)
        {
            AnnotationCollection2 tmp = annotations[startIndex];

            annotations[startIndex] = annotations[endIndex];
            annotations[endIndex] = tmp;

            ++startIndex;
            --endIndex;
        }
    }
}
