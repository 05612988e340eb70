/*
 * Adds a field, a value type and a settable name to document access.
 */
using System;

interface INamedFieldEntry : IDocumentAccessor
{
    WrappedDocument GetField();

    FontBuilder GetValueType();

    String GetName();

    void SetName(String name);
}
