/*
 * Registers descriptions of sixteen CSS-object types with a Host. Each Host.Register call gets a
 * key string and a lambda that configures a node builder. Inside the lambda, SetType binds a CLR
 * type, WithParent optionally passes a MessageSchema slot, AddNrqItem adds one property entry
 * backed by a getter or a getter-setter pair, and AddJgzItem adds one callable entry with ordered
 * parameters and a handler. Every name comes from StringDecoder2.GetString with a numeric key.
 * Types refer to one another only through MessageSchema slots and CachedSymbols values, never
 * through the registered CLR types directly.
 */
using System;

/// <summary>
/// Sealed implementation of IEntryAcceptor with no fields, so it keeps nothing between calls. Each
/// call to Accept repeats the same sixteen registrations on whichever Host it receives. Calling it
/// twice on one Host passes every key to Register twice, and the outcome of that depends on
/// Host.Register.
/// </summary>
internal sealed class DocumentBinder : IEntryAcceptor
{
    /// <summary>
    /// Registers the types in one pass, top to bottom. Each builder chain is handed to Register as
    /// a lambda, so its SetType, AddNrqItem and AddJgzItem calls run only when Register invokes
    /// that lambda. The rule registrations share four keys: 1580698809 for the short Type getter,
    /// 1580447863 for read-write CssText, 1580435533 for ParentStyleSheet and 1580435546 for
    /// ParentRule. When editing one of these entries, keep its key identical across every rule
    /// registration.
    /// </summary>
    public void Accept(Host host)
    {
        // Binds CounterDefinition with no WithParent call and three read-only string entries:
        // Identifier, ListStyle and Separator. In this method, every WithValue takes a
        // MessageSchema column and backs a string or numeric getter. WithValueDatum instead takes
        // a schema slot or a CachedSymbols value and backs an object-typed getter.
        // CssPrimitiveValue's counter accessor reaches this shape through CachedSymbols.Counter
        // rather than through this registration key.
        host.Register(StringDecoder2.GetString(1580457075), node => node.SetType<CounterDefinition>(10)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580670780)).WithValue(MessageSchema.StringColumn)
                .WithGetter<CounterDefinition, string>(counter => counter.Identifier))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580439032)).WithValue(MessageSchema.StringColumn)
                .WithGetter<CounterDefinition, string>(counter => counter.ListStyle))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580671147)).WithValue(MessageSchema.StringColumn)
                .WithGetter<CounterDefinition, string>(counter => counter.Separator)));

        // Passes SchemaSlot014 to WithParent, the same slot ICssValueList's indexer uses for its
        // CssValue3 items. The function entries follow one pattern: AddRule lists the parameters
        // in order, the handler's type arguments after CssPrimitiveValue repeat those parameter
        // types, and where WithOption is called, the last type argument matches the option column.
        // For example, the float getter has one ushort rule and WithOption(FloatColumn), so its
        // handler is <CssPrimitiveValue, ushort, float> with a two-argument lambda. The float
        // setter has ushort and float rules, no option, and a three-argument lambda. Key
        // 1580457254 names the ushort parameter in both.
        host.Register(StringDecoder2.GetString(1580456961), node => node.SetType<CssPrimitiveValue>(10).WithParent(MessageSchema.SchemaSlot014)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580457230)).WithValue(MessageSchema.UshortColumn)
                .WithGetter<CssPrimitiveValue, ushort>(value => value.PrimitiveType))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580457242))
                .AddRule(StringDecoder2.GetString(1580457254), MessageSchema.UshortColumn, false)
                .AddRule(StringDecoder2.GetString(1580457271), MessageSchema.FloatColumn, false)
                .WithHandler<CssPrimitiveValue, ushort, float>((value, unitType, floatValue) => value.SetFloatValue(unitType, floatValue)))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580457414)).WithOption(MessageSchema.FloatColumn)
                .AddRule(StringDecoder2.GetString(1580457254), MessageSchema.UshortColumn, false)
                .WithHandler<CssPrimitiveValue, ushort, float>((value, unitType) => value.GetFloatValue(unitType)))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580457426))
                .AddRule(StringDecoder2.GetString(1580457465), MessageSchema.UshortColumn, false)
                .AddRule(StringDecoder2.GetString(1580459232), MessageSchema.StringColumn, false)
                .WithHandler<CssPrimitiveValue, ushort, string>((value, stringType, stringValue) => value.SetStringValue(stringType, stringValue)))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580457352)).WithOption(MessageSchema.StringColumn)
                .WithHandler<CssPrimitiveValue, string>(value => value.GetStringValue()))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580457367)).WithOption(CachedSymbols.Counter)
                .WithHandler<CssPrimitiveValue, CounterDefinition>(value => value.GetCounterValue()))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580457405)).WithOption(CachedSymbols.Rect)
                .WithHandler<CssPrimitiveValue, Rect2>(value => value.GetRectValue()))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580457038)).WithOption(CachedSymbols.RgbColor)
                .WithHandler<CssPrimitiveValue, RgbColor4>(value => value.GetRGBColorValue())));

        // Exposes Encoding2 read-write through WithAccessors, which takes both a getter and a
        // setter lambda; WithGetter alone gives a read-only entry. Four entries follow in a fixed
        // order: short Type, read-write CssText, ParentStyleSheet under SchemaSlot013, and
        // ParentRule under SchemaSlot010. Every rule registration below ends with these four
        // entries, in the same order and with the same keys. ParentRule's slot is the same slot
        // each rule node passes to WithParent.
        host.Register(StringDecoder2.GetString(1580457001), node => node.SetType<ICssCharsetRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580697098)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssCharsetRule, string>(rule => rule.Encoding2, (rule, value) => rule.Encoding2 = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssCharsetRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssCharsetRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssCharsetRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssCharsetRule, ICssRule>(rule => rule.ParentRule)));

        // Has only the four shared rule entries and no members of its own. ItemRecord,
        // ICssKeyframeRule, ICssKeyframesRule and MaskNode are registered with exactly the same
        // four entries and SchemaSlot010. These five registrations differ only in the bound type
        // argument and the registration key.
        host.Register(StringDecoder2.GetString(1580457012), node => node.SetType<ICssCounterStyleRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssCounterStyleRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssCounterStyleRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssCounterStyleRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssCounterStyleRule, ICssRule>(rule => rule.ParentRule)));

        // The getters read Type, CssText, ParentStyleSheet and ParentRule directly from
        // ItemRecord, and the setter assigns CssText. ItemRecord therefore has to expose those
        // members with the types short, string, StyleSheet and ICssRule for this chain to compile.
        host.Register(StringDecoder2.GetString(1580457182), node => node.SetType<ItemRecord>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ItemRecord, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ItemRecord, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ItemRecord, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ItemRecord, ICssRule>(rule => rule.ParentRule)));

        // Adds three read-only entries ahead of the shared four. Href3 is a string, Media is an
        // IStringList under CachedSymbols.StringList, and StyleSheet2 uses SchemaSlot013.
        // ParentStyleSheet also uses SchemaSlot013, so both entries declare the same StyleSheet
        // shape. Key 1580438140 for Media is the same key ICssMediaRule uses for its own Media
        // entry.
        host.Register(StringDecoder2.GetString(1580457188), node => node.SetType<ICssImportRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580670134)).WithValue(MessageSchema.StringColumn)
                .WithGetter<ICssImportRule, string>(rule => rule.Href3))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580438140)).WithValueDatum(CachedSymbols.StringList)
                .WithGetter<ICssImportRule, IStringList>(rule => rule.Media))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580457047)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssImportRule, StyleSheet>(rule => rule.StyleSheet2))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssImportRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssImportRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssImportRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssImportRule, ICssRule>(rule => rule.ParentRule)));

        // Binds ICssKeyframeRule to the four shared entries only, so this node declares no member
        // specific to keyframes. Its key 1580457200 is the only thing besides the type argument
        // that separates it from the other minimal rule registrations.
        host.Register(StringDecoder2.GetString(1580457200), node => node.SetType<ICssKeyframeRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssKeyframeRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssKeyframeRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssKeyframeRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssKeyframeRule, ICssRule>(rule => rule.ParentRule)));

        // Uses its own key, 1580457118, but is otherwise identical to the single-keyframe
        // registration above. Like every node in this method, it calls SetType with 10, and like
        // every rule node it passes SchemaSlot010 to WithParent.
        host.Register(StringDecoder2.GetString(1580457118), node => node.SetType<ICssKeyframesRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssKeyframesRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssKeyframesRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssKeyframesRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssKeyframesRule, ICssRule>(rule => rule.ParentRule)));

        // Exposes Name2 as a read-only string and Style3 as an ICssStyleDeclaration under
        // SchemaSlot012. Key 1580698838 for the declaration is also used for the page rule's style
        // and the style rule's Style. All three declaration entries therefore share a key and a
        // slot, even though they read differently named CLR members.
        host.Register(StringDecoder2.GetString(1580457127), node => node.SetType<ICssMarginRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn)
                .WithGetter<ICssMarginRule, string>(rule => rule.Name2))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698838)).WithValueDatum(MessageSchema.SchemaSlot012)
                .WithGetter<ICssMarginRule, ICssStyleDeclaration>(rule => rule.Style3))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssMarginRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssMarginRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssMarginRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssMarginRule, ICssRule>(rule => rule.ParentRule)));

        // Media reuses the import rule's key and CachedSymbols.StringList. CssRules is an
        // ICssRuleList under SchemaSlot011. The insert function takes a string and then a long,
        // declares WithOption(LongColumn), and its handler <ICssMediaRule, string, long, long>
        // forwards text and index to InsertRule and returns that call's long result. The delete
        // function has no option and takes only the long. Both functions use key 1580710985 for
        // the index parameter, so they name it identically.
        host.Register(StringDecoder2.GetString(1580457139), node => node.SetType<ICssMediaRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580438140)).WithValueDatum(CachedSymbols.StringList)
                .WithGetter<ICssMediaRule, IStringList>(rule => rule.Media))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580437794)).WithValueDatum(MessageSchema.SchemaSlot011)
                .WithGetter<ICssMediaRule, ICssRuleList>(rule => rule.CssRules))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssMediaRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssMediaRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssMediaRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssMediaRule, ICssRule>(rule => rule.ParentRule))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580437811)).WithOption(MessageSchema.LongColumn)
                .AddRule(StringDecoder2.GetString(1580719379), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.LongColumn, false)
                .WithHandler<ICssMediaRule, string, long, long>((rule, text, index) => rule.InsertRule(text, index)))
            .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580437954))
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.LongColumn, false)
                .WithHandler<ICssMediaRule, long>((rule, index) => rule.DeleteRule(index))));

        // Reads the lowercase members selectorText and style. The style rule below reads
        // SelectorText and Style, yet both registrations pass keys 1580457062 and 1580698838, so
        // the exposed names match even though the CLR members differ. Here the selector entry is
        // read-write through WithAccessors, and the declaration entry is read-only.
        host.Register(StringDecoder2.GetString(1580457820), node => node.SetType<ICssPageRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580457062)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssPageRule, string>(rule => rule.selectorText, (rule, value) => rule.selectorText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698838)).WithValueDatum(MessageSchema.SchemaSlot012)
                .WithGetter<ICssPageRule, ICssStyleDeclaration>(rule => rule.style))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssPageRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssPageRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssPageRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssPageRule, ICssRule>(rule => rule.ParentRule)));

        // Binds SelectorText with WithGetter only, so this entry has no setter, unlike the page
        // rule's selector entry under the same key. Style is read-only under SchemaSlot012,
        // matching the other two declaration entries. CssText stays read-write through the shared
        // entry.
        host.Register(StringDecoder2.GetString(1580457838), node => node.SetType<ICssStyleRule>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580457062)).WithValue(MessageSchema.StringColumn)
                .WithGetter<ICssStyleRule, string>(rule => rule.SelectorText))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698838)).WithValueDatum(MessageSchema.SchemaSlot012)
                .WithGetter<ICssStyleRule, ICssStyleDeclaration>(rule => rule.Style))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<ICssStyleRule, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<ICssStyleRule, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<ICssStyleRule, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<ICssStyleRule, ICssRule>(rule => rule.ParentRule)));

        // Last of the eleven rule registrations that pass SchemaSlot010 to WithParent. MaskNode
        // must provide Type as short, CssText as a settable string, ParentStyleSheet as StyleSheet
        // and ParentRule as ICssRule, because the lambdas here read and assign exactly those
        // members.
        host.Register(StringDecoder2.GetString(1580457851), node => node.SetType<MaskNode>(10).WithParent(MessageSchema.SchemaSlot010)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.ShortColumn)
                .WithGetter<MaskNode, short>(rule => rule.Type))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn)
                .WithAccessors<MaskNode, string>(rule => rule.CssText, (rule, value) => rule.CssText = value))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435533)).WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter<MaskNode, StyleSheet>(rule => rule.ParentStyleSheet))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580435546)).WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<MaskNode, ICssRule>(rule => rule.ParentRule)));

        // Makes no WithParent call. Length4 is a read-only int entry. The second entry is indexed:
        // WithInitialValue(IntColumn) supplies the column type of the index, and the
        // three-type-argument WithGetter<ICssValueList, int, CssValue3> receives the list and that
        // index and returns list[index] as a SchemaSlot014 datum. For example, index 2 yields
        // list[2]. Handling of an index at or beyond Length4 is left to the list's own indexer.
        host.Register(StringDecoder2.GetString(1580457734), node => node.SetType<ICssValueList>(10)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580726757)).WithValue(MessageSchema.IntColumn)
                .WithGetter<ICssValueList, int>(list => list.Length4))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(MessageSchema.SchemaSlot014)
                .WithInitialValue(MessageSchema.IntColumn)
                .WithGetter<ICssValueList, int, CssValue3>((list, index) => list[index])));

        // Declares four read-only sides in the order Top, Right, Bottom, Left. Each returns a
        // CssPrimitiveValue declared through CachedSymbols.PrimitiveValue. CssPrimitiveValue in
        // turn returns Rect2 through CachedSymbols.Rect, so these two types refer to each other
        // only through cached symbols.
        host.Register(StringDecoder2.GetString(1580457747), node => node.SetType<Rect2>(10)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580697898)).WithValueDatum(CachedSymbols.PrimitiveValue)
                .WithGetter<Rect2, CssPrimitiveValue>(rect => rect.Top))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580719903)).WithValueDatum(CachedSymbols.PrimitiveValue)
                .WithGetter<Rect2, CssPrimitiveValue>(rect => rect.Right))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580719880)).WithValueDatum(CachedSymbols.PrimitiveValue)
                .WithGetter<Rect2, CssPrimitiveValue>(rect => rect.Bottom))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580725851)).WithValueDatum(CachedSymbols.PrimitiveValue)
                .WithGetter<Rect2, CssPrimitiveValue>(rect => rect.Left)));

        // Declares three read-only channels, Red, Green and Blue, each a CssPrimitiveValue through
        // CachedSymbols.PrimitiveValue. This is the type CssPrimitiveValue's colour accessor
        // returns through CachedSymbols.RgbColor. Like CounterDefinition, ICssValueList and Rect2,
        // it makes no WithParent call, so these are the four registrations without a parent slot.
        host.Register(StringDecoder2.GetString(1580457764), node => node.SetType<RgbColor4>(10)
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580718384)).WithValueDatum(CachedSymbols.PrimitiveValue)
                .WithGetter<RgbColor4, CssPrimitiveValue>(color => color.Red))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580682037)).WithValueDatum(CachedSymbols.PrimitiveValue)
                .WithGetter<RgbColor4, CssPrimitiveValue>(color => color.Green))
            .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580718341)).WithValueDatum(CachedSymbols.PrimitiveValue)
                .WithGetter<RgbColor4, CssPrimitiveValue>(color => color.Blue)));
    }
}
