/// <summary>
/// Reads a value by walking the node's tokens into a target created for the context: numbers,
/// references and commands are added one by one, and the target's result is returned. Derived
/// readers supply ReadDefault, which takes over at the first token kind not listed here.
/// </summary>
internal abstract class ValueReader<T> : ReaderBase<T>
{
    protected abstract T ReadDefault(ReadTarget<T> target);

    public override T Read(ReadContext context, ReadSettings settings)
    {
        ReadNode node = settings.GetNode();
        ReadTarget<T> target = CreateTarget(context);
        // For a missing node, nonzero strictness calls ThrowMissingValue; otherwise the empty
        // target's result is returned.
        if (node == null)
        {
            if (settings.GetOptions().GetStrictness() != 0)
            {
                ReadErrors.ThrowMissingValue();
            }
            return target.GetResult();
        }
        NodeCursor cursor = NodeCursor.Create(node);
        // A do-while, so the first token is read before MoveNext is ever called.
        do
        {
            switch (cursor.GetCurrent().GetTokenKind())
            {
                case 17:
                    // Malformed number text throws from Parse instead of being reported.
                    target.AddNumber(
                        float.Parse(cursor.GetCurrent().GetText(), Culture.Invariant)
                    );
                    break;
                case 24:
                    target.AddNumber(
                        long.Parse(cursor.GetCurrent().GetText(), Culture.Invariant)
                    );
                    break;
                case 15:
                    // The first character is dropped whatever it is, so the text R42 adds
                    // reference 42.
                    target.AddReference(
                        long.Parse(cursor.GetCurrent().GetText()[1..], Culture.Invariant)
                    );
                    break;
                case 13:
                    target.AddCommand(3);
                    break;
                case 14:
                    target.AddCommand(4);
                    break;
                case 42:
                    target.AddCommand(5);
                    break;
                case 23:
                    target.AddCommand(8);
                    break;
                case 5:
                    target.AddCommand(6);
                    break;
                case 33:
                    target.AddCommand(7);
                    break;
                case 41:
                    target.AddCommand(9);
                    break;
                case 38:
                    target.AddCommand(10);
                    break;
                case 39:
                    target.AddCommand(2);
                    break;
                default:
                    // An unlisted kind hands the target to ReadDefault and ends the read, so
                    // tokens after it are not visited.
                    return ReadDefault(target);
            }
        } while (cursor.MoveNext());
        return target.GetResult();
    }
}
