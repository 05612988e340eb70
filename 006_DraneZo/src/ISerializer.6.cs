/*
 * Writes form-field settings to a TextWriter and returns a SerializationResult.
 */
using System.IO;

internal interface ISerializer {
    SerializationResult Serialize(IFormFieldSettings settings, TextWriter writer);
}
