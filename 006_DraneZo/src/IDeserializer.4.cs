using System;
using System.IO;

/// <summary>
/// Deserializes yaml from a string, a TextReader or a workspace holder, producing either T or an
/// instance of a runtime Type.
/// </summary>
internal interface IDeserializer
{
    /// <summary>
    /// Deserializes the yaml string to the object of the specified type.
    /// </summary>
    /// <typeparam name="T">Type of the object.</typeparam>
    /// <param name="serializedData">String contains serialized object in the yaml notation.</param>
    /// <returns>Deserialized object.</returns>
    T Deserialize<T>(string serializedData);

    /// <summary>
    /// Deserializes the reader contents to the object of the specified type.
    /// </summary>
    /// <typeparam name="T">Type of the object.</typeparam>
    /// <param name="reader">TextReader that reads the object's yaml.</param>
    /// <returns>Deserialized object.</returns>
    T Deserialize<T>(TextReader reader);

    /// <summary>
    /// Deserializes the reader contents to the object of the specified type.
    /// </summary>
    /// <param name="reader">TextReader that reads the object's yaml.</param>
    /// <returns>Deserialized object.</returns>
    object Deserialize(TextReader reader);

    /// <summary>
    /// Deserializes the yaml string to the object of the specified type.
    /// </summary>
    /// <param name="serializedData">String contains serialized object in the yaml notation.</param>
    /// <param name="type">Type of the object.</param>
    /// <returns>Deserialized object.</returns>
    object Deserialize(string serializedData, Type type);

    /// <summary>
    /// Deserializes the reader contents to the object of the specified type.
    /// </summary>
    /// <param name="reader">TextReader that reads the object's yaml.</param>
    /// <param name="type">Type of the object.</param>
    /// <returns>Deserialized object.</returns>
    object Deserialize(TextReader reader, Type type);
    /// <summary>
    /// The workspace overloads mirror the string and reader ones: generic, untyped, or with an
    /// explicit Type.
    /// </summary>
    T Deserialize<T>(IWorkspaceHolder workspace);
    /// <summary>
    /// Without a type argument the result is object, so callers cast it themselves.
    /// </summary>
    object Deserialize(IWorkspaceHolder workspace);
    object Deserialize(IWorkspaceHolder workspace, Type type);
}
