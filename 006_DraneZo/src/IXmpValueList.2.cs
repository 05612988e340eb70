/*
 * XMP list that is itself metadata and enumerates IXmpMetadata items, returning its values as an
 * array and adding new ones from strings.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IXmpValueList : IXmpMetadata, IXmlNodeHolder, IIndexedSequence, IEnumerable<IXmpMetadata>, IEnumerable
{
    gxq GetValue();

    void SetValue(gxq value);

    DraneZo.XmpValue[] GetValues();

    void AddValue(string value);
}
