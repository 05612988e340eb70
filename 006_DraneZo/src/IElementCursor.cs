/*
 * Cursor over Length values that adds first, last, next and previous accessors to
 * IIndexedCollection<Length>, plus an Advance step that reports success as a bool.
 */
using System.Collections;
using System.Collections.Generic;

interface IElementCursor : IIndexedCollection<Length>, IEnumerable<Length>, IEnumerable
{
    Length GetFirst();
    
    Length GetLast();
    
    Length GetNext();
    
    Length GetPrevious();
    
    bool Advance();
}
