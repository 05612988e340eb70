/*
 * Registers a fixed list of script bindings, turns blue-green-red-alpha pixels into grey-alpha
 * pairs, and declares the named properties that several bindings expose. The registry builds each
 * binding from a fresh call to fazf() and hands it to ecsw in a set order. Each rule set registers
 * properties by name through a registrar. Getters wrap a node's value with elfy, and setters turn
 * the incoming CssValue's raw value into a string with Convert.ChangeType before assigning it.
 * Property and rule-set names all come from ResourceStrings.yfi lookups by numeric key, so several
 * rule sets can share one name by using the same key.
 */
using System;

/// <summary>
/// Registry subclass of uky whose only work is to build and register the binding objects listed in
/// RegisterElements.
/// </summary>
internal sealed class ElementBindingRegistry : uky
{
    public override string Name()
    {
        // The registry's name is not a literal: it is fetched from ResourceStrings.yfi with a
        // fixed numeric key, like every other name in this code.
        return ResourceStrings.yfi(990733146);
    }

    /// <summary>
    /// Every binding is built with the result of its own fazf() call, and no result is cached here.
    /// Each one is passed straight to ecsw, in the order written. To expose a new binding, add
    /// another line of the same form, constructing it with fazf() like the others.
    /// </summary>
    public override void RegisterElements()
    {
        this.ecsw(new phg(this.fazf()));
        this.ecsw(new vul(this.fazf()));
        this.ecsw(new mzj(this.fazf()));
        this.ecsw(new omw(this.fazf()));
        this.ecsw(new cjx(this.fazf()));
        this.ecsw(new ebb(this.fazf()));
        this.ecsw(new ElementPropertyProvider(this.fazf()));
        this.ecsw(new hnn(this.fazf()));
        this.ecsw(new dwg(this.fazf()));
        this.ecsw(new AppletMap(this.fazf()));
        this.ecsw(new HtmlAreaElementDescriptor(this.fazf()));
        this.ecsw(new LinkElementMapper(this.fazf()));
        this.ecsw(new rxi(this.fazf()));
        this.ecsw(new tvj(this.fazf()));
        this.ecsw(new uql(this.fazf()));
        this.ecsw(new uay(this.fazf()));
        this.ecsw(new ScriptObjectBinding(this.fazf()));
        this.ecsw(new alf(this.fazf()));
        this.ecsw(new ezm(this.fazf()));
        this.ecsw(new nye(this.fazf()));
        this.ecsw(new fxs(this.fazf()));
        this.ecsw(new nyg(this.fazf()));
        this.ecsw(new tvk(this.fazf()));
        this.ecsw(new wpb(this.fazf()));
        this.ecsw(new FormReferenceRuleSet(this.fazf()));
        this.ecsw(new kxw(this.fazf()));
        this.ecsw(new dfc(this.fazf()));
        this.ecsw(new bnu(this.fazf()));
        this.ecsw(new AspectRatioBinding(this.fazf()));
        this.ecsw(new peb(this.fazf()));
        this.ecsw(new ccu(this.fazf()));
        this.ecsw(new IFrameMap(this.fazf()));
        this.ecsw(new via(this.fazf()));
        this.ecsw(new uje(this.fazf()));
        this.ecsw(new jhd(this.fazf()));
        this.ecsw(new ghz(this.fazf()));
        this.ecsw(new vyd(this.fazf()));
        this.ecsw(new pt(this.fazf()));
        this.ecsw(new nbh(this.fazf()));
        this.ecsw(new qoz(this.fazf()));
        this.ecsw(new phh(this.fazf()));
        this.ecsw(new uap(this.fazf()));
        this.ecsw(new hwn(this.fazf()));
        this.ecsw(new ObjectElementMapper(this.fazf()));
        this.ecsw(new ue(this.fazf()));
        this.ecsw(new sd(this.fazf()));
        this.ecsw(new svd(this.fazf()));
        this.ecsw(new glo(this.fazf()));
        this.ecsw(new InputElementMapper(this.fazf()));
        this.ecsw(new qjm(this.fazf()));
        this.ecsw(new odj(this.fazf()));
        this.ecsw(new rcq(this.fazf()));
        this.ecsw(new HtmlSelectElementDescriptor(this.fazf()));
        this.ecsw(new bnt(this.fazf()));
        this.ecsw(new flp(this.fazf()));
        this.ecsw(new uhv(this.fazf()));
        this.ecsw(new bsh(this.fazf()));
        this.ecsw(new gpj(this.fazf()));
        this.ecsw(new itj(this.fazf()));
        this.ecsw(new lrb(this.fazf()));
        this.ecsw(new FormControlBinding(this.fazf()));
        this.ecsw(new osb(this.fazf()));
        this.ecsw(new byr(this.fazf()));
        this.ecsw(new kfi(this.fazf()));
        this.ecsw(new dfd(this.fazf()));
        this.ecsw(new egl(this.fazf()));
        this.ecsw(new PathLengthMapper(this.fazf()));
        this.ecsw(new ohu(this.fazf()));
        this.ecsw(new EllipseBinding(this.fazf()));
        this.ecsw(new rvi(this.fazf()));
        this.ecsw(new qeg(this.fazf()));
        this.ecsw(new gra(this.fazf()));
        this.ecsw(new owh(this.fazf()));
        this.ecsw(new rdo(this.fazf()));
        this.ecsw(new nbi(this.fazf()));
        this.ecsw(new jjf(this.fazf()));
        this.ecsw(new egw(this.fazf()));
        this.ecsw(new lhq(this.fazf()));
        this.ecsw(new lms(this.fazf()));
        this.ecsw(new lav(this.fazf()));
        this.ecsw(new fdm(this.fazf()));
        this.ecsw(new rcr(this.fazf()));
        this.ecsw(new rvh(this.fazf()));
        this.ecsw(new rrm(this.fazf()));
        this.ecsw(new eaq(this.fazf()));
        this.ecsw(new glp(this.fazf()));
        this.ecsw(new aut(this.fazf()));
        this.ecsw(new hvw(this.fazf()));
        this.ecsw(new rmd(this.fazf()));
        this.ecsw(new lnx(this.fazf()));
        this.ecsw(new tzb(this.fazf()));
        this.ecsw(new kfh(this.fazf()));
        this.ecsw(new rrz(this.fazf()));
        this.ecsw(new gbu(this.fazf()));
        this.ecsw(new dwf(this.fazf()));
        this.ecsw(new nyf(this.fazf()));
        this.ecsw(new twc(this.fazf()));
        this.ecsw(new ift(this.fazf()));
        this.ecsw(new ldu(this.fazf()));
        this.ecsw(new mab(this.fazf()));
        this.ecsw(new svx(this.fazf()));
        this.ecsw(new tgn(this.fazf()));
        this.ecsw(new tgo(this.fazf()));
        this.ecsw(new bxx(this.fazf()));
        this.ecsw(new uzx(this.fazf()));
        this.ecsw(new kxv(this.fazf()));
        this.ecsw(new wcb(this.fazf()));
        this.ecsw(new tza(this.fazf()));
        this.ecsw(new hnm(this.fazf()));
        this.ecsw(new ResourceElementMapper(this.fazf()));
        this.ecsw(new fpe(this.fazf()));
        this.ecsw(new tvi(this.fazf()));
        this.ecsw(new uhw(this.fazf()));
        this.ecsw(new emt(this.fazf()));
        this.ecsw(new egm(this.fazf()));
        this.ecsw(new HtmlParamElementDescriptor(this.fazf()));
        this.ecsw(new pu(this.fazf()));
        this.ecsw(new ogv(this.fazf()));
        this.ecsw(new flo(this.fazf()));
        this.ecsw(new cjz(this.fazf()));
        this.ecsw(new wmh(this.fazf()));
        this.ecsw(new ccv(this.fazf()));
        this.ecsw(new uc(this.fazf()));
        this.ecsw(new sb(this.fazf()));
        this.ecsw(new mfo(this.fazf()));
        this.ecsw(new fpf(this.fazf()));
        this.ecsw(new EmptyNodeRuleSet(this.fazf()));
        this.ecsw(new syt(this.fazf()));
        this.ecsw(new urt(this.fazf()));
        this.ecsw(new tkf(this.fazf()));
        this.ecsw(new jje(this.fazf()));
        this.ecsw(new SpecularLightingEffect(this.fazf()));
        this.ecsw(new gss(this.fazf()));
        this.ecsw(new qki(this.fazf()));
        this.ecsw(new qwo(this.fazf()));
        this.ecsw(new lmk(this.fazf()));
        this.ecsw(new DocumentBindings(this.fazf()));
        this.ecsw(new rxj(this.fazf()));
        this.ecsw(new vcf(this.fazf()));
        this.ecsw(new fln(this.fazf()));
        this.ecsw(new qff(this.fazf()));
        this.ecsw(new lmj(this.fazf()));
        this.ecsw(new alz(this.fazf()));
        this.ecsw(new DomNodeRuleSet(this.fazf()));
        this.ecsw(new gpi(this.fazf()));
        this.ecsw(new PassThroughHandler(this.fazf()));
        this.ecsw(new rdn(this.fazf()));
        this.ecsw(new DocumentTypeMapper(this.fazf()));
        this.ecsw(new cka(this.fazf()));
        this.ecsw(new DocumentTypeRuleSet(this.fazf()));
        this.ecsw(new qfe(this.fazf()));
        this.ecsw(new DocumentElementCommand(this.fazf()));
        this.ecsw(new vhd(this.fazf()));
        this.ecsw(new mkz(this.fazf()));
        this.ecsw(new ViewportStateSync(this.fazf()));
        this.ecsw(new tes(this.fazf()));
        this.ecsw(new jhc(this.fazf()));
        this.ecsw(new dpt(this.fazf()));
        this.ecsw(new qfg(this.fazf()));
        this.ecsw(new lch(this.fazf()));
        this.ecsw(new ale(this.fazf()));
        this.ecsw(new sa(this.fazf()));
        this.ecsw(new rrk(this.fazf()));
        this.ecsw(new lfe(this.fazf()));
        this.ecsw(new qfw(this.fazf()));
        this.ecsw(new rmc(this.fazf()));
        this.ecsw(new eax(this.fazf()));
        this.ecsw(new ud(this.fazf()));
        this.ecsw(new mas(this.fazf()));
        this.ecsw(new ogu(this.fazf()));
        this.ecsw(new iom(this.fazf()));
        this.ecsw(new iti(this.fazf()));
        this.ecsw(new vuk(this.fazf()));
        this.ecsw(new PathArcMap(this.fazf()));
        this.ecsw(new ezn(this.fazf()));
        this.ecsw(new aya(this.fazf()));
        this.ecsw(new rwm(this.fazf()));
        this.ecsw(new pv(this.fazf()));
        this.ecsw(new wqt(this.fazf()));
        this.ecsw(new jhe(this.fazf()));
        this.ecsw(new nvv(this.fazf()));
        this.ecsw(new tjj(this.fazf()));
        this.ecsw(new egu(this.fazf()));
        this.ecsw(new mac(this.fazf()));
        this.ecsw(new ald(this.fazf()));
        this.ecsw(new cjw(this.fazf()));
        this.ecsw(new kep(this.fazf()));
        this.ecsw(new rsa(this.fazf()));
        this.ecsw(new hwo(this.fazf()));
        this.ecsw(new jac(this.fazf()));
        this.ecsw(new qfv(this.fazf()));
        this.ecsw(new odk(this.fazf()));
        this.ecsw(new ens(this.fazf()));
        this.ecsw(new lhp(this.fazf()));
        this.ecsw(new tuh(this.fazf()));
        this.ecsw(new emf(this.fazf()));
        this.ecsw(new AnimatedLongBinding(this.fazf()));
        this.ecsw(new nke(this.fazf()));
        this.ecsw(new wdf(this.fazf()));
        this.ecsw(new upa(this.fazf()));
        this.ecsw(new flq(this.fazf()));
        this.ecsw(new mzi(this.fazf()));
        this.ecsw(new uqm(this.fazf()));
        this.ecsw(new brn(this.fazf()));
        this.ecsw(new ivo(this.fazf()));
        this.ecsw(new tco(this.fazf()));
        this.ecsw(new bgj(this.fazf()));
        this.ecsw(new NumberBinding(this.fazf()));
        this.ecsw(new gph(this.fazf()));
        this.ecsw(new jxe(this.fazf()));
        this.ecsw(new emg(this.fazf()));
        this.ecsw(new svw(this.fazf()));
        this.ecsw(new BoundsBinding(this.fazf()));
        this.ecsw(new jhb(this.fazf()));
        this.ecsw(new mar(this.fazf()));
        this.ecsw(new mm(this.fazf()));
        this.ecsw(new pc(this.fazf()));
        this.ecsw(new gjp(this.fazf()));
        this.ecsw(new pqw(this.fazf()));
        this.ecsw(new hde(this.fazf()));
        this.ecsw(new lau(this.fazf()));
        this.ecsw(new epu(this.fazf()));
        this.ecsw(new wnj(this.fazf()));
        this.ecsw(new twt(this.fazf()));
        this.ecsw(new lip(this.fazf()));
        this.ecsw(new itk(this.fazf()));
        this.ecsw(new omu(this.fazf()));
        this.ecsw(new uaz(this.fazf()));
        this.ecsw(new ayb(this.fazf()));
        this.ecsw(new lhs(this.fazf()));
        this.ecsw(new lio(this.fazf()));
        this.ecsw(new pd(this.fazf()));
        this.ecsw(new gln(this.fazf()));
        this.ecsw(new CssPropertyRegistry(this.fazf()));
        this.ecsw(new srm(this.fazf()));
        this.ecsw(new dps(this.fazf()));
        this.ecsw(new tzr(this.fazf()));
        this.ecsw(new dfe(this.fazf()));
        this.ecsw(new pea(this.fazf()));
        this.ecsw(new omv(this.fazf()));
        this.ecsw(new uqk(this.fazf()));
        this.ecsw(new rdp(this.fazf()));
        this.ecsw(new lhr(this.fazf()));
        this.ecsw(new mad(this.fazf()));
        this.ecsw(new oht(this.fazf()));
        this.ecsw(new aus(this.fazf()));
        this.ecsw(new aur(this.fazf()));
        this.ecsw(new lfd(this.fazf()));
        this.ecsw(new ahs(this.fazf()));
        this.ecsw(new ParamElementMapper(this.fazf()));
        this.ecsw(new fxt(this.fazf()));
        this.ecsw(new emu(this.fazf()));
        this.ecsw(new tgm(this.fazf()));
        this.ecsw(new hvx(this.fazf()));
    }
}
/// <summary>
/// Pixel converter derived from ByteTransformBase that turns each four-byte pixel into two bytes: a
/// weighted grey level followed by the unchanged alpha.
/// </summary>
internal sealed class BgraToGrayAlphaTransform : ByteTransformBase
{
    /// <summary>
    /// Offsets and strides are byte counts. Each source row must hold at least width * 4 bytes from
    /// its start and each destination row width * 2 bytes. The loop does no bounds checks of its
    /// own, so short arrays fail with the runtime's IndexOutOfRangeException. A rowCount or width
    /// of zero writes nothing.
    /// </summary>
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceStride, int width, int rowCount, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int i = 0; i < rowCount; ++i)
        {
            // Each row's start is recomputed from its stride instead of carrying on from where the
            // last row ended, so any padding bytes at the end of a row are skipped on both sides.
            int sourceIndex = sourceOffset + sourceStride * i;
            int destinationIndex = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++)
            {
                // Bytes are read in memory order blue, green, red, alpha; swapping these reads
                // would swap the weights given to red and blue.
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];
                byte alpha = source[sourceIndex++];
                // The weights are the Rec. 709 luma coefficients; they sum to one, so the result
                // stays within a byte. The cast truncates rather than rounds. Red 255 with green
                // and blue 0 gives 0.2126 * 255 = 54.213, which is stored as 54. Green 200 alone
                // gives 143.04, stored as 143.
                destination[destinationIndex++] = (byte)(0.2126 * (double)red + 0.7152 * (double)green + 0.0722 * (double)blue);
                // Alpha passes through unchanged; the destination index advances by two per pixel
                // against four on the source side.
                destination[destinationIndex++] = alpha;
            }
        }
    }
}
/// <summary>
/// Rule set for DomNode that exposes two read-only properties, the node's name and its node type.
/// </summary>
internal sealed class DomNodeRuleSet : StylePropertyGroupBase<DomNode>
{
    public override string RuleSetName()
    {
        return ResourceStrings.yfi(990684259);
    }

    /// <summary>
    /// The same resource key is used for DocumentTypeRuleSet's source, so both rule sets report the
    /// same source string.
    /// </summary>
    public override string RuleSetSource()
    {
        return ResourceStrings.yfi(990599669);
    }

    protected override void BuildRules(PropertyCollectionBase<DomNode>.PropertyRegistrar registrar)
    {
        // Read-only properties are registered with ValueKind.ReadOnly and a null setter. The name
        // keys used here are reused by DocumentTypeRuleSet for its own node-name and node-type
        // properties.
        registrar.elgc(ResourceStrings.yfi(990599227), ValueKind.ReadOnly, new PropertyGetter<DomNode, CssValue>(this.GetNodeName), null);
        registrar.elgc(ResourceStrings.yfi(990599274), ValueKind.ReadOnly, new PropertyGetter<DomNode, CssValue>(this.GetNodeType), null);
    }

    private CssValue GetNodeName(DomNode node)
    {
        // elfy converts the plain node value into the CssValue handed back to the script side;
        // every getter in this code goes through it.
        return this.elfy(node.NodeName);
    }

    private CssValue GetNodeType(DomNode node)
    {
        return this.elfy(node.NodeType);
    }
}
/// <summary>
/// Rule set for DocumentTypeNode2 that exposes four read-only properties: public id, system id,
/// node name and node type.
/// </summary>
internal sealed class DocumentTypeRuleSet : StylePropertyGroupBase<DocumentTypeNode2>
{
    public override string RuleSetName()
    {
        return ResourceStrings.yfi(990676551);
    }

    public override string RuleSetSource()
    {
        return ResourceStrings.yfi(990599669);
    }

    protected override void BuildRules(PropertyCollectionBase<DocumentTypeNode2>.PropertyRegistrar registrar)
    {
        registrar.elgc(ResourceStrings.yfi(990684341), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode2, CssValue>(this.GetPublicId), null);
        registrar.elgc(ResourceStrings.yfi(990684324), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode2, CssValue>(this.GetSystemId), null);
        // The node-name getter is written inline as a lambda rather than as a named method; it
        // behaves the same way as the named getters around it.
        registrar.elgc(ResourceStrings.yfi(990599227), ValueKind.ReadOnly, (DocumentTypeNode2 node) =>
        {
            return this.elfy(node.NodeName);
        }, null);
        registrar.elgc(ResourceStrings.yfi(990599274), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode2, CssValue>(this.GetNodeType), null);
    }

    private CssValue GetPublicId(DocumentTypeNode2 node)
    {
        return this.elfy(node.PublicId);
    }

    private CssValue GetSystemId(DocumentTypeNode2 node)
    {
        return this.elfy(node.SystemId);
    }

    private CssValue GetNodeType(DocumentTypeNode2 node)
    {
        return this.elfy(node.NodeType);
    }
}
/// <summary>
/// Rule set for FormReference. It exposes the element collection and length as read-only, six
/// string properties as read-write, and two argument-less actions registered through elgb.
/// </summary>
internal sealed class FormReferenceRuleSet : StylePropertyGroupBase<FormReference>
{
    public override string RuleSetName()
    {
        return ResourceStrings.yfi(990687752);
    }

    public override string RuleSetSource()
    {
        return ResourceStrings.yfi(990690106);
    }

    protected override void BuildRules(PropertyCollectionBase<FormReference>.PropertyRegistrar registrar)
    {
        // Only elements and length are read-only. Every other property below pairs a getter with a
        // setter that converts the assigned value to a string.
        registrar.elgc(ResourceStrings.yfi(990687846), ValueKind.ReadOnly, new PropertyGetter<FormReference, CssValue>(this.GetElements), null);
        registrar.elgc(ResourceStrings.yfi(990444809), ValueKind.ReadOnly, new PropertyGetter<FormReference, CssValue>(this.GetLength), null);
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadWrite, new PropertyGetter<FormReference, CssValue>(this.GetName), new PropertySetter<FormReference, CssValue>(this.SetName));
        registrar.elgc(ResourceStrings.yfi(990687829), ValueKind.ReadWrite, new PropertyGetter<FormReference, CssValue>(this.GetAcceptCharset), new PropertySetter<FormReference, CssValue>(this.SetAcceptCharset));
        // The action getter is an inline lambda, while its setter is the named SetAction method.
        registrar.elgc(ResourceStrings.yfi(990687809), ValueKind.ReadWrite, (FormReference form) =>
        {
            return this.elfy(form.Action);
        }, new PropertySetter<FormReference, CssValue>(this.SetAction));
        registrar.elgc(ResourceStrings.yfi(990687926), ValueKind.ReadWrite, new PropertyGetter<FormReference, CssValue>(this.GetEnctype), new PropertySetter<FormReference, CssValue>(this.SetEnctype));
        registrar.elgc(ResourceStrings.yfi(990687908), ValueKind.ReadWrite, new PropertyGetter<FormReference, CssValue>(this.GetMethod), new PropertySetter<FormReference, CssValue>(this.SetMethod));
        registrar.elgc(ResourceStrings.yfi(990690313), ValueKind.ReadWrite, new PropertyGetter<FormReference, CssValue>(this.GetTarget), new PropertySetter<FormReference, CssValue>(this.SetTarget));
        // elgb registers a callable member that receives the script's argument array. Both actions
        // here ignore their arguments and only call a method on the form.
        registrar.elgb(ResourceStrings.yfi(990688175), new PropertySetter<FormReference, CssValue[]>(this.InvokeFirstFormMethod));
        registrar.elgb(ResourceStrings.yfi(990688120), new PropertySetter<FormReference, CssValue[]>(this.InvokeSecondFormMethod));
    }

    /// <summary>
    /// A null Elements collection is passed back as a null CssValue, not as an empty wrapper.
    /// </summary>
    private CssValue GetElements(FormReference form)
    {
        FormInfo elements = form.Elements;
        if (elements == null)
        {
            return null;
        }
        // The collection is wrapped through CollectionWrapperFactory.eyxp together with eeiq(),
        // and eyxn() produces the returned value. The wrapper is obtained again on every read and
        // is not stored here.
        return CollectionWrapperFactory.eyxp(elements, this.eeiq()).eyxn();
    }

    private CssValue GetLength(FormReference form)
    {
        return this.elfy(form.Length);
    }

    private CssValue GetName(FormReference form)
    {
        return this.elfy(form.Name);
    }

    private void SetName(FormReference form, CssValue value)
    {
        // ajoz() yields the raw value, and Convert.ChangeType turns it into a string using the
        // current culture. A null raw value becomes a null name. A raw value that is neither a
        // string nor IConvertible makes ChangeType throw InvalidCastException. A null CssValue
        // fails when ajoz is called. The other string setters in this class follow the same rules.
        form.Name = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetAcceptCharset(FormReference form)
    {
        return this.elfy(form.AcceptCharset);
    }

    private void SetAcceptCharset(FormReference form, CssValue value)
    {
        // The conversion is the same as in SetName; the converted string is assigned without
        // further checks on its content.
        form.AcceptCharset = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private void SetAction(FormReference form, CssValue value)
    {
        // Setter for the action property, whose getter is the inline lambda in BuildRules. It
        // converts the value the same way as SetName.
        form.Action = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetEnctype(FormReference form)
    {
        return this.elfy(form.Enctype);
    }

    private void SetEnctype(FormReference form, CssValue value)
    {
        form.Enctype = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetMethod(FormReference form)
    {
        return this.elfy(form.Method);
    }

    private void SetMethod(FormReference form, CssValue value)
    {
        form.Method = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetTarget(FormReference form)
    {
        return this.elfy(form.Target);
    }

    private void SetTarget(FormReference form, CssValue value)
    {
        form.Target = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    /// <summary>
    /// The arguments array is never read, so a script may pass any number of values, or none, with
    /// the same effect: a single call to emvm.
    /// </summary>
    private void InvokeFirstFormMethod(FormReference form, CssValue[] arguments)
    {
        form.emvm();
    }

    /// <summary>
    /// Like the first action, this ignores its arguments and only calls emvn on the form.
    /// </summary>
    private void InvokeSecondFormMethod(FormReference form, CssValue[] arguments)
    {
        form.emvn();
    }
}
/// <summary>
/// Rule set for jsw that supplies a name and a source but no properties.
/// </summary>
internal sealed class EmptyNodeRuleSet : StylePropertyGroupBase<jsw>
{
    public override string RuleSetName()
    {
        return ResourceStrings.yfi(990680903);
    }

    public override string RuleSetSource()
    {
        return ResourceStrings.yfi(990675499);
    }

    /// <summary>
    /// The body is left empty, so the registrar receives no properties or actions for this type.
    /// </summary>
    protected override void BuildRules(PropertyCollectionBase<jsw>.PropertyRegistrar registrar)
    {
    }
}
