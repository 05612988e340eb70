/*
 * Contract that turns an ISerializable value into a byte array.
 */
using DraneZo;

internal interface IBinarySerializer
{
    byte[] Serialize(ISerializable value);
}
