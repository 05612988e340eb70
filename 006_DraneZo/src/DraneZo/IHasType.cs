/*
 * Disposable, COM-visible contract that exposes a read-only FillKind through its Type property.
 */
namespace DraneZo
{
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [Config(ElementFlags.Interface | ElementFlags.Exposed)]
    internal interface IHasType : System.IDisposable
    {
        FillKind Type { get; }
    }
}
