/*
 * Exposes a body element to a script layer through named registrations made in RegisterCommands.
 * Fifty entries go through cxui. Each pairs a registered name with two delegates: one calls adlu
 * on the element and the other calls adlv. Both use the same inner key and a value that ahsa
 * builds from the element and the incoming script value. Six more entries go through cxuh as
 * properties: five read-write string members handled with cxub and Convert.ChangeType, and a
 * read-only Style. The class keeps no fields, and every delegate looks up the active document
 * through ckio() when it runs.
 */
using System;

/// <summary>
/// Binds BodyElement through the generic base, so every delegate registered below receives a
/// BodyElement as its first argument and needs no cast of its own for the element.
/// </summary>
internal sealed class ElementCommandBinding : ElementBinding<BodyElement>
{
    /// <summary>
    /// Only forwards the context to the base constructor. The class declares no fields, so anything
    /// a handler needs comes from its two arguments or from ckio() at the moment it runs.
    /// </summary>
    public ElementCommandBinding(BindingContext context) : base(context) { }

    /// <summary>
    /// Returns the StringTable entry for one fixed number. Nothing from the element, the context or
    /// the document affects the result.
    /// </summary>
    public override string BindingKey() { return StringTable.zlf(-880878109); }

    /// <summary>
    /// A fixed StringTable lookup like BindingKey; the two differ only in the number handed to zlf.
    /// </summary>
    public override string BindingCategory() { return StringTable.zlf(-880885407); }

    /// <summary>
    /// Fills the builder with all registrations in source order: the fifty cxui entries first, then
    /// the six cxuh properties. Passing method groups and lambdas here does not run them; they run
    /// only when whatever holds the builder's result invokes them with an element and a script
    /// value. To add an entry, give it a new StringTable number for its registered name. For a cxui
    /// entry, also supply a pair of delegates that share one inner key.
    /// </summary>
    protected override void RegisterCommands(AttributeRegistry<BodyElement>.Builder a)
    {
        // Each cxui call takes the registered name, a delegate that calls adlu and a delegate that
        // calls adlv. The registered name and the inner key used by the two delegates are separate
        // StringTable numbers. Changing one therefore leaves the other alone, and only the two
        // delegates of a pair must keep matching keys.
        a.cxui(StringTable.zlf(-880879572), AttachHandler01, DetachHandler01);
        a.cxui(StringTable.zlf(-880879558), AttachHandler02, DetachHandler02);
        a.cxui(StringTable.zlf(-880879607), AttachHandler03, DetachHandler03);
        // This inline lambda has the same shape as a named AttachHandler and uses the same key
        // number as DetachHandler04. Changing the number here without changing DetachHandler04
        // would leave the attach and detach sides passing different keys.
        a.cxui(StringTable.zlf(-880879610), (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880527), c1.ahsa(c, b)); }, DetachHandler04);
        a.cxui(StringTable.zlf(-880879594), AttachHandler05, DetachHandler05);
        a.cxui(StringTable.zlf(-880879361), AttachHandler06, DetachHandler06);
        // Same arrangement as the entry for DetachHandler04: the lambda's key number matches
        // DetachHandler07.
        a.cxui(StringTable.zlf(-880879412), (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880607), c1.ahsa(c, b)); }, DetachHandler07);
        a.cxui(StringTable.zlf(-880879398), AttachHandler08, DetachHandler08);
        a.cxui(StringTable.zlf(-880879444), AttachHandler09, DetachHandler09);
        a.cxui(StringTable.zlf(-880879425), AttachHandler10, DetachHandler10);
        // Here the roles are reversed: the attach side is the named AttachHandler11 and the detach
        // side is the lambda. Both pass the same key number to adlu and adlv.
        a.cxui(StringTable.zlf(-880879484), AttachHandler11, (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880415), c1.ahsa(c, b)); });
        a.cxui(StringTable.zlf(-880879468), AttachHandler12, DetachHandler12);
        a.cxui(StringTable.zlf(-880879262), AttachHandler13, DetachHandler13);
        a.cxui(StringTable.zlf(-880879248), AttachHandler14, DetachHandler14);
        a.cxui(StringTable.zlf(-880879282), AttachHandler15, DetachHandler15);
        a.cxui(StringTable.zlf(-880879268), AttachHandler16, DetachHandler16);
        a.cxui(StringTable.zlf(-880879316), AttachHandler17, DetachHandler17);
        a.cxui(StringTable.zlf(-880879300), AttachHandler18, DetachHandler18);
        a.cxui(StringTable.zlf(-880879345), AttachHandler19, DetachHandler19);
        a.cxui(StringTable.zlf(-880879331), AttachHandler20, DetachHandler20);
        // The lambda's key number matches DetachHandler21, which is the only named half of this
        // pair.
        a.cxui(StringTable.zlf(-880879128), (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880464), c1.ahsa(c, b)); }, DetachHandler21);
        a.cxui(StringTable.zlf(-880879107), AttachHandler22, DetachHandler22);
        a.cxui(StringTable.zlf(-880879166), AttachHandler23, DetachHandler23);
        a.cxui(StringTable.zlf(-880879148), AttachHandler24, DetachHandler24);
        // The lambda's key number matches DetachHandler25.
        a.cxui(StringTable.zlf(-880879194), (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880266), c1.ahsa(c, b)); }, DetachHandler25);
        a.cxui(StringTable.zlf(-880879221), AttachHandler26, DetachHandler26);
        a.cxui(StringTable.zlf(-880879204), AttachHandler27, DetachHandler27);
        // The lambda's key number matches DetachHandler28.
        a.cxui(StringTable.zlf(-880878994), (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880328), c1.ahsa(c, b)); }, DetachHandler28);
        // AttachHandler29 is named, and the adlv lambda beside it repeats its key number.
        a.cxui(StringTable.zlf(-880878991), AttachHandler29, (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880375), c1.ahsa(c, b)); });
        // Both delegates are lambdas and share one key number. That is why no AttachHandler30 or
        // DetachHandler30 exists and the named methods jump from 29 to 31.
        a.cxui(StringTable.zlf(-880879037), (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880359), c1.ahsa(c, b)); }, (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880359), c1.ahsa(c, b)); });
        a.cxui(StringTable.zlf(-880879021), AttachHandler31, DetachHandler31);
        a.cxui(StringTable.zlf(-880879068), AttachHandler32, DetachHandler32);
        a.cxui(StringTable.zlf(-880879054), AttachHandler33, DetachHandler33);
        a.cxui(StringTable.zlf(-880879103), AttachHandler34, DetachHandler34);
        a.cxui(StringTable.zlf(-880879087), AttachHandler35, DetachHandler35);
        // The lambda's key number matches DetachHandler36.
        a.cxui(StringTable.zlf(-880878880), (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880162), c1.ahsa(c, b)); }, DetachHandler36);
        a.cxui(StringTable.zlf(-880878859), AttachHandler37, DetachHandler37);
        a.cxui(StringTable.zlf(-880878909), AttachHandler38, DetachHandler38);
        a.cxui(StringTable.zlf(-880878896), AttachHandler39, DetachHandler39);
        a.cxui(StringTable.zlf(-880878943), AttachHandler40, DetachHandler40);
        a.cxui(StringTable.zlf(-880878914), AttachHandler41, DetachHandler41);
        // The lambda's key number matches DetachHandler42.
        a.cxui(StringTable.zlf(-880878962), (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880235), c1.ahsa(c, b)); }, DetachHandler42);
        a.cxui(StringTable.zlf(-880878945), AttachHandler43, DetachHandler43);
        a.cxui(StringTable.zlf(-880878742), AttachHandler44, DetachHandler44);
        a.cxui(StringTable.zlf(-880878726), AttachHandler45, DetachHandler45);
        a.cxui(StringTable.zlf(-880878773), AttachHandler46, DetachHandler46);
        a.cxui(StringTable.zlf(-880878757), AttachHandler47, DetachHandler47);
        // AttachHandler48 is paired with an inline adlv lambda that uses the same key number.
        a.cxui(StringTable.zlf(-880878804), AttachHandler48, (c, b) => { var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880086), c1.ahsa(c, b)); });
        a.cxui(StringTable.zlf(-880878787), AttachHandler49, DetachHandler49);
        a.cxui(StringTable.zlf(-880878848), AttachHandler50, DetachHandler50);
        // Properties start here. cxuh takes a name, a MemberKind, a getter and a setter. Each of
        // the five ReadWrite entries pairs a getter that hands the element's value to cxub with a
        // setter that converts the result of apuz() to a string using Convert.ChangeType.
        a.cxuh(StringTable.zlf(-881153122), MemberKind.ReadWrite, GetId, SetId);
        a.cxuh(StringTable.zlf(-881155059), MemberKind.ReadWrite, GetTitle, SetTitle);
        // Lang has no named getter. The lambda does for Lang what GetId does for Id, so SetLang is
        // the only named member for this property.
        a.cxuh(StringTable.zlf(-881151362), MemberKind.ReadWrite, c => cxub(c.Lang), SetLang);
        a.cxuh(StringTable.zlf(-881143612), MemberKind.ReadWrite, GetDir, SetDir);
        a.cxuh(StringTable.zlf(-880885412), MemberKind.ReadWrite, GetClassName, SetClassName);
        // Style is registered as ReadOnly and passes null for the setter, so only GetStyle exists
        // for it.
        a.cxuh(StringTable.zlf(-881136418), MemberKind.ReadOnly, GetStyle, null);
    }

    /// <summary>
    /// Passes the element's Id to cxub unchanged. No null check happens here, so a null Id reaches
    /// cxub as null.
    /// </summary>
    private ScriptValue2 GetId(BodyElement c)
    {
        return cxub(c.Id);
    }

    /// <summary>
    /// Convert.ChangeType turns whatever apuz() returns into a string. A null result stays null
    /// because string is a reference type. An IConvertible value such as the integer 42 becomes
    /// "42". A double 1.5 becomes "1.5" or "1,5" depending on the current culture. A value that
    /// does not implement IConvertible makes ChangeType throw InvalidCastException. The assignment
    /// then never runs and Id keeps its old value.
    /// </summary>
    private void SetId(BodyElement c, ScriptValue2 b)
    {
        c.Id = (System.String)Convert.ChangeType(b.apuz(), typeof(System.String));
    }

    /// <summary>
    /// Same shape as GetId, reading Title instead.
    /// </summary>
    private ScriptValue2 GetTitle(BodyElement c)
    {
        return cxub(c.Title);
    }

    /// <summary>
    /// Uses the same conversion as SetId, so the null, number, culture and exception cases there
    /// apply to Title too.
    /// </summary>
    private void SetTitle(BodyElement c, ScriptValue2 b)
    {
        c.Title = (System.String)Convert.ChangeType(b.apuz(), typeof(System.String));
    }

    /// <summary>
    /// Same conversion as SetId, targeting Lang. The matching getter is the lambda registered in
    /// RegisterCommands.
    /// </summary>
    private void SetLang(BodyElement c, ScriptValue2 b)
    {
        c.Lang = (System.String)Convert.ChangeType(b.apuz(), typeof(System.String));
    }

    /// <summary>
    /// Same shape as GetId, reading Dir.
    /// </summary>
    private ScriptValue2 GetDir(BodyElement c)
    {
        return cxub(c.Dir);
    }

    /// <summary>
    /// Same conversion as SetId. No check limits which strings reach Dir, so any convertible value
    /// is stored as its string form.
    /// </summary>
    private void SetDir(BodyElement c, ScriptValue2 b)
    {
        c.Dir = (System.String)Convert.ChangeType(b.apuz(), typeof(System.String));
    }

    /// <summary>
    /// Same shape as GetId, reading ClassName.
    /// </summary>
    private ScriptValue2 GetClassName(BodyElement c)
    {
        return cxub(c.ClassName);
    }

    /// <summary>
    /// Same conversion as SetId, assigning the result to ClassName.
    /// </summary>
    private void SetClassName(BodyElement c, ScriptValue2 b)
    {
        c.ClassName = (System.String)Convert.ChangeType(b.apuz(), typeof(System.String));
    }

    /// <summary>
    /// Returns null in two cases: when Style is null, and when Style holds something other than an
    /// ElementReference, because the as operator yields null for both. Only an actual
    /// ElementReference goes to ValueConverter.dygb together with ckio(), and dyfz() produces the
    /// returned value. Unlike the other getters, this null is a plain C# null that never passes
    /// through cxub.
    /// </summary>
    private ScriptValue2 GetStyle(BodyElement c)
    {
        ElementReference s = c.Style as ElementReference; if (s == null) return null; return ValueConverter.dygb(s, ckio()).dyfz();
    }

    /// <summary>
    /// Every attach handler has this shape. It fetches the active document's implementation, casts
    /// it to DocumentImplementation and builds a value with ahsa from the element and the script
    /// value. It then passes that value to adlu on the element under a fixed key. The document is
    /// looked up on each call, so if the active document changes between calls, a different
    /// implementation builds the value.
    /// </summary>
    private void AttachHandler01(BodyElement c, ScriptValue2 b)
    {
        // The explicit cast throws InvalidCastException when the implementation is some other
        // type. A null ActiveDocument throws NullReferenceException before ahsa or adlu is
        // reached. In both cases this handler never calls adlu.
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880878698), c1.ahsa(c, b));
    }

    /// <summary>
    /// Mirrors AttachHandler01: same key number, same ahsa call, with adlv in place of adlu. A
    /// change to the key in one of the two must be repeated in the other, or the pair no longer
    /// passes the same key.
    /// </summary>
    private void DetachHandler01(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880878698), c1.ahsa(c, b));
    }

    /// <summary>
    /// Pairs with DetachHandler02 under one key number, following the same steps as
    /// AttachHandler01.
    /// </summary>
    private void AttachHandler02(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880877974), c1.ahsa(c, b));
    }

    private void DetachHandler02(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880877974), c1.ahsa(c, b));
    }

    private void AttachHandler03(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880542), c1.ahsa(c, b));
    }

    private void DetachHandler03(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880542), c1.ahsa(c, b));
    }

    /// <summary>
    /// This is the only named half of its pair. The attach side is an inline lambda in
    /// RegisterCommands that passes this same key number to adlu, so edits must touch both places.
    /// </summary>
    private void DetachHandler04(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880527), c1.ahsa(c, b));
    }

    private void AttachHandler05(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880561), c1.ahsa(c, b));
    }

    private void DetachHandler05(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880561), c1.ahsa(c, b));
    }

    private void AttachHandler06(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880558), c1.ahsa(c, b));
    }

    private void DetachHandler06(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880558), c1.ahsa(c, b));
    }

    /// <summary>
    /// The detach half for the inline attach lambda registered with it. Both use this key number.
    /// </summary>
    private void DetachHandler07(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880607), c1.ahsa(c, b));
    }

    private void AttachHandler08(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880579), c1.ahsa(c, b));
    }

    private void DetachHandler08(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880579), c1.ahsa(c, b));
    }

    private void AttachHandler09(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880627), c1.ahsa(c, b));
    }

    private void DetachHandler09(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880627), c1.ahsa(c, b));
    }

    private void AttachHandler10(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880614), c1.ahsa(c, b));
    }

    private void DetachHandler10(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880614), c1.ahsa(c, b));
    }

    /// <summary>
    /// AttachHandler11 has no named detach partner. The lambda registered beside it passes this
    /// same key number to adlv.
    /// </summary>
    private void AttachHandler11(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880415), c1.ahsa(c, b));
    }

    private void AttachHandler12(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880385), c1.ahsa(c, b));
    }

    private void DetachHandler12(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880385), c1.ahsa(c, b));
    }

    private void AttachHandler13(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880884737), c1.ahsa(c, b));
    }

    private void DetachHandler13(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880884737), c1.ahsa(c, b));
    }

    private void AttachHandler14(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880877977), c1.ahsa(c, b));
    }

    private void DetachHandler14(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880877977), c1.ahsa(c, b));
    }

    /// <summary>
    /// Same steps as AttachHandler01. The key number's different magnitude changes only which
    /// StringTable entry is read.
    /// </summary>
    private void AttachHandler15(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-881235625), c1.ahsa(c, b));
    }

    private void DetachHandler15(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-881235625), c1.ahsa(c, b));
    }

    private void AttachHandler16(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880437), c1.ahsa(c, b));
    }

    private void DetachHandler16(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880437), c1.ahsa(c, b));
    }

    private void AttachHandler17(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880423), c1.ahsa(c, b));
    }

    private void DetachHandler17(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880423), c1.ahsa(c, b));
    }

    private void AttachHandler18(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880425), c1.ahsa(c, b));
    }

    private void DetachHandler18(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880425), c1.ahsa(c, b));
    }

    private void AttachHandler19(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880476), c1.ahsa(c, b));
    }

    private void DetachHandler19(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880476), c1.ahsa(c, b));
    }

    private void AttachHandler20(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-881080565), c1.ahsa(c, b));
    }

    private void DetachHandler20(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-881080565), c1.ahsa(c, b));
    }

    /// <summary>
    /// The named detach half whose attach side is an inline lambda using the same key number.
    /// </summary>
    private void DetachHandler21(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880464), c1.ahsa(c, b));
    }

    private void AttachHandler22(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880509), c1.ahsa(c, b));
    }

    private void DetachHandler22(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880509), c1.ahsa(c, b));
    }

    private void AttachHandler23(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880490), c1.ahsa(c, b));
    }

    private void DetachHandler23(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880490), c1.ahsa(c, b));
    }

    private void AttachHandler24(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880282), c1.ahsa(c, b));
    }

    private void DetachHandler24(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880282), c1.ahsa(c, b));
    }

    /// <summary>
    /// The named detach half whose attach side is an inline lambda using the same key number.
    /// </summary>
    private void DetachHandler25(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880266), c1.ahsa(c, b));
    }

    private void AttachHandler26(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880295), c1.ahsa(c, b));
    }

    private void DetachHandler26(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880295), c1.ahsa(c, b));
    }

    private void AttachHandler27(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880344), c1.ahsa(c, b));
    }

    private void DetachHandler27(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880344), c1.ahsa(c, b));
    }

    /// <summary>
    /// The named detach half whose attach side is an inline lambda using the same key number.
    /// </summary>
    private void DetachHandler28(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880328), c1.ahsa(c, b));
    }

    /// <summary>
    /// The named attach half whose detach side is an inline lambda using the same key number.
    /// </summary>
    private void AttachHandler29(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880375), c1.ahsa(c, b));
    }

    /// <summary>
    /// Numbering skips 30 because that pair exists only as two lambdas in RegisterCommands.
    /// </summary>
    private void AttachHandler31(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880361), c1.ahsa(c, b));
    }

    private void DetachHandler31(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880361), c1.ahsa(c, b));
    }

    private void AttachHandler32(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-881098972), c1.ahsa(c, b));
    }

    private void DetachHandler32(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-881098972), c1.ahsa(c, b));
    }

    private void AttachHandler33(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880154), c1.ahsa(c, b));
    }

    private void DetachHandler33(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880154), c1.ahsa(c, b));
    }

    private void AttachHandler34(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880141), c1.ahsa(c, b));
    }

    private void DetachHandler34(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880141), c1.ahsa(c, b));
    }

    private void AttachHandler35(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880191), c1.ahsa(c, b));
    }

    private void DetachHandler35(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880191), c1.ahsa(c, b));
    }

    /// <summary>
    /// The named detach half whose attach side is an inline lambda using the same key number.
    /// </summary>
    private void DetachHandler36(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880162), c1.ahsa(c, b));
    }

    private void AttachHandler37(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880223), c1.ahsa(c, b));
    }

    private void DetachHandler37(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880223), c1.ahsa(c, b));
    }

    private void AttachHandler38(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880195), c1.ahsa(c, b));
    }

    private void DetachHandler38(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880195), c1.ahsa(c, b));
    }

    private void AttachHandler39(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-881096878), c1.ahsa(c, b));
    }

    private void DetachHandler39(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-881096878), c1.ahsa(c, b));
    }

    private void AttachHandler40(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880248), c1.ahsa(c, b));
    }

    private void DetachHandler40(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880248), c1.ahsa(c, b));
    }

    private void AttachHandler41(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880249), c1.ahsa(c, b));
    }

    private void DetachHandler41(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880249), c1.ahsa(c, b));
    }

    /// <summary>
    /// The named detach half whose attach side is an inline lambda using the same key number.
    /// </summary>
    private void DetachHandler42(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880235), c1.ahsa(c, b));
    }

    private void AttachHandler43(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-881077103), c1.ahsa(c, b));
    }

    private void DetachHandler43(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-881077103), c1.ahsa(c, b));
    }

    private void AttachHandler44(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880032), c1.ahsa(c, b));
    }

    private void DetachHandler44(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880032), c1.ahsa(c, b));
    }

    private void AttachHandler45(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880002), c1.ahsa(c, b));
    }

    private void DetachHandler45(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880002), c1.ahsa(c, b));
    }

    private void AttachHandler46(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880051), c1.ahsa(c, b));
    }

    private void DetachHandler46(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880051), c1.ahsa(c, b));
    }

    private void AttachHandler47(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880037), c1.ahsa(c, b));
    }

    private void DetachHandler47(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880037), c1.ahsa(c, b));
    }

    /// <summary>
    /// The named attach half whose detach side is an inline lambda in RegisterCommands using the
    /// same key number.
    /// </summary>
    private void AttachHandler48(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880086), c1.ahsa(c, b));
    }

    private void AttachHandler49(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880071), c1.ahsa(c, b));
    }

    private void DetachHandler49(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880071), c1.ahsa(c, b));
    }

    private void AttachHandler50(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlu(StringTable.zlf(-880880118), c1.ahsa(c, b));
    }

    /// <summary>
    /// Last pair. As with every pair in the class, its two methods differ only in calling adlu
    /// versus adlv, with the same key number and the same ahsa call.
    /// </summary>
    private void DetachHandler50(BodyElement c, ScriptValue2 b)
    {
        var c1 = (DocumentImplementation)ckio().ActiveDocument.Implementation; c.adlv(StringTable.zlf(-880880118), c1.ahsa(c, b));
    }
}
