/*
 * Writes an array of values in a single call; T must implement IBounds and is contravariant.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

internal interface IBatchWriter<in T>
    where T : IBounds
{
    void WriteBatch(T[] values);
}
