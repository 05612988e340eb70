/// <summary>
/// Describes a named alignment option and turns it into a five-slot layout on an input handler.
/// Apply chooses the slot kinds from the instance's index, read as a PropertyId, and then registers
/// itself as the handler's owner. IsVisible and IsHidden report visibility from that same index.
/// FromName and FromValue find a shared instance in the static values array, by name or by index.
/// </summary>
internal sealed class Alignment : NamedIndex
{
    static string[] names;
    static PropertyId[] ids;
    public static Alignment Start;
    public static Alignment Center;
    public static Alignment End;
    public static Alignment Justify;
    static Alignment[] values;
    public void Apply (IInputHandler g)
    {
        // The case is picked from the index reinterpreted as a PropertyId, and every unlisted
        // index takes the default layout. In each layout the first and third slots match, as do
        // the second and fourth. For example, PR_LEFT gives Tertiary, Secondary, Tertiary,
        // Secondary, Primary.
        switch ((PropertyId)GetIndex())
        {
            case PropertyId.PR_RETRIEVE_BOUNDARY:
                g.SetFirstSlot (ObjectKind4.Tertiary);
                g.SetSecondSlot (ObjectKind4.Primary);
                g.SetThirdSlot (ObjectKind4.Tertiary);
                g.SetFourthSlot (ObjectKind4.Primary);
                g.SetFifthSlot (ObjectKind4.Secondary);
                break;
            case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT:
                g.SetFirstSlot (ObjectKind4.Secondary);
                g.SetSecondSlot (ObjectKind4.Tertiary);
                g.SetThirdSlot (ObjectKind4.Secondary);
                g.SetFourthSlot (ObjectKind4.Tertiary);
                g.SetFifthSlot (ObjectKind4.Quaternary);
                break;
            case PropertyId.PR_LEFT:
                g.SetFirstSlot (ObjectKind4.Tertiary);
                g.SetSecondSlot (ObjectKind4.Secondary);
                g.SetThirdSlot (ObjectKind4.Tertiary);
                g.SetFourthSlot (ObjectKind4.Secondary);
                g.SetFifthSlot (ObjectKind4.Primary);
                break;
            default:
                g.SetFirstSlot (ObjectKind4.Primary);
                g.SetSecondSlot (ObjectKind4.Tertiary);
                g.SetThirdSlot (ObjectKind4.Primary);
                g.SetFourthSlot (ObjectKind4.Tertiary);
                g.SetFifthSlot (ObjectKind4.Quaternary);
                break;
        }

        // The owner is set last, after all five slots, whichever case ran.
        g.SetOwner (this);
    }

    public bool IsVisible ()
    {
        // Only PR_LEFT and PR_RETRIEVE_BOUNDARY are invisible; every other index, including the
        // default Apply layout, counts as visible.
        switch ((PropertyId)GetIndex())
        {
            case PropertyId.PR_LEFT:
            case PropertyId.PR_RETRIEVE_BOUNDARY:
                return false;
            default:
                return true;
        }
    }

    public bool IsHidden ()
    {
        // This is always the exact negation of IsVisible, so both are decided by the same switch.
        return !IsVisible();
    }

    public static Alignment FromName (string val)
    {
        // Both sides are lowercased, so "Center" and "CENTER" find the same instance, and the
        // first match in array order wins. When no name matches, the loop falls through and an
        // ArgumentException is thrown with the input appended to its message.
        for (int i = 0; i < values.Length; i++)
            if (values[i].GetName().ToLower() == val.ToLower()) return values[i];
        throw new System.ArgumentException(StringDecoder2.GetString(1579538349) + val);
    }

    public static Alignment FromValue (int val)
    {
        // A linear search on the index, with the same exception when nothing matches.
        for (int i = 0; i < values.Length; i++)
            if (values[i].GetIndex() == val) return values[i];
        throw new System.ArgumentException(StringDecoder2.GetString(1579538349) + val.ToString());
    }

    private object Resolve ()
    {
        // This returns the shared instance whose name matches this one's name, ignoring case.
        return FromName (GetName());
    }

    public override string ToString ()
    {
        return GetName();
    }
}
