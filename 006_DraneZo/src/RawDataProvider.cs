/*
 * COM-visible abstract provider that returns bytes for an rfe and a uint argument.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd((oad)3)]
internal abstract class RawDataProvider
{
    public abstract byte[] GetData(rfe p0, uint p1);
}
