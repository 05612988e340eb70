/// <summary>
/// Abstract predicate base where subclasses decide in Matches whether an fyi element passes; it is
/// COM-visible and carries full JsAccess exposure.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Full)]
internal abstract class ElementFilter
{
    public abstract bool Matches(fyi element);
}
