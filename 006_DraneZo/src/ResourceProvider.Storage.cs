/*
 * Provides a resource scope backed by an XpsResolvedNode store, passing existence checks, lookups,
 * stores and replacements to it. The mutable flag, kept in isRoot, decides whether
 * __n327f39960a582f8beadd0f07 exposes the store or returns XpsValue.ewed. Entry names come from
 * the store's key/value pairs, and Release leaves the store untouched.
 */
using System.Linq;

internal sealed partial class ResourceProvider : XpsScopeBase
{
    #region ResourceProvider()
    public ResourceProvider(XpsScopeContext resources, XpsResolvedNode item, bool mutable)
        : base(resources)
    {
        this.store = item;
        this.isRoot = mutable;
    }
    #endregion

    #region Exists()
    public override bool Exists(string key)
    {
        return this.store.dpvm(key);
    }
    #endregion

    #region TryGetResource ( string refKey, bool normalize, out ResourceEntry key )
    internal override bool TryGetResource(string refKey, bool normalize, out ResourceEntry key)
    {
        if (this.store.dpvm(refKey))
        {
            // Both branches return a new empty ResourceEntry; only the returned bool depends on
            // dpvm.
            key = new ResourceEntry();
            return true;
        }
        key = new ResourceEntry();
        return false;
    }
    #endregion

    #region __n4e474473fade9f48972c2997 (string key, bool normalize, ResourceEntry xpsKey)
    internal override XpsValue __n4e474473fade9f48972c2997(string key, bool normalize, ResourceEntry xpsKey)
    {
        // Passes the same key and normalize flag to OpenResource.
        XpsValue result = OpenResource(key, normalize);
        return result;
    }
    #endregion

    #region StoreResource()
    public override void StoreResource(string key, XpsValue resource, bool autoSetname)
    {
        // autoSetname selects dle.bcpq; otherwise dle.bcpr is used as the wrapper's second
        // argument.
        dle resKeyRes = autoSetname ? new dle(resource, dle.bcpq) : new dle(resource, dle.bcpr);
        store.__ne4b25be2163c657c6f6f7c45(key, resKeyRes);
    }
    #endregion

    #region ReplaceResource()
    public override void ReplaceResource(string key, XpsValue item, bool autoSetname)
    {
        this.store.__nabec389b94e60fece316c614(key, item, autoSetname);
    }
    #endregion

    #region OpenResource()
    public override XpsValue OpenResource(string key, bool normalize)
    {
        dle res = store.dpvj(key);
        if (normalize)
        {
            // With normalize set, a dle.bcny result is reported through XpsDiagnostics.bjbl with
            // adsj and the key, but the value is still built from it.
            if (res == dle.bcny)
                XpsDiagnostics.bjbl(adsj, key);
        }
        // dpvi builds the returned value from the stored entry and this scope.
        return XpsResolvedNode.dpvi(res, this);
    }
    #endregion

    #region HasEntry()
    public override bool HasEntry(string key)
    {
        // The call is made with the flag false.
        return this.store.__n3e7e13cd25b08adca558fe1e(key, false);
    }
    #endregion

    #region __n327f39960a582f8beadd0f07()
    public override XpsValue __n327f39960a582f8beadd0f07()
    {
        if (isRoot)
            return this.store;
        else
            return XpsValue.ewed;
    }
    #endregion

    #region GetEntryNames()
    public override string[] GetEntryNames()
    {
        // A null store gives an empty array; otherwise the keys are returned in the order the
        // store lists its pairs.
        if (store != null)
        {
            var returns = store.__n1565f95459b9319432d2e16b();
            return returns.Select(a => a.Key).ToArray<string>();
        }
        return EmptyArrays.cebc<string>();
    }
    #endregion

    #region Equals (XpsValue cmm)
    public override bool Equals(XpsValue cmm)
    {
        // The result is true only when cmm compares equal to the store itself, not to this
        // provider.
        bool result = this.store == cmm;
        return result;
    }
    #endregion

    #region Release()
    /// <summary>
    /// Release does nothing; the store is not released by this scope.
    /// </summary>
    internal override void Release()
    {
    }
    #endregion
}
