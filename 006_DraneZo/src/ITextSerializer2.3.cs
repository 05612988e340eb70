/*
 * Serializes an object to a TextWriter, to a returned string, or through an IRegistrar, optionally
 * with an explicit Type.
 */
using System;
using System.IO;

interface ITextSerializer2
{
    void Serialize(System.IO.TextWriter writer, object value);
    string Serialize(object value);
    void Serialize(System.IO.TextWriter writer, object value, System.Type type);
    void Serialize(IRegistrar registrar, object value);
    void Serialize(IRegistrar registrar, object value, System.Type type);
}
