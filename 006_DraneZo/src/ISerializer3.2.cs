/*
 * Writes a SerializableItem to a TextWriter under the given settings and services, and returns a
 * SerializationResult.
 */
using System;
using System.IO;

internal interface ISerializer3
{
    SerializationResult Serialize(SerializableItem item, SerializerSettings settings, TextWriter writer, IServiceProvider services);
}
