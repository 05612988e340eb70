/*
 * Broad contract for a named, styled object. It loads and resolves names, registers mut entries,
 * and sets flags such as enabled, visible, locked, hidden, read-only, active and open. It also
 * holds oyb items and a timestamp and exposes an owner and a parent.
 */
using System;
using System.Collections.Generic;

interface IDocumentOptions
{
    
    /// <summary>
    /// Takes its string by ref, so an implementation may rewrite the caller's variable while it
    /// builds the returned list.
    /// </summary>
    List<string> LoadNames(ref string p0, aavn.aavq p1);
    
    void SetNames(List<string> p0);
    
    string Resolve(string p0, string p1);

    void Reset();

    void Register(string p0, mut p1);
    
    string Lookup(string p0, string p1);
    
    string Replace(string p0, string p1);
    
    string GetName();
    
    void SetName(string p0);
    
    ykb GetStyle();
    
    void SetStyle(ykb p0);
    
    bool IsEnabled();
    
    void SetEnabled(bool p0);
    
    /// <summary>
    /// SetVisible, SetHidden and SetReadOnly have no matching getter here, unlike enabled, locked,
    /// active and open.
    /// </summary>
    void SetVisible(bool p0);
    
    bool IsLocked();
    
    void SetLocked(bool p0);
    
    void SetHidden(bool p0);
    
    void SetReadOnly(bool p0);
    
    void SetOptions(ecy p0);
    
    void Apply();
    
    System.Collections.Generic.IList<oyb> GetItems();
    
    void AddItem(oyb p0);
    
    string GetDescription();
    
    jqj GetOwner();
    
    void SetValues(string p0, List<string> p1);
    
    bool IsActive();
    
    void SetActive(bool p0);
    
    bool IsOpen();
    
    void SetOpen(bool p0);
    
    DateTime GetTimestamp();
    
    void SetTimestamp(DateTime p0);

    dts GetParent();
}
