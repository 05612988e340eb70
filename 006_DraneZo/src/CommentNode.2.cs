/// <summary>
/// Holds a type string and an action node, with the two stored values starting as the same table
/// string. Refresh replaces the current value either with a style value read from the node, for one
/// specific type, or with the type itself when the delimited type is found in the static
/// known-types string.
/// </summary>
internal sealed class CommentNode : ResourceBase
{
    private static string knownTypes = StringTable5.Lookup(-844703432);

    public CommentNode(string type, ActionBase3 node)
    {
        ancq = type;
        anco = node;
        anct = false;
        ancp = StringTable5.Lookup(-844703435);
        ancr = ancp;
    }

    public override void Attach(ActionBase3 node)
    {
    }

    public override void Refresh()
    {
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844703365));
        }
        else if (StreamCopier.bequ(knownTypes, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
        {
            ancr = ancq;
        }
    }

    public static bool HasPrefix(string type)
    {
        // Applies the same check as Refresh, with the type wrapped in the same table string on
        // both sides, and changes no state.
        if (StreamCopier.bequ(knownTypes, StringTable5.Lookup(-844753871) + type + StringTable5.Lookup(-844753871), true))
        {
            return true;
        }

        return false;
    }
}
