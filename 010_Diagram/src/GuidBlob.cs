/*
 * Holds a GUID paired with a byte array, both set by the constructor and changeable through
 * same-named setter overloads. The defaults are Guid.Empty and null. The array reference is stored
 * as given.
 */
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System;

internal sealed class GuidBlob
{
    private Guid id = Guid.Empty;

    private byte[] payload = null;

    public GuidBlob(Guid A_0, byte[] A_1)
    {
        this.Id(A_0);
        this.Payload(A_1);
    }

    public Guid Id()
    {
        return this.id;
    }

    public void Id(Guid A_0)
    {
        this.id = A_0;
    }

    public byte[] Payload()
    {
        return this.payload;
    }

    public void Payload(byte[] A_0)
    {
        this.payload = A_0;
    }
}
