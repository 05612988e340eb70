/// <summary>
/// Describes a value and, when a context object is given, prefixes two of that object's members and
/// appends every element of one of its lists, all read dynamically through StringOps.
/// </summary>
internal sealed class DescriptionFormatter : DynamicMemberBase {
    public static ArgumentDispatcher dispatcher;

    static DescriptionFormatter() {
        if (DefaultArgumentDispatcher.Instance == null) {
            DefaultArgumentDispatcher.Instance = new DefaultArgumentDispatcher();
        }
        dispatcher = DefaultArgumentDispatcher.Instance;
    }

    public DescriptionFormatter() {
        Initialize(this);
    }

    protected static void Initialize(DescriptionFormatter a) {
    }

    public static string Describe(object a, object b) {
        string c = TextEscaper.DescribeValue(a);
        bool d = b == null;
        if (d) {
            return c;
        }
        // Prefix built from one member as text, a separator and a second member cast to int; it
        // stays fixed while the loop extends c.
        string e = StringOps.Concat(StringOps.Concat(StringOps.ToText(StringOps.GetMember(b, StringDecoder2.GetString(1580697451), 1648581351, true)), StringDecoder2.GetString(1580706436)), StringOps.ToText((int)StringOps.GetMemberValue(b, StringDecoder2.GetString(1580434059), 1981972957, true)));
        bool f = (IDynamicObject)StringOps.GetMember(b, StringDecoder2.GetString(1579380773), 1830310359, true) != null;
        if (f) {
            int g = 0;
            IDynamicObject h = (IDynamicObject)StringOps.GetMember(b, StringDecoder2.GetString(1579380773), 1830310359, true);
            // Loops up to the list's count member, each pass adding a separator and the element's
            // description to c; a count of zero adds nothing.
            while (g < (int)StringOps.GetMemberValue(h, StringDecoder2.GetString(1580726757), 520590566, true)) {
                object i = h[g];
                g++;
                c = StringOps.Concat(c, StringOps.Concat(StringDecoder2.GetString(1580704150), TextEscaper.DescribeValue(i)));
            }
        }
        return StringOps.Concat(StringOps.Concat(e, StringDecoder2.GetString(1580445852)), c);
    }
}
