/*
 * Builds text by appending to Output.Builder. Each Write override adds fixed StringTable5
 * fragments, and some also add text built from the data, often passed through
 * ObjectFormatter.ggpu. WriteStatement puts the pieces in order: open brace, then the binding's
 * first item if asked, then the rule, then close brace. Scale stretches segment widths before
 * rounding up. Output and Scale can also be read and written by id through the member overrides,
 * and other ids go to ObjectProxyBase.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class StyleSheetWriter : ObjectProxyBase {
    /// <summary>
    /// Every Write method dereferences this. It is set in InitializeState and can be replaced
    /// through SetObjectMember with id 4393399.
    /// </summary>
    public TextBuilderWrapper Output;
    /// <summary>
    /// Defaults to 1.05. A width of 10 becomes 10.5, and Math.Ceiling turns it into 11.
    /// </summary>
    public double Scale;
    public StyleSheetWriter(TextBuilderWrapper output) : base(default(BaseArgs)) {
        InitializeState(this, output);
    }
    /// <summary>
    /// Scale is set before ObjectProxyBase.dusb runs, and Output is set after it.
    /// </summary>
    protected static void InitializeState(StyleSheetWriter writer, TextBuilderWrapper output) {
        writer.Scale = 1.05;
        ObjectProxyBase.dusb(writer);
        writer.Output = output;
    }
    /// <summary>
    /// Appends thirteen fixed fragments in a set order. One lookup, -843720373, appears twice.
    /// </summary>
    public override void WriteDeclarationBlock(PageCache page) {
        Output.Builder.Append(StringTable5.Lookup(-843718828));
        Output.Builder.Append(StringTable5.Lookup(-843718794));
        Output.Builder.Append(StringTable5.Lookup(-843718875));
        Output.Builder.Append(StringTable5.Lookup(-843718735));
        Output.Builder.Append(StringTable5.Lookup(-843720640));
        Output.Builder.Append(StringTable5.Lookup(-843720579));
        Output.Builder.Append(StringTable5.Lookup(-843720664));
        Output.Builder.Append(StringTable5.Lookup(-843720565));
        Output.Builder.Append(StringTable5.Lookup(-843720373));
        Output.Builder.Append(StringTable5.Lookup(-843720360));
        Output.Builder.Append(StringTable5.Lookup(-843720327));
        Output.Builder.Append(StringTable5.Lookup(-843720373));
        Output.Builder.Append(StringTable5.Lookup(-843720386));
    }
    public override void WriteSeparator(PageCache page) {
        Output.Builder.Append(StringTable5.Lookup(-843720244));
    }
    /// <summary>
    /// Writes a fixed opener, then the formatted title, then another fixed piece. For each of the
    /// cfoa.eviz items it adds ceil(Width * Scale) between two fixed fragments, formatted through
    /// ggpu. Each item must be a BoundingBox5, or the cast throws.
    /// </summary>
    public override void WriteScaledValues(LayoutSegment segment) {
        Output.Builder.Append(StringTable5.Lookup(-843720230));
        TextBuilderWrapper output = Output;
        string title = segment.GetTitle();
        output.Builder.Append(ObjectFormatter.ggpu(title));
        Output.Builder.Append(StringTable5.Lookup(-843720193));
        int count = segment.cfoa.eviz;
        for (int index = 0; index < count; index++) {
            TextBuilderWrapper target = Output;
            string text = ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843720309), ValueConverter2.cpzx((int)System.Math.Ceiling(((BoundingBox5)segment.cfoa[index]).Width * Scale))), StringTable5.Lookup(-843720260));
            target.Builder.Append(ObjectFormatter.ggpu(text));
        }
    }
    public override void WriteEmptyLine(BlockNode node) {
        Output.Builder.Append(StringTable5.Lookup(-843720128));
    }
    /// <summary>
    /// Writes nothing when band.eool is null. With includeFirst, item 0 of the binding's list is
    /// written as a PriceBand before the band itself, so that list must be non-empty.
    /// </summary>
    public override void WriteStatement(PriceBand band, object context, bool includeFirst) {
        if (band.eool == null) {
            return;
        }
        WriteOpenBrace(band.GetBinding());
        if (includeFirst) {
            WriteRule((PriceBand)band.GetBinding().__n4bbdf3244ffd0d442879a6c8()[0], context);
        }
        WriteRule(band, context);
        WriteCloseBrace(band.GetBinding());
    }
    /// <summary>
    /// The extra prefix is used only when Waves holds more than one item. With null Waves or a
    /// single wave the prefix is empty. The text is, in order: a fixed piece, the prefix, a fixed
    /// piece, the caption, a fixed piece, the Formatter2.ftxr output, and a closing fixed piece.
    /// </summary>
    public override void WriteRule(PriceBand band, object context) {
        string prefix;
        if (band.Waves != null && band.Waves.eviz > 1) {
            prefix = StringTable5.Lookup(-843720095);
        } else {
            prefix = string.Empty;
        }
        TextBuilderWrapper output = Output;
        string text = ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843720072), prefix), StringTable5.Lookup(-843720182)), band.GetCaption()), StringTable5.Lookup(-844754352)), Formatter2.ftxr(CompareOptions2.dslz, band, false)), StringTable5.Lookup(-843720157));
        output.Builder.Append(ObjectFormatter.ggpu(text));
    }
    public override void WriteOpenBrace(BindingInfo binding) {
        Output.Builder.Append(StringTable5.Lookup(-843720132));
    }
    public override void WriteCloseBrace(BindingInfo binding) {
        Output.Builder.Append(StringTable5.Lookup(-843719987));
    }
    /// <summary>
    /// Only id 1823963354 (Scale) is handled on the numeric path. SetObjectMember accepts the same
    /// id and converts through cpzk.
    /// </summary>
    public override double SetNumericMember(string name, int id, double value, bool flag) {
        if (id == 1823963354) {
            Scale = value;
            return value;
        }
        return base.SetNumericMember(name, id, value, flag);
    }
    public override object SetObjectMember(string name, int id, object value, bool flag) {
        if (id == 4393399) {
            Output = (TextBuilderWrapper)value;
            return value;
        }
        if (id == 1823963354) {
            Scale = (double)ValueConverter2.cpzk(value);
            return value;
        }
        return base.SetObjectMember(name, id, value, flag);
    }
    /// <summary>
    /// Ids 4393399 and 1823963354 return Output and the boxed Scale. Seven other ids return a
    /// PropertyAccessor bound to this object and that id.
    /// </summary>
    public override object GetObjectMember(string name, int id, bool flag1, bool flag2, bool flag3) {
        switch (id) {
        case 4393399:
            return Output;
        case 533615005:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722139), 533615005);
        case 700686408:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722372), 700686408);
        case 864405661:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722500), 864405661);
        case 913112196:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722738), 913112196);
        case 2090445131:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722713), 2090445131);
        case 1504697027:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722410), 1504697027);
        case 1398426177:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722385), 1398426177);
        case 1823963354:
            return Scale;
        case 1389462038:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722153), 1389462038);
        default:
            return base.GetObjectMember(name, id, flag1, flag2, flag3);
        }
    }
    public override double GetNumericMember(string name, int id, bool flag1, bool flag2) {
        if (id == 1823963354) {
            return Scale;
        }
        return base.GetNumericMember(name, id, flag1, flag2);
    }
    /// <summary>
    /// Adds two member names before the base adds its own.
    /// </summary>
    public override void RegisterMemberNames(ElementList3<string> names) {
        names.Add(StringTable5.Lookup(-843719970));
        names.Add(StringTable5.Lookup(-844165830));
        base.RegisterMemberNames(names);
    }
}
