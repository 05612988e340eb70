/*
 * COM-visible holder of a settable qvp value and a read-only roe owner.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IPropertyHolder {
    qvp GetPropertyValue();
    void SetPropertyValue(qvp value);
    roe GetPropertyOwner();
}
