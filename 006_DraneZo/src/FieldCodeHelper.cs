/// <summary>
/// Builds and compares lists of stack-frame nodes and renders them as text. BuildFieldResult takes
/// the current exception stack trace and, unless a full trace is asked for, cuts it where it meets
/// the frames of the live call stack. TrimToSharedRun does that cut using AreNodesEqual, which
/// compares nodes by their Identity tag. ToFieldCodeString and AppendNode turn a node list into one
/// string, writing nested keys parent-first.
/// </summary>
internal sealed class FieldCodeHelper
{
    public static DynamicArray<object> CaptureStackFrames()
    {
        // Skipping one frame leaves this helper's own frame out, and true asks for file and line
        // details.
        var stackTrace = new System.Diagnostics.StackTrace(1, true);
        OptionalValue<int> omitCount = default;
        return ExceptionTrace.BuildStackTrace(stackTrace, omitCount);
    }

    public static DynamicArray<object> BuildFieldResult(OptionalValue<bool> overloaded)
    {
        // An unset overloaded flag counts as false, which gives the trimmed result.
        var fullTrace = overloaded.HasValue && overloaded.Value;
        var frames = ExceptionTrace.BuildStackTrace(ExceptionTrace.GetStackTrace(), default(OptionalValue<int>));
        if (fullTrace)
        {
            return frames;
        }

        // The live call-stack frames act as the suffix, so only the frames ahead of where the two
        // stacks meet are kept.
        return TrimToSharedRun(frames, CaptureStackFrames());
    }

    public static string ToFieldCodeString(DynamicArray<object> frames)
    {
        var stringBuilder = new TextAccumulator();
        var i = 0;
        var nodes = frames;
        while (i < nodes.Count)
        {
            // Each element is cast to QueryFactory, and a fixed prefix string is written before
            // every node.
            var node = (QueryFactory)nodes[i];
            i++;
            stringBuilder.Value.Append(StringDecoder2.GetString(1579381597));
            AppendNode(stringBuilder, node);
        }

        return stringBuilder.Value.ToString();
    }

    /// <summary>
    /// Scans source while comparing frames against suffix in order. A match records where the run
    /// began and moves to the next source frame, and a mismatch clears the record. When a pass over
    /// suffix ends with a start still recorded, the source is sliced from 0 to that start;
    /// otherwise it is returned whole. Example: source [A,B,C,D] with suffix [C,D] finds no match
    /// at A or B, then matches C at 2 and D at 3, so start is 2 and the result is the slice from 0
    /// to 2.
    /// </summary>
    public static DynamicArray<object> TrimToSharedRun(DynamicArray<object> source, DynamicArray<object> suffix)
    {
        var start = -1;
        var index = -1;
        while (++index < source.Count)
        {
            var j = 0;
            var suffixCount = suffix.Count;
            while (j < suffixCount)
            {
                var k = j++;
                if (AreNodesEqual((QueryFactory)source[index], (QueryFactory)suffix[k]))
                {
                    if (start < 0)
                    {
                        start = index;
                    }

                    index++;
                    if (index < source.Count)
                    {
                        continue;
                    }

                    break;
                }

                start = -1;
            }

            if (start >= 0)
            {
                break;
            }
        }

        if (start >= 0)
        {
            return source.Slice(0, new OptionalValue<int>(start, true));
        }

        return source;
    }

    /// <summary>
    /// Nodes are equal only when both share an Identity tag and that tag's fields match. Tag 0 has
    /// no fields, tag 2 also compares its parents recursively, and unknown tags are never equal,
    /// even to themselves. A null left node equals only a null right node.
    /// </summary>
    public static bool AreNodesEqual(QueryFactory left, QueryFactory right)
    {
        if (left == null)
        {
            return right == null;
        }

        switch (left.Identity)
        {
            case 0:
                return right != null && right.Identity == 0;

            case 1:
                if (right == null || right.Identity != 1)
                {
                    return false;
                }

                return (left as LookupKey5).Text == (right as LookupKey5).Text;

            case 2:
                {
                    if (right == null || right.Identity != 2)
                    {
                        return false;
                    }

                    var leftKey = left as CacheKey;
                    var rightKey = right as CacheKey;
                    // Name and version must match exactly; the optional indexes are compared
                    // through StringOps on their value-or-null forms.
                    if (leftKey.Name != rightKey.Name || leftKey.version != rightKey.version
                        || !StringOps.AreEqual(leftKey.Index.ValueOrNull(), rightKey.Index.ValueOrNull()))
                    {
                        return false;
                    }

                    return AreNodesEqual(leftKey.Parent, rightKey.Parent);
                }

            case 3:
                {
                    if (right == null || right.Identity != 3)
                    {
                        return false;
                    }

                    var leftKey = left as CompositeKey4;
                    var rightKey = right as CompositeKey4;
                    return leftKey.PrimaryKey == rightKey.PrimaryKey && leftKey.SecondaryKey == rightKey.SecondaryKey;
                }

            case 4:
                if (right == null || right.Identity != 4)
                {
                    return false;
                }

                return StringOps.AreEqual((left as ValueKey2).Key.ValueOrNull(), (right as ValueKey2).Key.ValueOrNull());

            default:
                return false;
        }
    }

    /// <summary>
    /// Tag 2 nodes with a parent write the parent first, then a separator, then their own name and
    /// version, then the index when one is set, and finally a closing parenthesis. Nodes with
    /// unknown tags write nothing.
    /// </summary>
    public static void AppendNode(TextAccumulator builder, QueryFactory node)
    {
        switch (node.Identity)
        {
            case 0:
                builder.Value.Append(StringDecoder2.GetString(1579381609));
                break;

            case 1:
                var text = (node as LookupKey5).Text;
                builder.Value.Append(StringDecoder2.GetString(1579381626));
                builder.Value.Append(TextEscaper.DescribeValue(text));
                break;

            case 2:
                var cacheKey = node as CacheKey;
                var parent = cacheKey.Parent;
                var name = cacheKey.Name;
                var version = cacheKey.version;
                var index = cacheKey.Index;
                if (parent != null)
                {
                    AppendNode(builder, parent);
                    builder.Value.Append(StringDecoder2.GetString(1580210666));
                }

                builder.Value.Append(TextEscaper.DescribeValue(name));
                builder.Value.Append(StringDecoder2.GetString(1579381512));
                builder.Value.Append(TextEscaper.DescribeValue(version));
                if (index.HasValue)
                {
                    builder.Value.Append(StringDecoder2.GetString(1579381535));
                    builder.Value.Append(TextEscaper.DescribeValue(index.ValueOrNull()));
                }

                if (parent != null)
                {
                    builder.Value.Append(')');
                }

                break;

            case 3:
                var compositeKey = node as CompositeKey4;
                var primaryKey = compositeKey.PrimaryKey;
                var secondaryKey = compositeKey.SecondaryKey;
                // A null primary key is replaced by a fixed text before being described.
                builder.Value.Append(TextEscaper.DescribeValue(primaryKey == null ? StringDecoder2.GetString(1580706767) : primaryKey));
                builder.Value.Append('.');
                builder.Value.Append(TextEscaper.DescribeValue(secondaryKey));
                break;

            case 4:
                var key = (node as ValueKey2).Key;
                builder.Value.Append(StringDecoder2.GetString(1579381548));
                builder.Value.Append(TextEscaper.DescribeValue(key.ValueOrNull()));
                break;

            default:
                break;
        }
    }
}
