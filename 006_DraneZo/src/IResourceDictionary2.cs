/*
 * Adds eleven IVectorMetrics slots, primary through undenary, each with a getter and a setter, to
 * the attribute-set and mutable-dictionary contracts. The slots are separate named accessors, not
 * indexed entries, so code that picks a slot by position has to map that position to the right
 * pair of methods itself.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IResourceDictionary2 : IAttributeSet, IMutableDictionary, IPdfNode, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable
{
    IVectorMetrics GetPrimary();

    void SetPrimary(IVectorMetrics value);

    IVectorMetrics GetSecondary();

    void SetSecondary(IVectorMetrics value);

    IVectorMetrics GetTertiary();

    void SetTertiary(IVectorMetrics value);

    IVectorMetrics GetQuaternary();

    void SetQuaternary(IVectorMetrics value);

    IVectorMetrics GetQuinary();

    void SetQuinary(IVectorMetrics value);

    IVectorMetrics GetSenary();

    void SetSenary(IVectorMetrics value);

    IVectorMetrics GetSeptenary();

    void SetSeptenary(IVectorMetrics value);

    IVectorMetrics GetOctonary();

    void SetOctonary(IVectorMetrics value);

    IVectorMetrics GetNonary();

    void SetNonary(IVectorMetrics value);

    IVectorMetrics GetDenary();

    void SetDenary(IVectorMetrics value);

    IVectorMetrics GetUndenary();

    void SetUndenary(IVectorMetrics value);
}
