/*
 * A binding layer that puts a local SettingsStore in front of a root object. Lookups, writes and
 * removals check the local store first and reach the root only when the key is not found there.
 * The root is accessed through its Operators2 view when it is one, and through its own methods
 * otherwise. Keys registered or added on the root are recorded in trackedKeys, and a successful
 * removal from the root drops them again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class OverlayStore : Binding3
{
  internal readonly ResultValue2 root;
  private readonly Operators2 operatorRoot;
  internal readonly SettingsStore localStore;
  /// <summary>
  /// Holds the names passed to RegisterEntry or AddEntry; IsTracked reads this set.
  /// </summary>
  private readonly HashSet<string> trackedKeys;

  public OverlayStore(EvaluationContext2 owner, ResultValue2 doc)
    : base(owner)
  {
    this.trackedKeys = new HashSet<string>();
    this.root = doc;
    // This is null when the root is not an Operators2, and many methods below branch on that.
    this.operatorRoot = doc as Operators2;
    this.localStore = new SettingsStore(owner, false);
  }

  public ResultValue2 GetRoot() => this.root;

  public override bool HasEntry(string key)
  {
    // Local entries take priority. Otherwise the root answers, either by a StringValue or by a
    // SymbolKey, depending on whether operatorRoot is set.
    return this.localStore.Contains(key) ? this.localStore.Contains(key) : (this.operatorRoot == null ? this.root.__nb9d8c44b5985f5ff5301286a((ScriptValue) new StringValue(key)) : this.operatorRoot.gqsz((SymbolKey) key));
  }

  internal override bool HasEntry(Binding3.BindingName key)
  {
    // This is the same order as the string overload, but it uses the name's dinj or dini form
    // instead of building a key.
    return this.localStore.Contains(key) ? this.localStore.Contains(key) : (this.operatorRoot == null ? this.root.__nb9d8c44b5985f5ff5301286a(key.dinj) : this.operatorRoot.gqsz(key.dini));
  }

  internal override bool TryGetEntry(
    Binding3.BindingName key,
    bool inheritance,
    out Declaration desc,
    out ScriptValue res)
  {
    if (this.localStore.TryGetValue(key, inheritance, out desc, out res))
      return true;
    // After a local miss, desc and res are reset before the root is tried.
    desc = default (Declaration);
    res = (ScriptValue) null;
    ValueWrapper2 res1;
    // A wrapper that is found but equal to dfyt counts as absent.
    if (this.root.doqx.gjal.cgcx(key.dini, out res1) && res1 != ValueWrapper2.dfyt)
    {
      res = ResultValue2.dorr(res1, (ScriptValue) this.root);
      return true;
    }
    // The fallback is consulted only when root.doqz is set.
    return this.root.doqz != null && this.TryGetFallback(key, out res);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private bool TryGetFallback(Binding3.BindingName key, out ScriptValue res)
  {
    res = (ScriptValue) null;
    ValueWrapper2 obj = this.root.doqz.__n7fc08a53332084c7b82fef58(key.dinj);
    // A dfyt result means no value: false is returned and res stays null.
    if (obj == ValueWrapper2.dfyt)
      return false;
    res = ResultValue2.dorr(obj, (ScriptValue) this.root);
    return true;
  }

  public override void SetEntry(string key, bool updatePres = false)
  {
    // A duplicate key is reported, but the declaration still goes ahead afterwards.
    if (this.localStore.Contains(key))
      this.ReportDuplicate(key);
    this.localStore.DeclareRequired(key, updatePres);
  }

  public override void SetEntryUnchecked(string key, bool updateDoc = true)
  {
    // As in SetEntry, a duplicate is reported and the optional declaration is still made.
    if (this.localStore.Contains(key))
      this.ReportDuplicate(key);
    this.localStore.DeclareOptional(key, updateDoc);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void ReportDuplicate(string key)
  {
    ErrorReporter.bvpl(LogContext.fvnw(), key + StringTable2.GetString2(2121095497));
  }

  public override void AssignEntry(string key, ScriptValue val)
  {
    if (this.localStore.Contains(key))
    {
      this.localStore.UpdateValue(key, val);
    }
    else
    {
      // A key that is neither local nor backed by doqx is silently ignored.
      if (this.root.doqx == null)
        return;
      this.root.doqx[(SymbolKey) key].dfzj(val);
    }
  }

  public override void DefineEntry(string key, ScriptValue val, bool sync)
  {
    if (this.localStore.Contains(key))
    {
      this.localStore.Set(key, val, sync);
    }
    else
    {
      if (this.operatorRoot != null)
      {
        // An error is reported only when gqte returns false and sync is true. Either way, the
        // plain root path in SetOnRoot is skipped.
        if (!this.operatorRoot.gqte((SymbolKey) key, val) & sync)
          ErrorReporter.bvpl(LogContext.fvnw(), (string) null);
        return;
      }
      this.SetOnRoot(key, val, sync);
    }
  }

  internal override void DefineEntry(Binding3.BindingName key, ScriptValue val, bool sync)
  {
    if (this.localStore.Contains(key))
    {
      this.localStore.Set(key, val, sync);
    }
    else
    {
      if (this.operatorRoot != null)
      {
        if (!this.operatorRoot.gqte(key.dini, val) & sync)
          ErrorReporter.bvpl(LogContext.fvnw(), (string) null);
        return;
      }
      // The plain root path uses the name's ejbc string form.
      this.SetOnRoot(key.dini.ejbc, val, sync);
    }
  }

  private void SetOnRoot(string key, ScriptValue val, bool sync)
  {
    StringValue name = new StringValue(key);
    // With sync set, writing a key the root does not already have reports an error through bvpj,
    // but the dorv write below still runs.
    if (sync && !this.root.__nb9d8c44b5985f5ff5301286a((ScriptValue) name))
      ErrorReporter.bvpj(LogContext.fvnw(), key);
    this.root.dorv((ScriptValue) name, val);
  }

  public override ScriptValue GetEntry(string key, bool inheritance)
  {
    if (this.localStore.Contains(key))
      return this.localStore.Get(key, inheritance);
    ValueWrapper2 res = ValueWrapper2.dfyt;
    if (this.operatorRoot != null)
    {
      // If doqx is null, gjao is not called and res keeps dfyt. If gjao returns false, anything it
      // wrote to res is replaced with dfyt.
      if (this.operatorRoot.doqx?.gjao((SymbolKey) key, out res) == false)
        res = ValueWrapper2.dfyt;
    }
    else
      res = this.root.dort((ScriptValue) key);
    // A missing key is reported only for inheritance lookups. Without inheritance, dfyt is passed
    // to dorr as it is.
    if (inheritance && res == ValueWrapper2.dfyt)
      ErrorReporter.bvpj(LogContext.fvnw(), key);
    return ResultValue2.dorr(res, (ScriptValue) this.root);
  }

  internal override bool TryGetEntry(string key, bool inheritance, out ScriptValue val)
  {
    if (this.localStore.Contains(key))
      return this.localStore.TryGet(key, inheritance, out val);
    ValueWrapper2 res = ValueWrapper2.dfyt;
    if (this.operatorRoot != null)
    {
      if (this.operatorRoot.doqx?.gjao((SymbolKey) key, out res) == false)
        res = ValueWrapper2.dfyt;
    }
    else
      res = this.root.dort((ScriptValue) key);
    // Unlike GetEntry, a missing key under inheritance returns false instead of reporting an
    // error. Without inheritance the method still returns true.
    if (inheritance && res == ValueWrapper2.dfyt)
    {
      val = (ScriptValue) null;
      return false;
    }
    val = ResultValue2.dorr(res, (ScriptValue) this.root);
    return true;
  }

  public override bool RemoveEntry(string key)
  {
    if (this.localStore.Contains(key))
      return this.localStore.Remove(key);
    // Root removal is attempted only when dorq holds for the key. A key found in neither place
    // returns true.
    if (this.root.dorq((ScriptValue) key))
    {
      bool removed = this.root.__n4447a0c0f8dbf129bab9f354((ScriptValue) key);
      // trackedKeys changes only when a root removal succeeds; local removals leave it as it is.
      if (removed)
        this.trackedKeys.Remove(key);
      return removed;
    }
    return true;
  }

  public override bool __n7ecd7664461702e00acba06c() => true;

  public override bool IsSealed() => false;

  public override ScriptValue GetDefaultValue() => ScriptValue.Undefined;

  public override ScriptValue GetRootValue() => (ScriptValue) this.root;

  public bool IsTracked(string key) => this.trackedKeys.Contains(key);

  public bool HasLocalEntry(string key) => this.localStore.Contains(key);

  public bool HasNonEmptyValue(string key)
  {
    if (this.operatorRoot != null)
    {
      ValueWrapper2 res = (ValueWrapper2) null;
      bool? nullable = this.operatorRoot.doqx?.gjao((SymbolKey) key, out res);
      // When the operator view finds the key, its wrapper decides the result, and a null wrapper
      // counts as empty. Otherwise the root is queried directly.
      if (nullable.HasValue && nullable.GetValueOrDefault())
        return res != null && !res.dfze();
    }
    ValueWrapper2 value = this.root.__n7fc08a53332084c7b82fef58((ScriptValue) key);
    return value != ValueWrapper2.dfyt && !value.dfze();
  }

  public bool IsAvailable(string key)
  {
    // Returns true when doqx holds the key. It also returns true, for any key, whenever the root's
    // parameterless check passes.
    return this.root.doqx != null && this.root.doqx.gjau((SymbolKey) key) || this.root.__nef82b0dff636b7237a31c1dc();
  }

  public bool IsValid(string key)
  {
    if (this.root.doqx.gjao((SymbolKey) key, out ValueWrapper2 res) && res != ValueWrapper2.dfyt)
    {
      // A present entry is valid if dfze holds, or if dfzo, dfza and dfyw all hold. An absent
      // entry is valid only when the root's parameterless check passes.
      if (res.dfze() || res.dfzo() && res.dfza() && res.dfyw())
        return true;
    }
    else if (this.root.__nef82b0dff636b7237a31c1dc())
      return true;
    return false;
  }

  public void RegisterEntry(string key, bool defaultAccess)
  {
    SymbolKey symbolKey = (SymbolKey) key;
    // An Undefined placeholder is created only when doqx exists, lacks the key and the root's
    // check passes. Its kind is 533 or 549 depending on defaultAccess, and the key is tracked in
    // every case.
    if (this.root.doqx != null && !this.root.doqx.gjau(symbolKey) && this.root.__nef82b0dff636b7237a31c1dc())
      this.root.doqx[symbolKey] = new ValueWrapper2(ScriptValue.Undefined, (ValueKind2) (defaultAccess ? 533 : 549));
    this.trackedKeys.Add(key);
  }

  public void AddEntry(string key, ScriptValue value, bool externalized)
  {
    StringValue name = new StringValue(key);
    ValueWrapper2 res1 = this.root.__n7fc08a53332084c7b82fef58((ScriptValue) name);
    ValueWrapper2 security;
    // A missing or dfze entry gets a new wrapper built from the flags, with externalized last. An
    // existing entry gets kind 0.
    if (res1 == ValueWrapper2.dfyt || res1.dfze())
      security = new ValueWrapper2(value, new bool?(true), new bool?(true), new bool?(externalized));
    else
      security = new ValueWrapper2(value, (ValueKind2) 0);
    // The wrapper is stored with dory before the value is written through dorv.
    this.root.dory((ScriptValue) name, security);
    this.root.dorv((ScriptValue) name, value, false);
    this.trackedKeys.Add(key);
  }

  internal override string[] GetKeys()
  {
    // The capacity comes from doqx.gjar, else from the local store's foka.gjar, else 0. It only
    // presizes the list.
    List<string> stringList = new List<string>(this.root.doqx?.gjar() ?? this.localStore.foka?.gjar() ?? 0);
    foreach (KeyValuePair<ScriptValue, ValueWrapper2> keyValuePair in this.root.__nc9f8f04f5af69c506d042335())
      stringList.Add(keyValuePair.Key.ToString());
    // Local keys are appended after root keys without deduplication, so a key present in both
    // appears twice.
    foreach (string key in this.localStore.GetKeys())
      stringList.Add(key);
    return stringList.ToArray();
  }

  public override bool Equals(ScriptValue ctx)
  {
    // Equality is by reference only.
    return ReferenceEquals(this, ctx);
  }
}
