/*
 * Builds a record of type 475 whose four-byte payload holds first, second and third, followed by
 * the constructor's leading last argument.
 */
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

internal sealed class FourByteTag : RecordBase
{
    internal FourByteTag(byte last, byte first, byte second, byte third)
    {
        RecordType2 = 475;
        Payload = new byte[4];
        Payload[0] = first;
        Payload[1] = second;
        Payload[2] = third;
        Payload[3] = last;
    }
}
