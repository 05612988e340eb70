using System;

/// <summary>
/// Deserializes a source to a requested type, given options and an inner deserializer of the same
/// interface.
/// </summary>
internal interface IDeserializer2
{
    object Deserialize(IResultSource source, Type type, DeserializeOptions options, IDeserializer2 inner);
}
