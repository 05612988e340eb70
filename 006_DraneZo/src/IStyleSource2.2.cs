/*
 * An object dictionary with an archive and a drawing context; its value is also an archive, which
 * can be read and replaced.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStyleSource2 : IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, IEnumerable
{
    IArchive GetArchive();
    
    IDrawingContext GetDrawingContext();
    
    IArchive GetValue();
    
    void SetValue(IArchive value);
}
