/*
 * Keeps named avz entries for an xxe scope. The most recently set key has a fast-path cache, and
 * one nine-character special key has a slot of its own. A lone entry lives only in the
 * _currentKey/_currentEntry cache. The _entries dictionary is created when a second distinct key
 * is set, and every later set writes to both. Reads through GetEntry or TryResolveEntry mark the
 * special slot as used in _nullEntryFlag, and CommitPending later acts on that flag.
 */
using System;

internal sealed partial class lto : xxe
{
    public lto(muw context)
      : base(context)
    {
      this._nullEntry = new avz();
      this._nullEntryFlag = new bool?(false);
    }

    private void SetEntry(string key, avz value)
    {
      // Before the cache moves to a new key, the old entry goes into the dictionary so it stays
      // reachable. Example: set A, then B: A moves into the new dictionary, and B is cached and
      // stored there too.
      if (this._hasCurrent && this._currentKey != key)
      {
        if (this._entries == null)
          this._entries = new lxp<avz>();
        this._entries[this._currentKey] = this._currentEntry;
      }
      this._hasCurrent = true;
      this._currentKey = key;
      this._currentEntry = value;
      if (this._entries == null)
        return;
      this._entries[key] = value;
    }

    private avz GetEntry(string key)
    {
      if (this._hasCurrent && this._currentKey == key)
        return this._currentEntry;
      // The length test is a cheap filter before the string comparison; reading the special key
      // records its use in _nullEntryFlag.
      if (key.Length == 9 && key == kgl.cqek(-2017959720))
      {
        this._nullEntryFlag = new bool?(true);
        return this._nullEntry;
      }
      return this._entries[key];
    }

    private bool ContainsKey(string key)
    {
      if (key.Length == 9 && key == kgl.cqek(-2017959720))
        return this._nullEntry.akcc != null;
      return this._hasCurrent && key == this._currentKey || this._entries != null && this._entries.cysd(key);
    }

    private void RemoveEntry(string key)
    {
      // Removing the cached key empties the cache; any dictionary copy is removed below as well.
      if (this._hasCurrent && key == this._currentKey)
      {
        this._hasCurrent = false;
        this._currentKey = (string) null;
        this._currentEntry = new avz();
      }
      if (key == kgl.cqek(-2017959720))
      {
        this._nullEntry.akcc = null;
      }
      else
      {
        if (this._entries == null)
          return;
        this._entries.cysg(key);
      }
    }

    private bool TryGetEntry(string key, out avz value)
    {
      value = new avz();
      if (this._hasCurrent && this._currentKey == key)
      {
        value = this._currentEntry;
        return true;
      }
      return this._entries != null && this._entries.cysf(key, out value);
    }

    /// <summary>Determines whether the internal state contains entry by the specified key</summary>
    /// <param name="key">The key.</param>
    /// <returns />
    public override bool HasValue(string key)
    {
      return this.ContainsKey(key);
    }

    /// <summary>Determines whether the internal state contains entry by the specified key</summary>
    /// <param name="key">The key.</param>
    /// <param name="defaultValueSet">if set to <c>true</c> [default value set].</param>
    /// <param name="value">The value.</param>
    /// <returns />
    internal override bool TryResolveEntry(string key, bool defaultValueSet, out avz value)
    {
      // Unlike GetEntry, this returns the special slot only when it holds a value, and a miss
      // returns false instead of indexing the dictionary.
      if (this._hasCurrent && this._currentKey == key)
      {
        value = this._currentEntry;
        return true;
      }
      if (key.Length == 9 && key == kgl.cqek(-2017959720) && this._nullEntry.akcc != null)
      {
        this._nullEntryFlag = new bool?(true);
        value = this._nullEntry;
        return true;
      }
      if (this._entries != null)
        return this._entries.cysf(key, out value);
      value = new avz();
      return false;
    }

    public override void DefineValue(string key, glo value, bool emptyCheck)
    {
      this.SetEntry(key, new avz(value, emptyCheck, true));
    }

    public override void AssignValue(string key, glo value, bool emptyCheck)
    {
      avz entry = this.GetEntry(key);
      // Only an entry with akce set takes the value; otherwise the write is dropped, and it is
      // reported through rnu.eeyy when emptyCheck is true.
      if (entry.akce)
      {
        entry.akcc = value;
      }
      else
      {
        if (!emptyCheck)
          return;
        rnu.eeyy(this.fvol, kgl.cqek(-2019165162));
      }
    }

    public override glo GetValue(string key, bool emptyCheck)
    {
      avz entry = this.GetEntry(key);
      return this.ResolveValue(key, emptyCheck, entry);
    }

    internal override glo ResolveValue(string key, bool emptyCheck, avz entry)
    {
      return this.ReadEntryValue(emptyCheck, entry);
    }

    private glo ReadEntryValue(bool emptyCheck, avz entry)
    {
      // An entry without akce whose value is Undefined has nothing to read: with emptyCheck this
      // throws qxx, otherwise glo.bwfd is returned.
      if (!entry.akce && entry.akcc.bwff == bti.Undefined)
      {
        if (emptyCheck)
          this.ThrowCannotGetValue();
        return glo.bwfd;
      }
      return entry.akcc;
    }

    private void ThrowCannotGetValue()
    {
      throw new qxx(this.fvol.ddit(), kgl.cqek(-2019165140));
    }

    public override bool ClearValue(string key)
    {
      avz entry = this.GetEntry(key);
      // A null value means there is nothing to clear and counts as success; an entry without akcd
      // refuses removal.
      if (entry.akcc == null)
        return true;
      if (!entry.akcd)
        return false;
      this.RemoveEntry(key);
      return true;
    }

    public override glo GetDefaultValue()
    {
      return glo.bwfd;
    }

    internal void Initialize(umq owner, glo[] results, nr appearance, vmx context)
    {
      yhi<ayz> actions = context.__nbf626ab14776e3378326f32c();
      // This is computed before any change, so it tells cxwt whether the store was empty when
      // Initialize began.
      bool flag = this._entries == null && !this._hasCurrent;
      // The appearance fills the special slot only when the slot is empty and the owner is not an
      // flv.
      if (this._nullEntry.akcc == null && !(owner is flv))
        this._nullEntry = new avz(appearance, false, true);
      for (int index = 0; index < actions.Count; ++index)
        this.cxwt(actions[index], results, index, flag);
    }

    private void SetOrUpdateEntry(string key, glo value, bool overwrite)
    {
      avz entry;
      // With overwrite set, or for a new key, a fresh entry replaces the old one; the special key
      // goes to its own slot, not the cache.
      if (overwrite || !this.TryGetEntry(key, out entry))
      {
        avz entry1 = new avz(value, false, true);
        if (key.Length == 9)
        {
          if (key == kgl.cqek(-2017959720))
          {
            this._nullEntry = entry1;
            return;
          }
        }
        this.SetEntry(key, entry1);
        return;
      }
      if (entry.akce)
      {
        this.GetEntry(key).akcc = value;
        return;
      }
      rnu.eeyy(this.fvol, kgl.cqek(-2019165162));
    }

    internal void RegisterVariables(ref yhi<vok> annotations)
    {
      for (int index = 0; index < annotations.Count; ++index)
      {
        vok annotation = annotations[index];
        for (int itemIndex = 0; itemIndex < annotation.fbar.Count; ++itemIndex)
        {
          tzz variable = annotation.fbar[itemIndex].byzg as tzz;
          if (variable != null)
          {
            string name = variable.etjy;
            // Names already present keep their entries; new names start with glo.bwfd.
            if (!this.ContainsKey(name))
            {
              avz entry = new avz(glo.bwfd, false, true);
              this.SetEntry(name, entry);
            }
          }
        }
      }
    }

    internal static glo ResolveIndexedValue(vmx context, glo currentValue, int actionIndex)
    {
      // currentValue comes back unchanged unless it passes bwfh, the context exists, the index is
      // below the action count and that action is a pid whose dpwz is an mpu.
      if (currentValue.bwfh() && context != null && actionIndex < context.__nbf626ab14776e3378326f32c().Count)
      {
        pid action = context.__nbf626ab14776e3378326f32c()[actionIndex] as pid;
        if (action != null)
        {
          mpu dictionary = action.dpwz as mpu;
          if (dictionary != null)
            return qfr.dvmo(dictionary);
        }
      }
      return currentValue;
    }

    internal override void CommitPending()
    {
      nr appearance = this._nullEntry.akcc as nr;
      if (appearance == null)
        return;
      if (!appearance.acmc)
      {
        bool? flag = this._nullEntryFlag;
        // This holds only when the flag is false, not null: an unread special slot whose acmc is
        // unset goes to ddfp.eosi and is cleared.
        if (!flag.GetValueOrDefault() & flag.HasValue)
        {
          this.fvol.ddfp.eosi(appearance);
          this._nullEntry = new avz();
          return;
        }
      }
      // When the flag has a value and aclz is non-empty, acmi runs and the flag resets to null.
      if (!this._nullEntryFlag.HasValue || appearance.aclz.Length == 0)
        return;
      appearance.acmi();
      this._nullEntryFlag = new bool?();
    }

    private glo EvaluateInScope(ybq evaluator)
    {
      yik option = this.fvol.ddix().ehcj;
      yik scope = yik.fxxo(this.fvol, option);
      this.fvol.ddjm(scope, scope, this.fvol.ddix().ehcl);
      glo result = evaluator.__n4561d9faf848a0c8cee570cb();
      this.fvol.ddjo();
      return result;
    }

    private sealed partial class IndexedWriter : pyz
    {
      public IndexedWriter(muw context, lpy writer, fuo source, int count)
        : base(context, source, 0)
      {
        // Starting at -1 makes the first WriteNext write index 0, and lets FinishWriting detect
        // that nothing was written.
        _index = -1L;
        _writer = writer;
        _count = count;
      }

      protected override void WriteNext(glo[] args, glo item)
      {
        ++this._index;
        glo value = this.dtyi(item);
        this._writer.cxbn((uint) this._index, value, false);
      }

      protected override bool HasMore() => this._index < this._count;

      protected override void FinishWriting()
      {
        if (this._index < 0L)
          return;
        this._writer.cxbo((uint) this._index);
        this.dtyh();
      }
    }
}
