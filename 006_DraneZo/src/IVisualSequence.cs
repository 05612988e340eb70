/*
 * Disposable block source whose three Push overloads add zero, one or two bool flags and each
 * return IVisualSequence, so pushes chain. It also exposes children, a bounding box, recursive
 * visibility, visitor application, and pairing by TokenKey.
 */
using System;
using System.Collections.Generic;

internal interface IVisualSequence : IBlockSource2, System.IDisposable
{
    IVisualSequence Push(ElementKind kind);
    IVisualSequence Push(ElementKind kind, bool flag);
    IVisualSequence Push(ElementKind kind, bool flag, bool secondFlag);
    IEnumerable<IBlockSource2> GetChildren();
    ITileStore GetBoundingBox();
    void SetVisibility(bool visible, bool recursive);
    void Apply(ContentVisitor visitor);
    IEnumerable<Tuple<TokenKey, IBlockSource2>> Pair(TokenKey key);
}
