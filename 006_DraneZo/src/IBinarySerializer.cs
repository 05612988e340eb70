/// <summary>
/// Contract that turns a serializable object into a byte array.
/// </summary>
internal interface IBinarySerializer
{
	byte[] Serialize(SerializableObject value);
}
