/*
 * Element dictionary with typed entries for kind, subtype, width, height, border, appearance,
 * action and hidden flag, alongside its inherited dictionary access.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IElementMap : IDataDictionary, IPdfElement, IDrawableNode, IEnumerable<KeyValuePair<string, IPdfElement>>, IEnumerable
{
    ITextNode GetKind();

    lhh GetSubtype();

    INumericValue2 GetWidth();

    aatb GetBorder();

    shm GetAppearance();

    phu GetAction();

    INumericValue2 GetHeight();

    IBoolValueHolder GetHidden();
}
