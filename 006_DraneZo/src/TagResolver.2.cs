/*
 * Binds a tag string. The constructor records the tag, the context and a true flag.
 * __n2b955c3167e993ffaff8f68c then sets bbry from the tag: it defaults to the first string, copies
 * one other matching tag, and for the fifth tag derives the value from the context through
 * ConvertHelper. IsSpecialTag checks the tag against the first four strings in tags.
 */
using System;
using System.Text.Json;

internal sealed class TagResolver : BinderBase
{
    string[] tags;
    public TagResolver(string tag, BindingContext context)
    {
        this.tags = new string[] { StringTable.bjbg(391546306), StringTable.bjbg(391523916), StringTable.bjbg(391561140), StringTable.bjbg(391598957), StringTable.bjbg(391531780) };
        this.bbrx = tag;
        this.bbrv = context;
        this.bbsa = true;
    }

    public override void __n2b955c3167e993ffaff8f68c()
    {
        // bbry starts as the first string. The first check reassigns that same value, so only the
        // later two checks can change the result.
        this.bbry = StringTable.bjbg(391546306);
        if (this.bbrx.Equals(StringTable.bjbg(391546306)))
        {
            this.bbry = StringTable.bjbg(391546306);
        }
        if (this.bbrx.Equals(StringTable.bjbg(391523916)))
        {
            this.bbry = StringTable.bjbg(391523916);
        }
        if (this.bbrx.Equals(StringTable.bjbg(391531780)))
        {
            this.bbry = ConvertHelper.dvwq(this.bbrv.bnyg, StringTable.bjbg(391533054));
        }
    }

    public override void Bind(BindingContext context)
    {
    }

    public static bool IsSpecialTag(string tag)
    {
        // A null tag throws on the first Equals call. The fifth string in tags, handled separately
        // above, is not reported as special.
        if ((tag.Equals(StringTable.bjbg(391546306)) || tag.Equals(StringTable.bjbg(391523916))) || (tag.Equals(StringTable.bjbg(391561140)) || tag.Equals(StringTable.bjbg(391598957))))
        {
            return true;
        }
        return false;
    }
}
