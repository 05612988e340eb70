/*
 * Wraps a StateBag payload for binary serialization. SerializeState writes the payload followed by
 * a trailing zero value, and DeserializeState reads the payload and then skips two bytes in its
 * place.
 */
using System.Runtime;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Dynamic;


internal sealed class SerializableState : SerializableBase
{
    /// <summary>
    /// Starts non-null, so serializing a fresh instance works; if SetPayload is given null, Read or
    /// Write would throw.
    /// </summary>
    private StateBag payload = new StateBag();
    
    public SerializableState()
    {
    }
    
    internal StateBag GetPayload()
    {
        return payload;
    }
    
    internal void SetPayload(StateBag a)
    {
        payload = a;
    }
    
    protected override void DeserializeState(System.IO.BinaryReader a)
    {
        GetPayload().Read(a);
        // Skips the trailer that SerializeState writes after the payload; the two methods must
        // stay in step, or whatever is read next is misaligned.
        a.ReadBytes(2);
    }
    
    protected override void SerializeState(System.IO.BinaryWriter a)
    {
        GetPayload().Write(a);
        BinaryHelper.WriteValue(a, 0);
    }
}
