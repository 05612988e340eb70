/*
 * Attribute carrying a byte array in Data, allowed once per target and not inherited; the
 * single-byte constructor wraps its byte in a one-element array, while the other stores the passed
 * array itself.
 */
using System;

[AttributeUsage(
     AttributeTargets.Class |
     AttributeTargets.Property |
     AttributeTargets.Field |
     AttributeTargets.Event |
     AttributeTargets.Parameter |
     AttributeTargets.ReturnValue |
     AttributeTargets.GenericParameter,
     AllowMultiple = false, Inherited = false
)]
[MarkerAttribute2]
internal sealed class PayloadAttribute : Attribute 
{
    public readonly byte[] Data;

    public PayloadAttribute(byte srcByte)
    {
        Data = new byte[] { srcByte };
    }

    public PayloadAttribute(byte[] srcBuf)
    {
        Data = srcBuf;
    }
}
