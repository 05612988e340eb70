/// <summary>
/// Creates a serializer instance bound to a target object and settings.
/// </summary>
internal interface ISerializerFactory
{
    SerializerInstance Create(object target, SerializerSettings settings);
}
