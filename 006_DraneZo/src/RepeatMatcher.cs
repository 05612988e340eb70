/*
 * Runs a procedure over the items of an array, a config table or a text segment, one item per
 * Process call. A matcher whose procedure is null reads the top two items, binds them into a new
 * matcher and appends it to the value stack view. A bound matcher pushes its next item, appends
 * the procedure and returns false, then returns true once the items run out.
 */
using System;

[Serializable]
internal sealed class RepeatMatcher : ArrayOperationBase, ICustomSerializable
{
    private int index;
    private ArrayNode array;
    private object[] keys;
    private ConfigTable table;
    private TextSegment2 segment;
    private ArrayNode procedure;

    private RepeatMatcher(ArrayNode parent, ArrayNode child)
    {
        array = parent;
        procedure = child;
        index = 0;
    }

    private RepeatMatcher(ConfigTable parent, ArrayNode child)
    {
        table = parent;
        procedure = child;
        // The key array is taken once here and the index walks it, while values are looked up
        // afresh on each step.
        var keyEnum = table.GetKeys();
        keys = keyEnum;
        index = 0;
    }

    private RepeatMatcher(TextSegment2 parent, ArrayNode child)
    {
        segment = parent;
        procedure = child;
        index = 0;
    }

    public override string GetKindName()
    {
        return "Key Tree Waiter";
    }

    public override bool Process(ExecutionContext so)
    {
        if (procedure == null)
        {
            // In each branch the first item read becomes the procedure and the second becomes the
            // collection.
            if (so.HasTopTypes(typeof(ArrayNode), typeof(ArrayNode)))
            {
                var key = so.PeekAnb();
                var value = so.PeekAnb();
                so.GetValueStackView().Pop();
                ((ObjectArrayList)so.GetValueStackView()).Append(new RepeatMatcher(value, key));
                return false;
            }
            else if (so.HasTopTypes(typeof(ConfigTable), typeof(ArrayNode)))
            {
                var key = so.PeekAnb();
                var value = so.PeekConfigTable();
                so.GetValueStackView().Pop();
                ((ObjectArrayList)so.GetValueStackView()).Append(new RepeatMatcher(value, key));
                return false;
            }
            else if (so.HasTopTypes(typeof(TextSegment2), typeof(ArrayNode)))
            {
                var value = so.PeekAnb();
                var key = so.PeekAbei();
                so.GetValueStackView().Pop();
                ((ObjectArrayList)so.GetValueStackView()).Append(new RepeatMatcher(key, value));
                return false;
            }

            ProtocolMessage.SendError(so, new NameOnlyHandler());
        }
        else
        {
            if (array != null)
            {
                if (index < array.Count())
                {
                    // The index advances so the next call takes the following element; an empty
                    // array returns true on the first call.
                    so.Append(array.GetElement(index));
                    ((ObjectArrayList)so.GetValueStackView()).Append(procedure);
                    index++;
                    return false;
                }

                return true;
            }
            else if (table != null)
            {
                if (index < keys.Length)
                {
                    object value = table.GetElement((ProtocolMessage)keys[index]);
                    // A key whose value is now null uses up a step without pushing anything: with
                    // keys a and b where b maps to null, the calls push a and its value, skip b,
                    // then return true.
                    if (value is null)
                    {
                        index++;
                        return false;
                    }
                    ((ObjectArrayList)so).Append(keys[index]);
                    ((ObjectArrayList)so).Append(value);
                    ((ObjectArrayList)so.GetValueStackView()).Append(procedure);
                    index++;
                    return false;
                }

                return true;
            }
            else if (segment != null)
            {
                if (index < segment.Size())
                {
                    // Each character is pushed as its integer code, so 'A' becomes 65.
                    so.Append((int)segment.CharAt(index));
                    ((ObjectArrayList)so.GetValueStackView()).Append(procedure);
                    index++;
                    return false;
                }

                return true;
            }

            // Reached only when a procedure exists but no array, table or segment is set; it logs
            // and returns false.
            Console.Error.WriteLine("Generator part");
        }

        return false;
    }
}
