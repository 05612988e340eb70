/*
 * Builds output locations for document units. GetPrimitiveUnitName nests a resource that the
 * context stores separately under a folder derived from its link's output file. CompareRanges
 * compares the plugin lists of two contexts and builds a string from where they diverge: one fixed
 * segment for each unmatched parent entry except the last, then each unmatched child entry
 * followed by a fixed suffix.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class OutputPathResolver : TextEncoderBase
{
    private readonly DocumentContext _context;

    public OutputPathResolver(DocumentContext context)
    {
        _context = context;
    }

    public override string GetPrimitiveUnitName(string resourceName, HyperlinkElement link)
    {
        // Only resources that the context marks as separate get their own subfolder; all others
        // return resourceName unchanged.
        if (_context.IsSeparateResource(link.GetResource()))
        {
            // Example: an output href of "img/a.html" yields "a", which is combined with
            // resourceName, a table suffix and a trailing directory separator.
            var actualName = Path.GetFileNameWithoutExtension(link.GetCurrentOutput().Href);
            return Path.Combine(resourceName, actualName + StringTable2.GetString(734853113) + Path.DirectorySeparatorChar);
        }
        return resourceName;
    }

    public override string CompareRanges(DocumentContext parentUnit, DocumentContext childUnit, bool appliance)
    {
        List<StringBuilder> parentUnits = parentUnit.ActualSetting.Plugins;
        List<StringBuilder> childUnits = childUnit.ActualSetting.Plugins;
        var modification = StringBuilderPool.Acquire();
        int matchIndex,
            index,
            minSize = System.Math.Min(parentUnits.Count, childUnits.Count);
        // matchIndex ends at the first pair of entries whose strings differ, or at the shorter
        // list's length.
        for (matchIndex = 0; matchIndex < minSize; matchIndex++)
        {
            if (parentUnits[matchIndex].ToString() != childUnits[matchIndex].ToString())
            {
                break;
            }
        }
        // The lists are identical. The result is empty when appliance is set or the lists are
        // empty; otherwise it is the child's last entry.
        if (matchIndex == minSize
            && parentUnits.Count == childUnits.Count)
        {
            return appliance || childUnits.Count == 0 ? string.Empty : childUnits[childUnits.Count - 1].ToString();
        }
        // The bound is Count - 1. Example: parent [a,b,c] against child [a,x] gives matchIndex 1,
        // so only index 1 adds a segment.
        for (index = matchIndex; index < parentUnits.Count - 1; index++)
        {
            modification.Append(StringTable2.GetString(734587827));
        }
        for (int childIndex = matchIndex; childIndex < childUnits.Count; childIndex++)
        {
            modification.Append(childUnits[childIndex]?.ToString() + StringTable2.GetString(734831458));
        }
        // The builder's last character is dropped. The builder goes back to the pool only after
        // its text has been copied out.
        var returnValue = modification.Length > 0 ? modification.ToString(0, modification.Length - 1) : string.Empty;
        StringBuilderPool.Release(modification);
        return returnValue;
    }
}
