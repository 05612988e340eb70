/*
 * Exposes a DocumentElement to script through a property group. RegisterCommands binds looked-up
 * names to 62 setter pairs, ten getters (one of them also settable) and eight callable methods,
 * and the private members convert between CssValue and .NET values at each crossing. Every read
 * that yields a FormInfo passes it with this.eeiq() to CollectionWrapperFactory.eyxp and returns
 * eyxn() of that result, or a null reference when there is nothing to pass. Each handler setter
 * re-reads the active document's implementation, converts the assigned value through apqz and
 * stores the result on the element under a fixed key. Callable methods read their arguments by
 * position from a CssValue array and convert each one with a cast or with Convert.ChangeType.
 */
using System;

/// <summary>
/// Sealed, so the script-visible surface of this group is exactly what RegisterCommands binds. The
/// class is typed on DocumentElement, and all but two accessors take that element as their first
/// parameter; GetWrappedObject and GetWrappedTarget take an ObjectWrapper instead.
/// </summary>
internal sealed class DocumentElementCommand : StylePropertyGroupBase<DocumentElement>
{
    /// <summary>
    /// The caption comes from ResourceStrings.yfi with a fixed id rather than from a literal, so
    /// changing the text means changing the resource entry that id selects. A fresh lookup runs on
    /// each read; nothing is cached in this class.
    /// </summary>
    public override string Caption
    {
        get { return ResourceStrings.yfi(990705261); }
    }

    /// <summary>
    /// Uses the same lookup pattern as Caption with its own id. If the two ids were made equal,
    /// both properties would return the same text.
    /// </summary>
    public override string Description
    {
        get { return ResourceStrings.yfi(990690664); }
    }

    /// <summary>
    /// Called with a registrar; this override only binds names and neither reads nor changes any
    /// element. The three registrar calls differ in shape: elgd takes a name and two setters, elgc
    /// takes a name, a ValueKind, a getter and an optional setter, and elgb takes a name and one
    /// delegate that receives the whole argument array. Every name is a ResourceStrings lookup. If
    /// two entries shared an id, the same name would be registered twice, and the outcome would
    /// depend on the registrar.
    /// </summary>
    protected override void RegisterCommands(PropertyCollectionBase<DocumentElement>.PropertyRegistrar registrar)
    {
        // Sixty-two elgd entries follow, numbered 01 to 62 in both the method names and the call
        // order. Each entry pairs SetHandlerNN with SetAltHandlerNN of the same number, and each
        // method carries its own hard-coded key. A mismatched pair would therefore write two
        // different slots. When adding an entry, add both methods and give them the same key id.
        registrar.elgd(ResourceStrings.yfi(990689789), this.SetHandler01, this.SetAltHandler01);
        registrar.elgd(ResourceStrings.yfi(990689763), this.SetHandler02, this.SetAltHandler02);
        registrar.elgd(ResourceStrings.yfi(990689744), this.SetHandler03, this.SetAltHandler03);
        registrar.elgd(ResourceStrings.yfi(990689735), this.SetHandler04, this.SetAltHandler04);
        registrar.elgd(ResourceStrings.yfi(990689335), this.SetHandler05, this.SetAltHandler05);
        registrar.elgd(ResourceStrings.yfi(990689326), this.SetHandler06, this.SetAltHandler06);
        registrar.elgd(ResourceStrings.yfi(990689309), this.SetHandler07, this.SetAltHandler07);
        registrar.elgd(ResourceStrings.yfi(990689283), this.SetHandler08, this.SetAltHandler08);
        registrar.elgd(ResourceStrings.yfi(990689405), this.SetHandler09, this.SetAltHandler09);
        registrar.elgd(ResourceStrings.yfi(990689390), this.SetHandler10, this.SetAltHandler10);
        registrar.elgd(ResourceStrings.yfi(990689349), this.SetHandler11, this.SetAltHandler11);
        registrar.elgd(ResourceStrings.yfi(990689461), this.SetHandler12, this.SetAltHandler12);
        registrar.elgd(ResourceStrings.yfi(990689467), this.SetHandler13, this.SetAltHandler13);
        registrar.elgd(ResourceStrings.yfi(990689449), this.SetHandler14, this.SetAltHandler14);
        registrar.elgd(ResourceStrings.yfi(990689439), this.SetHandler15, this.SetAltHandler15);
        registrar.elgd(ResourceStrings.yfi(990689421), this.SetHandler16, this.SetAltHandler16);
        registrar.elgd(ResourceStrings.yfi(990689533), this.SetHandler17, this.SetAltHandler17);
        registrar.elgd(ResourceStrings.yfi(990689517), this.SetHandler18, this.SetAltHandler18);
        registrar.elgd(ResourceStrings.yfi(990689502), this.SetHandler19, this.SetAltHandler19);
        registrar.elgd(ResourceStrings.yfi(990689484), this.SetHandler20, this.SetAltHandler20);
        registrar.elgd(ResourceStrings.yfi(990689073), this.SetHandler21, this.SetAltHandler21);
        registrar.elgd(ResourceStrings.yfi(990689068), this.SetHandler22, this.SetAltHandler22);
        registrar.elgd(ResourceStrings.yfi(990689051), this.SetHandler23, this.SetAltHandler23);
        registrar.elgd(ResourceStrings.yfi(990689141), this.SetHandler24, this.SetAltHandler24);
        registrar.elgd(ResourceStrings.yfi(990689127), this.SetHandler25, this.SetAltHandler25);
        registrar.elgd(ResourceStrings.yfi(990689106), this.SetHandler26, this.SetAltHandler26);
        registrar.elgd(ResourceStrings.yfi(990689101), this.SetHandler27, this.SetAltHandler27);
        registrar.elgd(ResourceStrings.yfi(990689215), this.SetHandler28, this.SetAltHandler28);
        registrar.elgd(ResourceStrings.yfi(990689192), this.SetHandler29, this.SetAltHandler29);
        registrar.elgd(ResourceStrings.yfi(990689178), this.SetHandler30, this.SetAltHandler30);
        registrar.elgd(ResourceStrings.yfi(990689162), this.SetHandler31, this.SetAltHandler31);
        registrar.elgd(ResourceStrings.yfi(990689253), this.SetHandler32, this.SetAltHandler32);
        registrar.elgd(ResourceStrings.yfi(990689259), this.SetHandler33, this.SetAltHandler33);
        registrar.elgd(ResourceStrings.yfi(990689240), this.SetHandler34, this.SetAltHandler34);
        registrar.elgd(ResourceStrings.yfi(990689224), this.SetHandler35, this.SetAltHandler35);
        registrar.elgd(ResourceStrings.yfi(990688825), this.SetHandler36, this.SetAltHandler36);
        registrar.elgd(ResourceStrings.yfi(990688788), this.SetHandler37, this.SetAltHandler37);
        registrar.elgd(ResourceStrings.yfi(990688794), this.SetHandler38, this.SetAltHandler38);
        registrar.elgd(ResourceStrings.yfi(990688777), this.SetHandler39, this.SetAltHandler39);
        registrar.elgd(ResourceStrings.yfi(990688888), this.SetHandler40, this.SetAltHandler40);
        registrar.elgd(ResourceStrings.yfi(990688879), this.SetHandler41, this.SetAltHandler41);
        registrar.elgd(ResourceStrings.yfi(990688863), this.SetHandler42, this.SetAltHandler42);
        registrar.elgd(ResourceStrings.yfi(990688846), this.SetHandler43, this.SetAltHandler43);
        registrar.elgd(ResourceStrings.yfi(990688947), this.SetHandler44, this.SetAltHandler44);
        registrar.elgd(ResourceStrings.yfi(990688931), this.SetHandler45, this.SetAltHandler45);
        registrar.elgd(ResourceStrings.yfi(990688914), this.SetHandler46, this.SetAltHandler46);
        registrar.elgd(ResourceStrings.yfi(990688898), this.SetHandler47, this.SetAltHandler47);
        registrar.elgd(ResourceStrings.yfi(990689021), this.SetHandler48, this.SetAltHandler48);
        registrar.elgd(ResourceStrings.yfi(990689004), this.SetHandler49, this.SetAltHandler49);
        registrar.elgd(ResourceStrings.yfi(990688985), this.SetHandler50, this.SetAltHandler50);
        // From this entry onward the registration ids come from a different numeric run than the
        // entries above. Ids are only handed to yfi one at a time and none is computed from
        // another, so their order and spacing carry no meaning in this method.
        registrar.elgd(ResourceStrings.yfi(990705234), this.SetHandler51, this.SetAltHandler51);
        registrar.elgd(ResourceStrings.yfi(990705229), this.SetHandler52, this.SetAltHandler52);
        registrar.elgd(ResourceStrings.yfi(990705337), this.SetHandler53, this.SetAltHandler53);
        registrar.elgd(ResourceStrings.yfi(990705302), this.SetHandler54, this.SetAltHandler54);
        registrar.elgd(ResourceStrings.yfi(990705281), this.SetHandler55, this.SetAltHandler55);
        registrar.elgd(ResourceStrings.yfi(990705393), this.SetHandler56, this.SetAltHandler56);
        registrar.elgd(ResourceStrings.yfi(990705377), this.SetHandler57, this.SetAltHandler57);
        registrar.elgd(ResourceStrings.yfi(990705360), this.SetHandler58, this.SetAltHandler58);
        registrar.elgd(ResourceStrings.yfi(990705345), this.SetHandler59, this.SetAltHandler59);
        registrar.elgd(ResourceStrings.yfi(990704946), this.SetHandler60, this.SetAltHandler60);
        registrar.elgd(ResourceStrings.yfi(990704931), this.SetHandler61, this.SetAltHandler61);
        registrar.elgd(ResourceStrings.yfi(990704915), this.SetHandler62, this.SetAltHandler62);
        // The ten elgc entries expose reads. Every one except the name is ValueKind.ReadOnly and
        // passes null for the setter, so an assignment to those names has no setter in this class
        // to reach. Each getter returns either a null reference or an eyxn() result built the same
        // way.
        registrar.elgc(ResourceStrings.yfi(990704898), ValueKind.ReadOnly, this.GetWrappedObject, null);
        registrar.elgc(ResourceStrings.yfi(990705015), ValueKind.ReadOnly, this.GetSelf, null);
        registrar.elgc(ResourceStrings.yfi(990443856), ValueKind.ReadOnly, this.GetOwnerInfo, null);
        // The only ReadWrite entry. SetName converts any incoming value to a string, so a script
        // that writes a number stores the number's text, not the number itself.
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadWrite, this.GetName, this.SetName);
        registrar.elgc(ResourceStrings.yfi(990705018), ValueKind.ReadOnly, this.GetLocation, null);
        registrar.elgc(ResourceStrings.yfi(990416083), ValueKind.ReadOnly, this.GetTop, null);
        registrar.elgc(ResourceStrings.yfi(990705001), ValueKind.ReadOnly, this.GetOpener, null);
        registrar.elgc(ResourceStrings.yfi(990485415), ValueKind.ReadOnly, this.GetParent, null);
        registrar.elgc(ResourceStrings.yfi(990704990), ValueKind.ReadOnly, this.GetFrameElement, null);
        registrar.elgc(ResourceStrings.yfi(990684146), ValueKind.ReadOnly, this.GetWrappedTarget, null);
        // The eight elgb entries expose callables. Entries built with PropertySetter (ShowMessage
        // and the two cancel methods) return nothing to script, while the MethodDelegate entries
        // produce a CssValue. Every target indexes args directly without a length check, so a call
        // with too few arguments throws IndexOutOfRangeException inside the target method.
        registrar.elgb(ResourceStrings.yfi(990704969), new PropertySetter<DocumentElement, CssValue[]>(this.ShowMessage));
        registrar.elgb(ResourceStrings.yfi(990705085), new MethodDelegate<DocumentElement, CssValue[], CssValue>(this.AskConfirmation));
        registrar.elgb(ResourceStrings.yfi(990493588), new MethodDelegate<DocumentElement, CssValue[], CssValue>(this.AskForInput));
        // ScheduleCallbackA and CancelCallbackA sit next to each other, as do ScheduleCallbackB
        // and CancelCallbackB below. A schedule method returns whatever exmm or exmo gave it,
        // passed through elfy. A cancel method converts its first argument to int, so only ids
        // that convert to an int can be passed back to it.
        registrar.elgb(ResourceStrings.yfi(990705059), new MethodDelegate<DocumentElement, CssValue[], CssValue>(this.ScheduleCallbackA));
        registrar.elgb(ResourceStrings.yfi(990705052), new PropertySetter<DocumentElement, CssValue[]>(this.CancelCallbackA));
        registrar.elgb(ResourceStrings.yfi(990705039), new MethodDelegate<DocumentElement, CssValue[], CssValue>(this.ScheduleCallbackB));
        registrar.elgb(ResourceStrings.yfi(990705145), new PropertySetter<DocumentElement, CssValue[]>(this.CancelCallbackB));
        // ResolveForm is the only callable whose result goes through the FormInfo path of eyxp and
        // eyxn() rather than through elfy.
        registrar.elgb(ResourceStrings.yfi(990705109), new MethodDelegate<DocumentElement, CssValue[], CssValue>(this.ResolveForm));
    }

    /// <summary>
    /// Reads the object from wrapper.bmbo() and keeps it only if it is a FormInfo. It then hands
    /// that object with this.eeiq() to CollectionWrapperFactory.eyxp and returns eyxn() of the
    /// product. Any other type, or null, yields a null reference, so a non-FormInfo result from
    /// bmbo gives script no value rather than an exception.
    /// </summary>
    private CssValue GetWrappedObject(ObjectWrapper wrapper)
    {
        FormInfo info;
        // The as-cast never throws: a result of another type becomes null here and is then treated
        // exactly like a missing object.
        FormInfo sig = wrapper.bmbo() as FormInfo;
        info = sig;
        // This early null return keeps a missing object readable from script without an exception.
        // Every FormInfo getter in this class follows the same rule.
        if (info == null)
            return null;
        // eyxp receives the FormInfo together with this.eeiq() on every read, and eyxn() is called
        // on eyxp's return value, not on info. The same two steps close every FormInfo getter and
        // ResolveForm, so changing the wrapping for one of them usually means changing all of
        // them.
        return CollectionWrapperFactory.eyxp(info, this.eeiq()).eyxn();
    }

    /// <summary>
    /// Same pattern as GetWrappedObject, but the source is element.Self. A Self that is a FormInfo
    /// comes back through eyxp and eyxn(), and any other object yields null rather than an
    /// exception.
    /// </summary>
    private CssValue GetSelf(DocumentElement element)
    {
        FormInfo info;
        FormInfo sig = element.Self as FormInfo;
        info = sig;
        if (info == null)
            return null;
        return CollectionWrapperFactory.eyxp(info, this.eeiq()).eyxn();
    }

    /// <summary>
    /// element.fucs is assigned straight into a FormInfo variable with no cast. This getter
    /// therefore returns null only when that value is null. The as-cast getters can also return
    /// null for a non-null value of another type.
    /// </summary>
    private CssValue GetOwnerInfo(DocumentElement element)
    {
        FormInfo tb = element.fucs;
        if (tb == null)
            return null;
        return CollectionWrapperFactory.eyxp(tb, this.eeiq()).eyxn();
    }

    /// <summary>
    /// Passes the string straight to elfy. Unlike the FormInfo getters there is no null check, so a
    /// null Name reaches elfy unchanged, and elfy decides what script then sees.
    /// </summary>
    private CssValue GetName(DocumentElement element)
    {
        return this.elfy(element.Name);
    }

    /// <summary>
    /// Setter for the ReadWrite name entry. value.ajoz() supplies the raw value, and
    /// Convert.ChangeType turns it into a string. For example, an int 42 becomes "42", a bool true
    /// becomes "True" and a null stays null. An object that does not implement IConvertible and is
    /// not already a string throws InvalidCastException.
    /// </summary>
    private void SetName(DocumentElement element, CssValue value)
    {
        // The conversion uses the current culture. A double 1.5 becomes "1.5" under a culture with
        // a decimal point and "1,5" under one with a decimal comma, and the text is stored on
        // element.Name exactly as produced.
        element.Name = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    /// <summary>
    /// element.Location is read without a cast, as in GetOwnerInfo, so this getter returns null
    /// only when Location is null.
    /// </summary>
    private CssValue GetLocation(DocumentElement element)
    {
        FormInfo tb = element.Location;
        if (tb == null)
            return null;
        return CollectionWrapperFactory.eyxp(tb, this.eeiq()).eyxn();
    }

    /// <summary>
    /// Top, Opener and Parent share the as-cast shape. Each returns null both when the property is
    /// null and when it holds an object that is not a FormInfo, and script cannot tell those two
    /// cases apart.
    /// </summary>
    private CssValue GetTop(DocumentElement element)
    {
        FormInfo info;
        FormInfo sig = element.Top as FormInfo;
        info = sig;
        if (info == null)
            return null;
        return CollectionWrapperFactory.eyxp(info, this.eeiq()).eyxn();
    }

    private CssValue GetOpener(DocumentElement element)
    {
        FormInfo info;
        FormInfo sig = element.Opener as FormInfo;
        info = sig;
        if (info == null)
            return null;
        return CollectionWrapperFactory.eyxp(info, this.eeiq()).eyxn();
    }

    private CssValue GetParent(DocumentElement element)
    {
        FormInfo info;
        FormInfo sig = element.Parent as FormInfo;
        info = sig;
        if (info == null)
            return null;
        return CollectionWrapperFactory.eyxp(info, this.eeiq()).eyxn();
    }

    /// <summary>
    /// FrameElement needs no cast, like Location and fucs, so only a null FrameElement yields null.
    /// </summary>
    private CssValue GetFrameElement(DocumentElement element)
    {
        FormInfo tb = element.FrameElement;
        if (tb == null)
            return null;
        return CollectionWrapperFactory.eyxp(tb, this.eeiq()).eyxn();
    }

    /// <summary>
    /// Takes an ObjectWrapper, like GetWrappedObject, but reads byma() instead of bmbo(). The two
    /// getters are registered under separate names, so swapping these two calls would swap what
    /// those names return.
    /// </summary>
    private CssValue GetWrappedTarget(ObjectWrapper wrapper)
    {
        FormInfo info;
        FormInfo sig = wrapper.byma() as FormInfo;
        info = sig;
        if (info == null)
            return null;
        return CollectionWrapperFactory.eyxp(info, this.eeiq()).eyxn();
    }

    /// <summary>
    /// First handler setter. It fetches the active document's implementation from this.eeiq() on
    /// every call, so the conversion follows whichever document is active at the moment of
    /// assignment. The explicit cast to DocumentImplementation throws InvalidCastException if
    /// Implementation holds another type, and it throws before anything is stored on the element.
    /// </summary>
    private void SetHandler01(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        // The key is looked up first. apqz then converts the assigned CssValue using both the
        // element and the value, and atnn stores the result under that key. The key id here
        // differs from the id this pair is registered under in RegisterCommands, so the
        // script-visible name and the storage key are separate lookups.
        element.atnn(ResourceStrings.yfi(990688695), implementation.apqz(element, value));
    }

    /// <summary>
    /// Second setter of pair 01. It does the same conversion through apqz with the same key as
    /// SetHandler01, but passes the result to atno instead of atnn. Both methods of the pair
    /// therefore address one key through two different element methods.
    /// </summary>
    private void SetAltHandler01(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        // apqz runs anew in every setter call, so no converted value is shared between
        // SetHandler01 and SetAltHandler01, even when both receive the same CssValue.
        element.atno(ResourceStrings.yfi(990688695), implementation.apqz(element, value));
    }

    /// <summary>
    /// Pair 02 and every later pair repeat pair 01's body exactly and change only the key id passed
    /// to yfi. Within a pair, both methods must use the same id as each other.
    /// </summary>
    private void SetHandler02(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990690227), implementation.apqz(element, value));
    }

    private void SetAltHandler02(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990690227), implementation.apqz(element, value));
    }

    private void SetHandler03(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688699), implementation.apqz(element, value));
    }

    private void SetAltHandler03(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688699), implementation.apqz(element, value));
    }

    private void SetHandler04(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688680), implementation.apqz(element, value));
    }

    private void SetAltHandler04(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688680), implementation.apqz(element, value));
    }

    private void SetHandler05(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688670), implementation.apqz(element, value));
    }

    private void SetAltHandler05(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688670), implementation.apqz(element, value));
    }

    private void SetHandler06(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688651), implementation.apqz(element, value));
    }

    private void SetAltHandler06(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688651), implementation.apqz(element, value));
    }

    private void SetHandler07(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688760), implementation.apqz(element, value));
    }

    private void SetAltHandler07(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688760), implementation.apqz(element, value));
    }

    private void SetHandler08(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688748), implementation.apqz(element, value));
    }

    private void SetAltHandler08(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688748), implementation.apqz(element, value));
    }

    private void SetHandler09(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688732), implementation.apqz(element, value));
    }

    private void SetAltHandler09(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688732), implementation.apqz(element, value));
    }

    private void SetHandler10(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688707), implementation.apqz(element, value));
    }

    private void SetAltHandler10(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688707), implementation.apqz(element, value));
    }

    private void SetHandler11(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688312), implementation.apqz(element, value));
    }

    private void SetAltHandler11(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688312), implementation.apqz(element, value));
    }

    private void SetHandler12(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688302), implementation.apqz(element, value));
    }

    private void SetAltHandler12(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688302), implementation.apqz(element, value));
    }

    private void SetHandler13(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990690606), implementation.apqz(element, value));
    }

    private void SetAltHandler13(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990690606), implementation.apqz(element, value));
    }

    private void SetHandler14(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990690214), implementation.apqz(element, value));
    }

    private void SetAltHandler14(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990690214), implementation.apqz(element, value));
    }

    /// <summary>
    /// Pair 15's key id lies outside the run its neighbours come from. Keys are looked up one by
    /// one and never derived from each other, so changing one id affects no other pair.
    /// </summary>
    private void SetHandler15(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990578934), implementation.apqz(element, value));
    }

    private void SetAltHandler15(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990578934), implementation.apqz(element, value));
    }

    private void SetHandler16(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688274), implementation.apqz(element, value));
    }

    private void SetAltHandler16(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688274), implementation.apqz(element, value));
    }

    private void SetHandler17(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688256), implementation.apqz(element, value));
    }

    private void SetAltHandler17(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688256), implementation.apqz(element, value));
    }

    private void SetHandler18(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688374), implementation.apqz(element, value));
    }

    private void SetAltHandler18(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688374), implementation.apqz(element, value));
    }

    private void SetHandler19(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688357), implementation.apqz(element, value));
    }

    private void SetAltHandler19(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688357), implementation.apqz(element, value));
    }

    private void SetHandler20(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990486842), implementation.apqz(element, value));
    }

    private void SetAltHandler20(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990486842), implementation.apqz(element, value));
    }

    private void SetHandler21(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688361), implementation.apqz(element, value));
    }

    private void SetAltHandler21(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688361), implementation.apqz(element, value));
    }

    private void SetHandler22(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688346), implementation.apqz(element, value));
    }

    private void SetAltHandler22(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688346), implementation.apqz(element, value));
    }

    private void SetHandler23(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688439), implementation.apqz(element, value));
    }

    private void SetAltHandler23(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688439), implementation.apqz(element, value));
    }

    private void SetHandler24(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688423), implementation.apqz(element, value));
    }

    private void SetAltHandler24(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688423), implementation.apqz(element, value));
    }

    private void SetHandler25(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688407), implementation.apqz(element, value));
    }

    private void SetAltHandler25(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688407), implementation.apqz(element, value));
    }

    private void SetHandler26(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688384), implementation.apqz(element, value));
    }

    private void SetAltHandler26(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688384), implementation.apqz(element, value));
    }

    private void SetHandler27(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688497), implementation.apqz(element, value));
    }

    private void SetAltHandler27(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688497), implementation.apqz(element, value));
    }

    private void SetHandler28(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688481), implementation.apqz(element, value));
    }

    private void SetAltHandler28(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688481), implementation.apqz(element, value));
    }

    private void SetHandler29(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688464), implementation.apqz(element, value));
    }

    private void SetAltHandler29(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688464), implementation.apqz(element, value));
    }

    private void SetHandler30(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688448), implementation.apqz(element, value));
    }

    private void SetAltHandler30(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688448), implementation.apqz(element, value));
    }

    private void SetHandler31(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688054), implementation.apqz(element, value));
    }

    private void SetAltHandler31(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688054), implementation.apqz(element, value));
    }

    private void SetHandler32(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990452456), implementation.apqz(element, value));
    }

    private void SetAltHandler32(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990452456), implementation.apqz(element, value));
    }

    private void SetHandler33(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688039), implementation.apqz(element, value));
    }

    private void SetAltHandler33(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688039), implementation.apqz(element, value));
    }

    private void SetHandler34(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688042), implementation.apqz(element, value));
    }

    private void SetAltHandler34(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688042), implementation.apqz(element, value));
    }

    private void SetHandler35(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688024), implementation.apqz(element, value));
    }

    private void SetAltHandler35(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688024), implementation.apqz(element, value));
    }

    private void SetHandler36(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688015), implementation.apqz(element, value));
    }

    private void SetAltHandler36(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688015), implementation.apqz(element, value));
    }

    private void SetHandler37(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688120), implementation.apqz(element, value));
    }

    private void SetAltHandler37(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688120), implementation.apqz(element, value));
    }

    private void SetHandler38(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688108), implementation.apqz(element, value));
    }

    private void SetAltHandler38(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688108), implementation.apqz(element, value));
    }

    private void SetHandler39(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990503678), implementation.apqz(element, value));
    }

    private void SetAltHandler39(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990503678), implementation.apqz(element, value));
    }

    private void SetHandler40(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688081), implementation.apqz(element, value));
    }

    private void SetAltHandler40(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688081), implementation.apqz(element, value));
    }

    private void SetHandler41(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688070), implementation.apqz(element, value));
    }

    private void SetAltHandler41(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688070), implementation.apqz(element, value));
    }

    private void SetHandler42(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688180), implementation.apqz(element, value));
    }

    private void SetAltHandler42(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688180), implementation.apqz(element, value));
    }

    private void SetHandler43(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990491821), implementation.apqz(element, value));
    }

    private void SetAltHandler43(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990491821), implementation.apqz(element, value));
    }

    private void SetHandler44(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688185), implementation.apqz(element, value));
    }

    private void SetAltHandler44(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688185), implementation.apqz(element, value));
    }

    private void SetHandler45(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688175), implementation.apqz(element, value));
    }

    private void SetAltHandler45(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688175), implementation.apqz(element, value));
    }

    private void SetHandler46(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688156), implementation.apqz(element, value));
    }

    private void SetAltHandler46(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688156), implementation.apqz(element, value));
    }

    private void SetHandler47(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688130), implementation.apqz(element, value));
    }

    private void SetAltHandler47(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688130), implementation.apqz(element, value));
    }

    private void SetHandler48(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688243), implementation.apqz(element, value));
    }

    private void SetAltHandler48(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688243), implementation.apqz(element, value));
    }

    private void SetHandler49(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688224), implementation.apqz(element, value));
    }

    private void SetAltHandler49(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688224), implementation.apqz(element, value));
    }

    private void SetHandler50(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990688211), implementation.apqz(element, value));
    }

    private void SetAltHandler50(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990688211), implementation.apqz(element, value));
    }

    /// <summary>
    /// Each pair calls apqz with the element it is invoked on. The same CssValue assigned to two
    /// elements is therefore converted twice, once for each element.
    /// </summary>
    private void SetHandler51(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990705100), implementation.apqz(element, value));
    }

    private void SetAltHandler51(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990705100), implementation.apqz(element, value));
    }

    private void SetHandler52(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704701), implementation.apqz(element, value));
    }

    private void SetAltHandler52(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704701), implementation.apqz(element, value));
    }

    private void SetHandler53(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704687), implementation.apqz(element, value));
    }

    private void SetAltHandler53(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704687), implementation.apqz(element, value));
    }

    private void SetHandler54(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704666), implementation.apqz(element, value));
    }

    private void SetAltHandler54(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704666), implementation.apqz(element, value));
    }

    private void SetHandler55(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990691024), implementation.apqz(element, value));
    }

    private void SetAltHandler55(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990691024), implementation.apqz(element, value));
    }

    private void SetHandler56(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704651), implementation.apqz(element, value));
    }

    private void SetAltHandler56(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704651), implementation.apqz(element, value));
    }

    private void SetHandler57(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704761), implementation.apqz(element, value));
    }

    private void SetAltHandler57(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704761), implementation.apqz(element, value));
    }

    private void SetHandler58(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704750), implementation.apqz(element, value));
    }

    private void SetAltHandler58(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704750), implementation.apqz(element, value));
    }

    private void SetHandler59(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704733), implementation.apqz(element, value));
    }

    private void SetAltHandler59(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704733), implementation.apqz(element, value));
    }

    private void SetHandler60(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704716), implementation.apqz(element, value));
    }

    private void SetAltHandler60(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704716), implementation.apqz(element, value));
    }

    private void SetHandler61(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704819), implementation.apqz(element, value));
    }

    private void SetAltHandler61(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704819), implementation.apqz(element, value));
    }

    /// <summary>
    /// Pair 62 is the last one. Adding another pair takes a new elgd line in RegisterCommands plus
    /// both setter methods, because none of them is picked up automatically.
    /// </summary>
    private void SetHandler62(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atnn(ResourceStrings.yfi(990704801), implementation.apqz(element, value));
    }

    private void SetAltHandler62(DocumentElement element, CssValue value)
    {
        DocumentImplementation implementation = (DocumentImplementation)this.eeiq().ActiveDocument.Implementation;
        element.atno(ResourceStrings.yfi(990704801), implementation.apqz(element, value));
    }

    /// <summary>
    /// Reads only args[0] and ignores any further arguments. The explicit cast to string throws
    /// InvalidCastException if aalw() returns a non-string such as a boxed number, while a null
    /// passes through to bmbp as a null message.
    /// </summary>
    private void ShowMessage(DocumentElement element, CssValue[] args)
    {
        string message = (string)args[0].aalw();
        // bmbp is called on the element this entry was invoked on. Nothing is returned, because
        // the entry is registered through a PropertySetter.
        element.bmbp(message);
    }

    /// <summary>
    /// Handles its argument the same way as ShowMessage. The bool answer from bmbq is then boxed
    /// and passed to elfy, so script receives whatever elfy makes of a boxed true or false.
    /// </summary>
    private CssValue AskConfirmation(DocumentElement element, CssValue[] args)
    {
        string message = (string)args[0].aalw();
        bool answer = element.bmbq(message);
        return this.elfy((object)answer);
    }

    /// <summary>
    /// Needs at least two arguments: args[0] is the message and args[1] the default text, both cast
    /// to string. A call with one argument throws IndexOutOfRangeException before bmbr runs, and a
    /// non-string second argument fails its cast, so bmbr never sees a partly read call.
    /// </summary>
    private CssValue AskForInput(DocumentElement element, CssValue[] args)
    {
        string message = (string)args[0].aalw();
        string defaultText = (string)args[1].aalw();
        string answer = element.bmbr(message, defaultText);
        // The string from bmbr, including a null, goes straight to elfy with no conversion in
        // between.
        return this.elfy(answer);
    }

    /// <summary>
    /// args[0] is passed to exmm exactly as aalw() returned it, with no type check, so any
    /// validation of the callback is left to exmm. The delay goes through Convert.ChangeType to
    /// int. For example, a double 250.7 becomes 251, and 2.5 becomes 2 because Convert rounds
    /// halves to even. The string "100" becomes 100, "abc" throws FormatException, null throws
    /// InvalidCastException and values beyond the int range throw OverflowException.
    /// </summary>
    private CssValue ScheduleCallbackA(DocumentElement element, CssValue[] args)
    {
        var callback = args[0].aalw();
        int delay = (int)Convert.ChangeType(args[1].aalw(), typeof(int));
        // An empty array is passed as the extra-argument list. Any arguments after the delay are
        // dropped here and never reach exmm.
        var id = element.exmm(callback, delay, new object[0]);
        // The value exmm returned is boxed before it is passed to elfy. Whatever elfy produces
        // from it is the only handle script receives for this scheduling.
        return this.elfy((object)id);
    }

    /// <summary>
    /// Converts args[0] to int under the same Convert.ChangeType rules as the delay above, so an id
    /// of 7.0 becomes 7 and a null throws, then passes it to exmn. Nothing is returned to script.
    /// </summary>
    private void CancelCallbackA(DocumentElement element, CssValue[] args)
    {
        int id = (int)Convert.ChangeType(args[0].aalw(), typeof(int));
        element.exmn(id);
    }

    /// <summary>
    /// Handles its arguments the same way as ScheduleCallbackA. The only difference is that exmo is
    /// called instead of exmm, again with an empty extra-argument array.
    /// </summary>
    private CssValue ScheduleCallbackB(DocumentElement element, CssValue[] args)
    {
        var callback = args[0].aalw();
        int delay = (int)Convert.ChangeType(args[1].aalw(), typeof(int));
        var id = element.exmo(callback, delay, new object[0]);
        return this.elfy((object)id);
    }

    /// <summary>
    /// Mirrors CancelCallbackA but calls exmp rather than exmn. Swapping the two cancel methods
    /// would route ids to the other element method.
    /// </summary>
    private void CancelCallbackB(DocumentElement element, CssValue[] args)
    {
        int id = (int)Convert.ChangeType(args[0].aalw(), typeof(int));
        element.exmp(id);
    }

    /// <summary>
    /// Takes two arguments. args[0] must be a ScriptObject, because the explicit cast throws
    /// InvalidCastException for any other non-null type, and args[1] must be a string. element.afgn
    /// receives both. Its result is kept only if it is a FormInfo and then goes through the same
    /// eyxp and eyxn() steps as the getters; anything else, including null, returns a null
    /// reference.
    /// </summary>
    private CssValue ResolveForm(DocumentElement element, CssValue[] args)
    {
        ScriptObject target = (ScriptObject)args[0].aalw();
        string selector = (string)args[1].aalw();
        FormInfo resolved = element.afgn(target, selector) as FormInfo;
        FormInfo info = resolved;
        if (info == null)
            return null;
        return CollectionWrapperFactory.eyxp(info, this.eeiq()).eyxn();
    }
}
