/*
 * Several unrelated internal types live here, and they share no state with one another.
 * ContentBridge forwards every parsing request to a single ContentReader it owns.
 * RegistrationModule installs one callable property and one export string, and it builds two kinds
 * of script iterator over an ItemSet2. TreeWalker4 checks a node's parent rules and then hands
 * each child to a converter-chosen applier. PropertyKeys fills 132 node definitions from a
 * registry on first use. The remaining classes build SVG path segments, one of them with guarded
 * observable setters, and hold a list of color names resolved once to Color values that copies
 * share.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// Thin facade over one ContentReader. Every public method forwards its arguments unchanged, so a
/// caller can treat the bridge and GetService() as the same parser with the same state.
/// </summary>
internal sealed class ContentBridge
{
    /// <summary>
    /// Created once in the constructor and never replaced. All calls on one bridge therefore go
    /// through this single reader instance.
    /// </summary>
    private readonly ContentReader reader;

    /// <summary>
    /// The resolver is handed only to the reader. The bridge itself keeps no reference to it.
    /// </summary>
    internal ContentBridge(ReferenceResolver resolver)
    {
        reader = new ContentReader(resolver);
    }

    /// <summary>
    /// The reader gets the session's provider as its source and a delegate bound to
    /// session.AddItem. Each ModeAwareNode the reader produces is therefore added straight back
    /// into the same session. A null session fails on the GetProvider call before the reader runs.
    /// </summary>
    public void ProcessRequest(ProviderSession session, XPathContext context)
    {
        reader.ProcessSource(session.GetProvider(), context, new Action<ModeAwareNode>(session.AddItem));
    }

    /// <summary>
    /// The overloads are chosen at compile time by cursor type: a RowCursor lands here and a
    /// TokenCursor in the next method. Both end in ParseSource.
    /// </summary>
    public ElementList2 Resolve(RowCursor cursor, XPathContext context)
    {
        return reader.ParseSource(cursor, context);
    }

    /// <summary>
    /// Same entry point as the RowCursor overload, but the reader's TokenCursor overload of
    /// ParseSource does the work.
    /// </summary>
    public ElementList2 Resolve(TokenCursor cursor, XPathContext context)
    {
        return reader.ParseSource(cursor, context);
    }

    /// <summary>
    /// Takes the same TokenCursor input as Resolve but routes it to ParseValues instead of
    /// ParseSource. Pick this method only when the value-parsing path is wanted.
    /// </summary>
    public ElementList2 ResolveAlternate(TokenCursor cursor, XPathContext context)
    {
        return reader.ParseValues(cursor, context);
    }

    /// <summary>
    /// The two texts and the flag pass straight to ParseRules. Any failure comes back inside the
    /// Result2 wrapper that the reader returns.
    /// </summary>
    public Result2<CssStyleValue[]> QueryBatch(NullableText first, NullableText second, bool flag)
    {
        return reader.ParseRules(first, second, flag);
    }

    /// <summary>
    /// Returns the bridge's own reader instance, not a new one. Work done through it shares state
    /// with the bridge's forwarding methods.
    /// </summary>
    public ContentReader GetService()
    {
        return reader;
    }
}

/// <summary>
/// Script-facing module. Its initialization publishes one property and one export, and its two
/// factory methods wrap an ItemSet2 in iterator objects bound to this module's context.
/// </summary>
internal sealed class RegistrationModule : ModuleBase
{
    /// <summary>
    /// Properties are defined before exports. Each table is built in full and then passed in one
    /// call, rather than being added one entry at a time.
    /// </summary>
    protected override void InitializeProperties()
    {
        ArgumentList properties = new ArgumentList(1, false);
        // The Call key holds a CallbackFunction that delegates to InvokeMethod in this module's
        // context. Its three nullable flags are fixed here as true, false and true.
        properties[WellKnownKeys.Call] = new ValueDescriptor((ScriptValue2)new CallbackFunction(GetContext(), StringDecoder2.GetString(1580664529), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(InvokeMethod), 0, BindingFlags2.Public), new bool?(true), new bool?(false), new bool?(true));
        DefineProperties(properties);
        // The export table is separate from the property list above and is filled and handed over
        // only after DefineProperties has run.
        ExportTable exports = new ExportTable(1);
        // Builtin12 is exported as a plain string value built from a decoded name, not as a
        // function.
        exports[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579510541), BindingFlags2.Public);
        DefineExports(exports);
    }

    /// <summary>
    /// The cursor keeps a reference to the set itself, not a snapshot. Items added to the set
    /// before the cursor reaches the end are still visited.
    /// </summary>
    internal ResolvedSymbol CreateItemCursor(ItemSet2 itemSet)
    {
        return new ItemCursor(GetContext(), itemSet);
    }

    /// <summary>
    /// Only itemSet.items.Values is passed on. The cursor reads that list object, so it sees later
    /// changes to it but never the rest of the set.
    /// </summary>
    internal ResolvedSymbol CreateValueCursor(ItemSet2 itemSet)
    {
        return new ValueCursor(GetContext(), itemSet.items.Values);
    }

    /// <summary>
    /// Iterator that yields each entry as a pair whose two halves are the same item. Example with
    /// three items: calls one to three return true with items[0], items[1] and items[2]. The fourth
    /// call returns false with a pair of nulls, and index stays at 3.
    /// </summary>
    private sealed class ItemCursor : ResolvedSymbol
    {
        private readonly ItemSet2 itemSet;
        /// <summary>
        /// Next position to read. It only ever grows, by one on each successful step.
        /// </summary>
        private int index;

        public ItemCursor(Context6 context, ItemSet2 itemSet) : base(context)
        {
            // The prototype comes from the realm's intrinsics, so scripts see this object as an
            // ordinary iterator.
            Prototype = context.GetRealm().GetIntrinsics().GetIteratorPrototype();
            this.itemSet = itemSet;
            index = 0;
        }

        /// <summary>
        /// The bound is read from items.Values.Count on every call, while the item is read through
        /// the set's own indexer. There is no finished flag, so if the set grows after the end was
        /// reported, a later call can return true again.
        /// </summary>
        public override bool MoveNext(out ArrayObject result)
        {
            if (index < itemSet.items.Values.Count)
            {
                ScriptValue2 item = itemSet.items[index];
                index++;
                result = BindingResolver4.CreateForPair(Context, item, item);
                return true;
            }
            // End of iteration is reported as a pair of nulls together with false, and no
            // exception is thrown.
            result = BindingResolver4.CreateForPair(Context, null, null);
            return false;
        }
    }

    /// <summary>
    /// Iterator that yields single values rather than pairs. Unlike ItemCursor it latches its end
    /// state, so once it has reported the end it never resumes, even if the list grows afterward.
    /// </summary>
    private sealed class ValueCursor : ResolvedSymbol
    {
        /// <summary>
        /// The same list object the caller passed, not a copy.
        /// </summary>
        private readonly List<ScriptValue2> values;
        private int index;
        /// <summary>
        /// Set on the first call that finds no more values and never cleared. Every later MoveNext
        /// therefore returns false at once.
        /// </summary>
        private bool finished;

        public ValueCursor(Context6 context, List<ScriptValue2> values) : base(context)
        {
            Prototype = context.GetRealm().GetIntrinsics().GetIteratorPrototype();
            this.values = values;
            index = 0;
        }

        public override bool MoveNext(out ArrayObject result)
        {
            // Checking finished before the bound keeps the cursor exhausted after the end.
            // Example: with two values, the third call returns false; if a third value is then
            // added, the fourth call still returns false.
            if (!finished && index < values.Count)
            {
                ScriptValue2 value = values[index];
                index++;
                // Create is called with a null third argument instead of CreateForPair, so each
                // step carries one value rather than a doubled pair.
                result = BindingResolver4.Create(Context, value, null);
                return true;
            }
            // Set before building the end result, so the latch holds no matter how the caller uses
            // the returned object.
            finished = true;
            result = BindingResolver4.CreateForPair(Context, null, null);
            return false;
        }
    }
}

/// <summary>
/// Applier for a node that holds children. Apply checks that the node sits under an allowed parent,
/// then gives each child to whatever applier the converter returns for it. ApplyTo is not supported
/// and throws.
/// </summary>
internal class TreeWalker4 : StyleApplier3
{
    /// <summary>
    /// Decides, child by child, which applier handles that child. Subclasses can read it as well.
    /// </summary>
    protected readonly IConverter converter;

    public TreeWalker4(ScriptWriter writer, IConverter converter) : base(writer)
    {
        this.converter = converter;
    }

    public override void Apply(ParseResult result)
    {
        // The null check runs before the cast, so a null argument gives the ThrowIfNull error
        // rather than a cast failure.
        ValidationHelpers.ThrowIfNull(result, StringDecoder2.GetString(1580711787));
        // The cast goes through object, so any ParseResult that is not a BaseOffset fails here
        // with InvalidCastException.
        BaseOffset node = (BaseOffset)(object)result;
        // Validation runs before the loop. A rejected node therefore has none of its children
        // applied.
        ValidateNode(node);
        // ChildCount() is called again on every pass, so the count is whatever the node reports at
        // that moment.
        for (int i = 0; i < node.ChildCount(); i++)
        {
            ParseResult child = node[i];
            // The converter is asked again for each child, and the applier it returns is applied
            // to that same child. Siblings can therefore be handled by different appliers.
            converter.Convert(child).Apply(child);
        }
    }

    /// <summary>
    /// Enforces two parent rules. An ItemListener must sit under a LayoutBox, and an EnabledFlag2
    /// must sit under an ItemListener. All other node types pass. A null parent fails either rule,
    /// because a type test on null is false.
    /// </summary>
    private void ValidateNode(ParseResult node)
    {
        // Example: an ItemListener whose parent is a plain BaseOffset fails the LayoutBox test and
        // throws ArgumentException. The same listener under a LayoutBox passes on to the second
        // rule, which does not apply to it.
        if ((object)node is ItemListener && !((object)node.GetParent() is LayoutBox))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580711801));
        }
        // A node of both types would have to meet both rules at once.
        if ((object)node is EnabledFlag2 && !((object)node.GetParent() is ItemListener))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580711713));
        }
    }

    /// <summary>
    /// Every call throws InvalidOperationException, so this walker can only be used through Apply.
    /// </summary>
    public override void ApplyTo(ParseResult result)
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1580711909));
    }
}

/// <summary>
/// Table of 132 NodeDefinition values, filled once by the static constructor through registry
/// lookups by name. If any lookup throws during that run, the runtime reports a
/// TypeInitializationException, and every later access to this class fails the same way.
/// </summary>
internal static class PropertyKeys
{
    /// <summary>
    /// Each field is read-only after type initialization and holds whatever GetBindingByName
    /// returned for its name.
    /// </summary>
    public static readonly NodeDefinition PropertyKey1;
    public static readonly NodeDefinition PropertyKey2;
    public static readonly NodeDefinition PropertyKey3;
    public static readonly NodeDefinition PropertyKey4;
    public static readonly NodeDefinition PropertyKey5;
    public static readonly NodeDefinition PropertyKey6;
    public static readonly NodeDefinition PropertyKey7;
    public static readonly NodeDefinition PropertyKey8;
    public static readonly NodeDefinition PropertyKey9;
    public static readonly NodeDefinition PropertyKey10;
    public static readonly NodeDefinition PropertyKey11;
    public static readonly NodeDefinition PropertyKey12;
    public static readonly NodeDefinition PropertyKey13;
    public static readonly NodeDefinition PropertyKey14;
    public static readonly NodeDefinition PropertyKey15;
    public static readonly NodeDefinition PropertyKey16;
    public static readonly NodeDefinition PropertyKey17;
    public static readonly NodeDefinition PropertyKey18;
    public static readonly NodeDefinition PropertyKey19;
    public static readonly NodeDefinition PropertyKey20;
    public static readonly NodeDefinition PropertyKey21;
    public static readonly NodeDefinition PropertyKey22;
    public static readonly NodeDefinition PropertyKey23;
    public static readonly NodeDefinition PropertyKey24;
    public static readonly NodeDefinition PropertyKey25;
    public static readonly NodeDefinition PropertyKey26;
    public static readonly NodeDefinition PropertyKey27;
    public static readonly NodeDefinition PropertyKey28;
    public static readonly NodeDefinition PropertyKey29;
    public static readonly NodeDefinition PropertyKey30;
    public static readonly NodeDefinition PropertyKey31;
    public static readonly NodeDefinition PropertyKey32;
    public static readonly NodeDefinition PropertyKey33;
    public static readonly NodeDefinition PropertyKey34;
    public static readonly NodeDefinition PropertyKey35;
    public static readonly NodeDefinition PropertyKey36;
    public static readonly NodeDefinition PropertyKey37;
    public static readonly NodeDefinition PropertyKey38;
    public static readonly NodeDefinition PropertyKey39;
    public static readonly NodeDefinition PropertyKey40;
    public static readonly NodeDefinition PropertyKey41;
    public static readonly NodeDefinition PropertyKey42;
    public static readonly NodeDefinition PropertyKey43;
    public static readonly NodeDefinition PropertyKey44;
    public static readonly NodeDefinition PropertyKey45;
    public static readonly NodeDefinition PropertyKey46;
    public static readonly NodeDefinition PropertyKey47;
    public static readonly NodeDefinition PropertyKey48;
    public static readonly NodeDefinition PropertyKey49;
    public static readonly NodeDefinition PropertyKey50;
    public static readonly NodeDefinition PropertyKey51;
    public static readonly NodeDefinition PropertyKey52;
    public static readonly NodeDefinition PropertyKey53;
    public static readonly NodeDefinition PropertyKey54;
    public static readonly NodeDefinition PropertyKey55;
    public static readonly NodeDefinition PropertyKey56;
    public static readonly NodeDefinition PropertyKey57;
    public static readonly NodeDefinition PropertyKey58;
    public static readonly NodeDefinition PropertyKey59;
    public static readonly NodeDefinition PropertyKey60;
    public static readonly NodeDefinition PropertyKey61;
    public static readonly NodeDefinition PropertyKey62;
    public static readonly NodeDefinition PropertyKey63;
    public static readonly NodeDefinition PropertyKey64;
    public static readonly NodeDefinition PropertyKey65;
    public static readonly NodeDefinition PropertyKey66;
    public static readonly NodeDefinition PropertyKey67;
    public static readonly NodeDefinition PropertyKey68;
    public static readonly NodeDefinition PropertyKey69;
    public static readonly NodeDefinition PropertyKey70;
    public static readonly NodeDefinition PropertyKey71;
    public static readonly NodeDefinition PropertyKey72;
    public static readonly NodeDefinition PropertyKey73;
    public static readonly NodeDefinition PropertyKey74;
    public static readonly NodeDefinition PropertyKey75;
    public static readonly NodeDefinition PropertyKey76;
    public static readonly NodeDefinition PropertyKey77;
    public static readonly NodeDefinition PropertyKey78;
    public static readonly NodeDefinition PropertyKey79;
    public static readonly NodeDefinition PropertyKey80;
    public static readonly NodeDefinition PropertyKey81;
    public static readonly NodeDefinition PropertyKey82;
    public static readonly NodeDefinition PropertyKey83;
    public static readonly NodeDefinition PropertyKey84;
    public static readonly NodeDefinition PropertyKey85;
    public static readonly NodeDefinition PropertyKey86;
    public static readonly NodeDefinition PropertyKey87;
    public static readonly NodeDefinition PropertyKey88;
    public static readonly NodeDefinition PropertyKey89;
    public static readonly NodeDefinition PropertyKey90;
    public static readonly NodeDefinition PropertyKey91;
    public static readonly NodeDefinition PropertyKey92;
    public static readonly NodeDefinition PropertyKey93;
    public static readonly NodeDefinition PropertyKey94;
    public static readonly NodeDefinition PropertyKey95;
    public static readonly NodeDefinition PropertyKey96;
    public static readonly NodeDefinition PropertyKey97;
    public static readonly NodeDefinition PropertyKey98;
    public static readonly NodeDefinition PropertyKey99;
    public static readonly NodeDefinition PropertyKey100;
    public static readonly NodeDefinition PropertyKey101;
    public static readonly NodeDefinition PropertyKey102;
    public static readonly NodeDefinition PropertyKey103;
    public static readonly NodeDefinition PropertyKey104;
    public static readonly NodeDefinition PropertyKey105;
    public static readonly NodeDefinition PropertyKey106;
    public static readonly NodeDefinition PropertyKey107;
    public static readonly NodeDefinition PropertyKey108;
    public static readonly NodeDefinition PropertyKey109;
    public static readonly NodeDefinition PropertyKey110;
    public static readonly NodeDefinition PropertyKey111;
    public static readonly NodeDefinition PropertyKey112;
    public static readonly NodeDefinition PropertyKey113;
    public static readonly NodeDefinition PropertyKey114;
    public static readonly NodeDefinition PropertyKey115;
    public static readonly NodeDefinition PropertyKey116;
    public static readonly NodeDefinition PropertyKey117;
    public static readonly NodeDefinition PropertyKey118;
    public static readonly NodeDefinition PropertyKey119;
    public static readonly NodeDefinition PropertyKey120;
    public static readonly NodeDefinition PropertyKey121;
    public static readonly NodeDefinition PropertyKey122;
    public static readonly NodeDefinition PropertyKey123;
    public static readonly NodeDefinition PropertyKey124;
    public static readonly NodeDefinition PropertyKey125;
    public static readonly NodeDefinition PropertyKey126;
    public static readonly NodeDefinition PropertyKey127;
    public static readonly NodeDefinition PropertyKey128;
    public static readonly NodeDefinition PropertyKey129;
    public static readonly NodeDefinition PropertyKey130;
    public static readonly NodeDefinition PropertyKey131;
    public static readonly NodeDefinition PropertyKey132;

    /// <summary>
    /// Runs once, before the first use of any field. The registry is fetched one time and reused
    /// for all 132 lookups, which run in field order.
    /// </summary>
    static PropertyKeys()
    {
        ServiceRegistry2 registry = DocumentSession2.GetRegistry();
        // Every field gets its own lookup with its own decoded name. A new key needs both a field
        // and a matching line here.
        PropertyKey1 = registry.GetBindingByName(StringDecoder2.GetString(1580349193));
        PropertyKey2 = registry.GetBindingByName(StringDecoder2.GetString(1580349211));
        PropertyKey3 = registry.GetBindingByName(StringDecoder2.GetString(1580349224));
        PropertyKey4 = registry.GetBindingByName(StringDecoder2.GetString(1580349233));
        PropertyKey5 = registry.GetBindingByName(StringDecoder2.GetString(1580349400));
        PropertyKey6 = registry.GetBindingByName(StringDecoder2.GetString(1580349439));
        PropertyKey7 = registry.GetBindingByName(StringDecoder2.GetString(1580349318));
        PropertyKey8 = registry.GetBindingByName(StringDecoder2.GetString(1580349358));
        PropertyKey9 = registry.GetBindingByName(StringDecoder2.GetString(1580349362));
        PropertyKey10 = registry.GetBindingByName(StringDecoder2.GetString(1580349018));
        PropertyKey11 = registry.GetBindingByName(StringDecoder2.GetString(1580348594));
        PropertyKey12 = registry.GetBindingByName(StringDecoder2.GetString(1580349054));
        PropertyKey13 = registry.GetBindingByName(StringDecoder2.GetString(1580348949));
        PropertyKey14 = registry.GetBindingByName(StringDecoder2.GetString(1580348963));
        PropertyKey15 = registry.GetBindingByName(StringDecoder2.GetString(1580349131));
        PropertyKey16 = registry.GetBindingByName(StringDecoder2.GetString(1580349160));
        PropertyKey17 = registry.GetBindingByName(StringDecoder2.GetString(1580349168));
        PropertyKey18 = registry.GetBindingByName(StringDecoder2.GetString(1580349078));
        PropertyKey19 = registry.GetBindingByName(StringDecoder2.GetString(1580349105));
        PropertyKey20 = registry.GetBindingByName(StringDecoder2.GetString(1580347739));
        PropertyKey21 = registry.GetBindingByName(StringDecoder2.GetString(1580347744));
        PropertyKey22 = registry.GetBindingByName(StringDecoder2.GetString(1580347659));
        PropertyKey23 = registry.GetBindingByName(StringDecoder2.GetString(1580347672));
        PropertyKey24 = registry.GetBindingByName(StringDecoder2.GetString(1580347682));
        PropertyKey25 = registry.GetBindingByName(StringDecoder2.GetString(1580347860));
        PropertyKey26 = registry.GetBindingByName(StringDecoder2.GetString(1580347879));
        PropertyKey27 = registry.GetBindingByName(StringDecoder2.GetString(1580347788));
        PropertyKey28 = registry.GetBindingByName(StringDecoder2.GetString(1580347803));
        PropertyKey29 = registry.GetBindingByName(StringDecoder2.GetString(1580347814));
        PropertyKey30 = registry.GetBindingByName(StringDecoder2.GetString(1580347824));
        PropertyKey31 = registry.GetBindingByName(StringDecoder2.GetString(1580347459));
        PropertyKey32 = registry.GetBindingByName(StringDecoder2.GetString(1580347498));
        PropertyKey33 = registry.GetBindingByName(StringDecoder2.GetString(1580347506));
        PropertyKey34 = registry.GetBindingByName(StringDecoder2.GetString(1580347423));
        PropertyKey35 = registry.GetBindingByName(StringDecoder2.GetString(1580347431));
        PropertyKey36 = registry.GetBindingByName(StringDecoder2.GetString(1580347589));
        PropertyKey37 = registry.GetBindingByName(StringDecoder2.GetString(1580347617));
        PropertyKey38 = registry.GetBindingByName(StringDecoder2.GetString(1580347525));
        PropertyKey39 = registry.GetBindingByName(StringDecoder2.GetString(1580347556));
        PropertyKey40 = registry.GetBindingByName(StringDecoder2.GetString(1580348230));
        PropertyKey41 = registry.GetBindingByName(StringDecoder2.GetString(1580348256));
        PropertyKey42 = registry.GetBindingByName(StringDecoder2.GetString(1580348161));
        PropertyKey43 = registry.GetBindingByName(StringDecoder2.GetString(1580348196));
        PropertyKey44 = registry.GetBindingByName(StringDecoder2.GetString(1580348364));
        PropertyKey45 = registry.GetBindingByName(StringDecoder2.GetString(1580348372));
        PropertyKey46 = registry.GetBindingByName(StringDecoder2.GetString(1580348412));
        PropertyKey47 = registry.GetBindingByName(StringDecoder2.GetString(1580348292));
        PropertyKey48 = registry.GetBindingByName(StringDecoder2.GetString(1580348332));
        PropertyKey49 = registry.GetBindingByName(StringDecoder2.GetString(1580347981));
        PropertyKey50 = registry.GetBindingByName(StringDecoder2.GetString(1580347989));
        PropertyKey51 = registry.GetBindingByName(StringDecoder2.GetString(1580348029));
        PropertyKey52 = registry.GetBindingByName(StringDecoder2.GetString(1580347905));
        PropertyKey53 = registry.GetBindingByName(StringDecoder2.GetString(1580347940));
        PropertyKey54 = registry.GetBindingByName(StringDecoder2.GetString(1580348111));
        PropertyKey55 = registry.GetBindingByName(StringDecoder2.GetString(1580348114));
        PropertyKey56 = registry.GetBindingByName(StringDecoder2.GetString(1580348047));
        PropertyKey57 = registry.GetBindingByName(StringDecoder2.GetString(1580348051));
        PropertyKey58 = registry.GetBindingByName(StringDecoder2.GetString(1580348088));
        PropertyKey59 = registry.GetBindingByName(StringDecoder2.GetString(1580350815));
        PropertyKey60 = registry.GetBindingByName(StringDecoder2.GetString(1580349268));
        PropertyKey61 = registry.GetBindingByName(StringDecoder2.GetString(1580350820));
        PropertyKey62 = registry.GetBindingByName(StringDecoder2.GetString(1580350730));
        PropertyKey63 = registry.GetBindingByName(StringDecoder2.GetString(1580350740));
        PropertyKey64 = registry.GetBindingByName(StringDecoder2.GetString(1580350783));
        PropertyKey65 = registry.GetBindingByName(StringDecoder2.GetString(1580350918));
        PropertyKey66 = registry.GetBindingByName(StringDecoder2.GetString(1580350953));
        PropertyKey67 = registry.GetBindingByName(StringDecoder2.GetString(1580350971));
        PropertyKey68 = registry.GetBindingByName(StringDecoder2.GetString(1580350849));
        PropertyKey69 = registry.GetBindingByName(StringDecoder2.GetString(1580350865));
        PropertyKey70 = registry.GetBindingByName(StringDecoder2.GetString(1580350909));
        PropertyKey71 = registry.GetBindingByName(StringDecoder2.GetString(1580350530));
        PropertyKey72 = registry.GetBindingByName(StringDecoder2.GetString(1580350569));
        PropertyKey73 = registry.GetBindingByName(StringDecoder2.GetString(1580350582));
        PropertyKey74 = registry.GetBindingByName(StringDecoder2.GetString(1580350493));
        PropertyKey75 = registry.GetBindingByName(StringDecoder2.GetString(1580350509));
        PropertyKey76 = registry.GetBindingByName(StringDecoder2.GetString(1580350516));
        PropertyKey77 = registry.GetBindingByName(StringDecoder2.GetString(1580350658));
        PropertyKey78 = registry.GetBindingByName(StringDecoder2.GetString(1580350674));
        PropertyKey79 = registry.GetBindingByName(StringDecoder2.GetString(1580350718));
        PropertyKey80 = registry.GetBindingByName(StringDecoder2.GetString(1580350607));
        PropertyKey81 = registry.GetBindingByName(StringDecoder2.GetString(1580350618));
        PropertyKey82 = registry.GetBindingByName(StringDecoder2.GetString(1580350629));
        PropertyKey83 = registry.GetBindingByName(StringDecoder2.GetString(1580350642));
        PropertyKey84 = registry.GetBindingByName(StringDecoder2.GetString(1580351323));
        PropertyKey85 = registry.GetBindingByName(StringDecoder2.GetString(1580351357));
        PropertyKey86 = registry.GetBindingByName(StringDecoder2.GetString(1580351261));
        PropertyKey87 = registry.GetBindingByName(StringDecoder2.GetString(1580351293));
        PropertyKey88 = registry.GetBindingByName(StringDecoder2.GetString(1580351451));
        PropertyKey89 = registry.GetBindingByName(StringDecoder2.GetString(1580351473));
        PropertyKey90 = registry.GetBindingByName(StringDecoder2.GetString(1580351405));
        PropertyKey91 = registry.GetBindingByName(StringDecoder2.GetString(1580351049));
        PropertyKey92 = registry.GetBindingByName(StringDecoder2.GetString(1580351075));
        PropertyKey93 = registry.GetBindingByName(StringDecoder2.GetString(1580350997));
        PropertyKey94 = registry.GetBindingByName(StringDecoder2.GetString(1580351039));
        PropertyKey95 = registry.GetBindingByName(StringDecoder2.GetString(1580351195));
        PropertyKey96 = registry.GetBindingByName(StringDecoder2.GetString(1580351223));
        PropertyKey97 = registry.GetBindingByName(StringDecoder2.GetString(1580351129));
        PropertyKey98 = registry.GetBindingByName(StringDecoder2.GetString(1580351163));
        PropertyKey99 = registry.GetBindingByName(StringDecoder2.GetString(1580349781));
        PropertyKey100 = registry.GetBindingByName(StringDecoder2.GetString(1580349792));
        PropertyKey101 = registry.GetBindingByName(StringDecoder2.GetString(1580349706));
        PropertyKey102 = registry.GetBindingByName(StringDecoder2.GetString(1580349740));
        PropertyKey103 = registry.GetBindingByName(StringDecoder2.GetString(1580349748));
        PropertyKey104 = registry.GetBindingByName(StringDecoder2.GetString(1580349893));
        PropertyKey105 = registry.GetBindingByName(StringDecoder2.GetString(1580349910));
        PropertyKey106 = registry.GetBindingByName(StringDecoder2.GetString(1580349950));
        PropertyKey107 = registry.GetBindingByName(StringDecoder2.GetString(1580349825));
        PropertyKey108 = registry.GetBindingByName(StringDecoder2.GetString(1580349860));
        PropertyKey109 = registry.GetBindingByName(StringDecoder2.GetString(1580349509));
        PropertyKey110 = registry.GetBindingByName(StringDecoder2.GetString(1580349531));
        PropertyKey111 = registry.GetBindingByName(StringDecoder2.GetString(1580349542));
        PropertyKey112 = registry.GetBindingByName(StringDecoder2.GetString(1580349449));
        PropertyKey113 = registry.GetBindingByName(StringDecoder2.GetString(1580349462));
        PropertyKey114 = registry.GetBindingByName(StringDecoder2.GetString(1580349474));
        PropertyKey115 = registry.GetBindingByName(StringDecoder2.GetString(1580349641));
        PropertyKey116 = registry.GetBindingByName(StringDecoder2.GetString(1580349653));
        PropertyKey117 = registry.GetBindingByName(StringDecoder2.GetString(1580349667));
        PropertyKey118 = registry.GetBindingByName(StringDecoder2.GetString(1580349583));
        PropertyKey119 = registry.GetBindingByName(StringDecoder2.GetString(1580349588));
        PropertyKey120 = registry.GetBindingByName(StringDecoder2.GetString(1580349629));
        PropertyKey121 = registry.GetBindingByName(StringDecoder2.GetString(1580350273));
        PropertyKey122 = registry.GetBindingByName(StringDecoder2.GetString(1580350316));
        PropertyKey123 = registry.GetBindingByName(StringDecoder2.GetString(1580350327));
        PropertyKey124 = registry.GetBindingByName(StringDecoder2.GetString(1580350231));
        PropertyKey125 = registry.GetBindingByName(StringDecoder2.GetString(1580350269));
        PropertyKey126 = registry.GetBindingByName(StringDecoder2.GetString(1580350414));
        PropertyKey127 = registry.GetBindingByName(StringDecoder2.GetString(1580350423));
        PropertyKey128 = registry.GetBindingByName(StringDecoder2.GetString(1580350461));
        PropertyKey129 = registry.GetBindingByName(StringDecoder2.GetString(1580350350));
        PropertyKey130 = registry.GetBindingByName(StringDecoder2.GetString(1580350362));
        PropertyKey131 = registry.GetBindingByName(StringDecoder2.GetString(1580350369));
        PropertyKey132 = registry.GetBindingByName(StringDecoder2.GetString(1580350386));
    }
}

/// <summary>
/// Segment factory that reads four numbers from the inherited floatValues array.
/// </summary>
internal sealed class TransformMatrix3 : ParameterizedTypeBase
{
    protected override PathSeg CreateSegment()
    {
        // The values are passed in swapped pairs: indices 2 and 3 first, then 0 and 1. Example:
        // floatValues {a, b, c, d} gives PathSegCubicSmoothAbs(c, d, a, b). An array with fewer
        // than four entries throws IndexOutOfRangeException.
        return new PathSegCubicSmoothAbs(floatValues[2], floatValues[3], floatValues[0], floatValues[1]);
    }
}

/// <summary>
/// These attributes expose the class to scripts under the tag SVGPathSegArcRel.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegArcRel")]
[Scope(ElementKind.Class)]
internal sealed class SvgPathSegArcRel : PathSeg
{
    /// <summary>
    /// The backing fields are written directly only by the constructor. After that, changes go
    /// through the property setters.
    /// </summary>
    private float x;
    private float y;
    private float r1;
    private float r2;
    private float angle;
    private bool largeArcFlag;
    private bool sweepFlag;

    /// <summary>
    /// The fields are assigned directly, not through the setters, so no IsShared() check or
    /// SetProperty call happens during construction. The base constructor receives the fixed value
    /// 11 and a decoded name.
    /// </summary>
    internal SvgPathSegArcRel(float x, float y, float r1, float r2, float angle, bool largeArcFlag, bool sweepFlag) : base(11, StringDecoder2.GetString(1580565531))
    {
        this.x = x;
        this.y = y;
        this.r1 = r1;
        this.r2 = r2;
        this.angle = angle;
        this.largeArcFlag = largeArcFlag;
        this.sweepFlag = sweepFlag;
    }

    [Tag("x")]
    public float X
    {
        get
        {
            return x;
        }
        set
        {
            // When IsShared() is true, ThrowHelper.ThrowError7 is called first. The assignment
            // below runs only if that call returns.
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // The field is passed by ref, so the new value is stored inside SetProperty together
            // with the decoded property name, not by a plain assignment here.
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref x, value, StringDecoder2.GetString(1580565930));
        }
    }

    [Tag("y")]
    public float Y
    {
        get
        {
            return y;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // Same guard-then-SetProperty order as X, with its own property name.
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref y, value, StringDecoder2.GetString(1580565922));
        }
    }

    [Tag("r1")]
    public float R1
    {
        get
        {
            return r1;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // Same pattern for the first radius. The value is stored as given, with no range check
            // here.
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref r1, value, StringDecoder2.GetString(1580336694));
        }
    }

    [Tag("r2")]
    public float R2
    {
        get
        {
            return r2;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // Same pattern for the second radius. As with R1, negative or zero values are not
            // rejected here.
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref r2, value, StringDecoder2.GetString(1580336841));
        }
    }

    [Tag("angle")]
    public float Angle
    {
        get
        {
            return angle;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // The angle is stored unchanged. No normalization to a range takes place here.
            ObservableModel.ObservableExtensions.SetProperty<float>(this, ref angle, value, StringDecoder2.GetString(1580380531));
        }
    }

    [Tag("largeArcFlag")]
    public bool LargeArcFlag
    {
        get
        {
            return largeArcFlag;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // The bool flags use the same guarded path as the numeric fields, through the bool
            // overload of SetProperty.
            ObservableModel.ObservableExtensions.SetProperty<bool>(this, ref largeArcFlag, value, StringDecoder2.GetString(1580336832));
        }
    }

    [Tag("sweepFlag")]
    public bool SweepFlag
    {
        get
        {
            return sweepFlag;
        }
        set
        {
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }
            // Last of the seven guarded setters, following the same order as the others.
            ObservableModel.ObservableExtensions.SetProperty<bool>(this, ref sweepFlag, value, StringDecoder2.GetString(1580336877));
        }
    }

    /// <summary>
    /// Builds a new segment from the current field values through the constructor. All seven are
    /// value types, so the new object does not change when this one does.
    /// </summary>
    internal override object CreateInstance()
    {
        return new SvgPathSegArcRel(x, y, r1, r2, angle, largeArcFlag, sweepFlag);
    }

    /// <summary>
    /// Returns this same instance, cast to nothing and copied from nothing. Changes made through
    /// the result affect this segment.
    /// </summary>
    [DebuggerStepThrough]
    internal override SvgPathSegArcRel AsCurveToQuadraticSmoothAbs()
    {
        return this;
    }
}

/// <summary>
/// Color space that keeps a list of color names, each resolved once to a System.Drawing.Color at
/// construction. Copies made by Build share both arrays with the original.
/// </summary>
internal sealed class NamedColorList : ColorSpace4
{
    /// <summary>
    /// May be null. In that case colors stays null as well.
    /// </summary>
    private string[] names;
    /// <summary>
    /// Index-aligned with names, so colors[i] is the resolution of names[i].
    /// </summary>
    private Color[] colors;

    public NamedColorList(ColorSpace3 kind, string[] names, ArrayNode componentNode, int count) : base(kind, componentNode, count)
    {
        this.names = names;
        // A null names array skips resolution entirely and leaves colors null, without throwing.
        if (names != null)
        {
            // Example: names {"Red", "Navy"} gives a two-slot array holding Color.FromName("Red")
            // and Color.FromName("Navy"). An unrecognized name does not throw; it yields a Color
            // that is not a known color.
            colors = new Color[this.names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                colors[i] = Color.FromName(names[i]);
            }
        }
    }

    /// <summary>
    /// Used only by Build. It takes arrays that were already resolved, so Color.FromName is not run
    /// again.
    /// </summary>
    private NamedColorList(ColorSpace3 kind, string[] names, Color[] colors, ArrayNode componentNode, int count) : base(kind, componentNode, count)
    {
        this.names = names;
        this.colors = colors;
    }

    /// <summary>
    /// The new list gets the same names and colors array objects plus the inherited kind,
    /// components and count. Writing an element of either array through one instance shows up in
    /// the other.
    /// </summary>
    public override object Build()
    {
        return new NamedColorList(colorSpaceKind, names, colors, components, componentCount);
    }
}
