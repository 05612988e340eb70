/*
 * The handler receives an editor plus two string-keyed dictionaries of values, an old set and a
 * new set.
 */
using System.Collections.Generic;

internal interface IEditorMetadataHandler
{
    [elc(true)]
    void OnMetadataResolved(elz editor, IDictionary<string, cxx> oldValues, IDictionary<string, cxx> newValues);
}
