/*
 * Answers every query with a fixed value: all three flags are true, and the context is
 * ElementKind10.TypeCatalog.
 */
using System;

internal sealed class TypeCatalog : ncs, zyh, IBindable, IDocumentObject, IDisposable
{
    public override bool __n7305145360ee3eefa3534250() => true;

    public override bool IsDirty() => true;

    public override bool IsDefault() => true;

    /// <summary>
    /// Each call builds a new three-element array, so a caller that changes it does not affect
    /// later calls.
    /// </summary>
    public override Type[] GetTypes() => new Type[3]
    {
      typeof (crv),
      typeof (fgr),
      typeof (FeatureFlags)
    };

    public override ElementKind10 GetContext() => ElementKind10.TypeCatalog;
}
