/*
 * GetNextValue returns whatever the base NextItem yields. Transform maps an item by passing it to
 * the inherited accessor's Get.
 */
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;

internal sealed class ValueSequence : ObjectBase<object>
{
    public object GetNextValue()
    {
        object result = NextItem();
        return result;
    }
    protected override object Transform(object a)
    {
        IObjectAccessor objectAccessor = accessor;
        object result = objectAccessor.Get(a);
        return result;
    }
}
