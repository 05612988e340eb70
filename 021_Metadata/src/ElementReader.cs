/*
 * Turns parsed Matroska elements into package properties. FindElements walks master elements by ID
 * down to a depth limit, Flatten lifts one level of master children into a single list, and
 * ApplyElements converts each element by its data type and stores it under the element's name.
 * Elements whose type has no conversion are skipped.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Video;

internal static class ElementReader
{
    /// <summary>
    /// Calls SetValue once for each element that yields a value, in list order, so a later element
    /// with the same name is passed after an earlier one.
    /// </summary>
    public static void ApplyElements(MatroskaBasePackage package, List<MatroskaElement> elements)
    {
        foreach (var element in elements)
        {
            PropertyValue value = ReadValue(element);
            if (value != null)
            {
                package.SetValue(element.GetName(), value);
            }
        }
    }

    /// <summary>
    /// Only one level is flattened: the master itself is dropped, and its children are added as
    /// they are, even when they are masters themselves.
    /// </summary>
    public static List<MatroskaElement> Flatten(List<MatroskaElement> elements)
    {
        List<MatroskaElement> result = new List<MatroskaElement>();
        foreach (var element in elements)
        {
            EbmlMasterElement master = element as EbmlMasterElement;
            if (master != null)
            {
                result.AddRange(master.GetChildren());
                continue;
            }

            result.Add(element);
        }

        return result;
    }

    public static List<EbmlMasterElement> FindElements(EbmlMasterElement root, long id, int maxDepth)
    {
        List<EbmlMasterElement> result = new List<EbmlMasterElement>();
        CollectElements(root, id, maxDepth, 0, result);
        return result;
    }

    /// <summary>
    /// Depth starts at 0 for the root's direct children, so with maxDepth 1 the children and
    /// grandchildren are checked but nothing deeper. Non-master children are never matched or
    /// entered, and the search continues below a matching element.
    /// </summary>
    private static void CollectElements(EbmlMasterElement parent, long id, int maxDepth, int depth, List<EbmlMasterElement> result)
    {
        foreach (var child in parent.GetChildren())
        {
            EbmlMasterElement master = child as EbmlMasterElement;
            if (master == null)
            {
                continue;
            }

            if (((MatroskaElement)master).GetId() == id)
            {
                result.Add(master);
            }

            if (depth < maxDepth)
            {
                CollectElements(master, id, maxDepth, depth + 1, result);
            }
        }
    }

    /// <summary>
    /// Each case casts the element to the class that matches its declared data type, so an element
    /// whose type and class disagree throws InvalidCastException. Unknown types give null.
    /// </summary>
    private static PropertyValue ReadValue(MatroskaElement element)
    {
        switch (element.GetDataType())
        {
            case ElementDataType.SignedInteger:
                {
                    return new PropertyValue(((SignedIntegerValue)element).GetSourceValue());
                }

            case ElementDataType.UnsignedInteger:
                {
                    return new PropertyValue((long)((UnsignedLongTag)element).GetSourceValue());
                }

            case ElementDataType.Float:
                {
                    return new PropertyValue(((DoubleFormatter)element).GetSourceValue());
                }

            case ElementDataType.String:
                {
                    return new PropertyValue(((AsciiStringValue)element).GetSourceValue());
                }

            case ElementDataType.UnicodeString:
                {
                    return new PropertyValue(((UnicodeStringCodec)element).GetSourceValue());
                }

            case ElementDataType.Date:
                {
                    return new PropertyValue(((AppleTimestampValue)element).GetSourceValue());
                }

            case ElementDataType.Binary:
                {
                    return new PropertyValue(((BinaryValueProperty)element).GetSourceValue());
                }

            default:
                {
                    return null;
                }
        }
    }
}
