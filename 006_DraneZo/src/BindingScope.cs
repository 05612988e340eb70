/*
 * Exposes the properties of one object table as variable bindings. Lookups, resolves, writes and
 * deletes all go straight to Table. When the scope is built as a with-scope, a name that Table
 * does have can still be hidden. It is hidden when Table holds an object under
 * EntryRegistry.PresetEntry13 whose entry for that name is truthy. Writes and reads report a
 * reference error through Diagnostics2 only when the strict flag is set and the name is missing.
 */
using System.Collections.Generic;

internal sealed class BindingScope : ValueBase2
{
    internal readonly ArgumentNode Table;
    private readonly bool providesThis;
    private readonly bool isWithScope;

    public BindingScope(ExecutionContext context, ArgumentNode table, bool providesThis, bool isWithScope)
      : base(context)
    {
      this.Table = table;
      this.providesThis = providesThis;
      this.isWithScope = isWithScope;
    }

    internal override bool HasBinding(AttributeName2 name)
    {
      PooledString key = new PooledString(name.Text);
      if (!this.ContainsName(key))
        return false;
      // A present name is rejected only when both apply: this is a with-scope, and the name is
      // listed as unscopable.
      return !this.isWithScope || !this.IsUnscopable(key);
    }

    internal override bool HasReference(ValueBase2.ReferenceKey reference)
    {
      if (!this.ContainsName(reference.DisplayName))
        return false;
      return !this.isWithScope || !this.IsUnscopable((Value2) reference.DisplayName);
    }

    private bool ContainsName(Value2 name) => this.Table.HasProperty(name);

    internal override bool TryResolve(
      ValueBase2.ReferenceKey reference,
      bool strict,
      out LayoutFlags2 flags,
      out Value2 value)
    {
      flags = default(LayoutFlags2);
      if (!this.ContainsName(reference.DisplayName))
      {
        value = (Value2) null;
        return false;
      }
      // This is the same hiding rule as HasBinding. A hidden name resolves as absent, so lookup
      // can move on to an outer scope.
      if (this.isWithScope && this.IsUnscopable((Value2) reference.DisplayName))
      {
        value = (Value2) null;
        return false;
      }
      value = this.Table.GetValue((Value2) reference.DisplayName);
      return true;
    }

    /// <summary>
    /// The unscopables entry is read again from Table on every call, so later changes to it take
    /// effect at once. If the entry is missing or is not an ArgumentNode, nothing is hidden.
    /// </summary>
    private bool IsUnscopable(Value2 name)
    {
      ArgumentNode unscopables = this.Table.GetValue((Value2) EntryRegistry.PresetEntry13) as ArgumentNode;
      return unscopables != null && NameFormatter2.IsTruthy(unscopables.GetValue(name));
    }

    internal override void DefineBinding(AttributeName2 name, bool deletable = false)
    {
      // The new binding starts as Undefined. It is configurable only when deletable is true, so
      // only then can DeleteBinding remove it.
      this.Table.DefineProperty((Value2) name.Text, new FlaggedValue(Value2.Undefined, deletable ? Mode5.Configurable : Mode5.NonConfigurable));
    }

    internal override void InitializeBinding(AttributeName2 name, bool value = true)
    {
      // This scope never initializes a binding in place; any call only reports an error.
      Diagnostics2.ReportError(StringTable5.Lookup(-843794654), null);
    }

    internal override void SetBindingValue(AttributeName2 name, Value2 value)
    {
      this.SetMutableBinding(name, value, false);
    }

    internal override void SetMutableBinding(AttributeName2 name, Value2 value, bool strict)
    {
      PooledString key = new PooledString((string) name);
      // The strict check runs before the write, so a strict write to a missing name is reported. A
      // non-strict write simply creates or overwrites the property.
      if (strict && !this.Table.HasProperty(key))
        Diagnostics2.ReferenceError(environment.GetContext(), (string) name);
      this.Table.SetValue((Value2) key, value);
    }

    internal override void SetReferenceBinding(ValueBase2.ReferenceKey reference, Value2 value, bool strict)
    {
      if (strict && !this.Table.HasProperty(reference.DisplayName))
        Diagnostics2.ReferenceError(environment.GetContext(), (string) reference.Name);
      this.Table.SetValue((Value2) reference.DisplayName, value);
    }

    internal override Value2 GetBindingValue(AttributeName2 name, bool strict)
    {
      Value2 value;
      // A missing name in non-strict mode raises nothing, and the method returns whatever
      // TryGetValue set as its out value.
      if (!this.Table.TryGetValue((Value2) name.Text, out value) && strict)
        Diagnostics2.ReferenceError(environment.GetContext(), name.Text);
      return value;
    }

    internal override bool DeleteBinding(AttributeName2 name)
    {
      return this.Table.DeleteProperty((Value2) name.Text);
    }

    internal override bool HasThisBinding() => false;

    internal override bool HasSuperBase() => false;

    internal override Value2 WithBaseObject()
    {
      // Only a with-scope exposes Table as the base object; any other scope returns Undefined.
      return !this.isWithScope ? Value2.Undefined : (Value2) this.Table;
    }

    internal override bool HasEntries()
    {
      // A null property collection counts as empty, the same as a count of zero.
      return this.Table.Properties != null && this.Table.Properties.GetCount() > 0;
    }

    internal override string[] GetBindingNames()
    {
      if ((object) this.Table != null)
      {
        List<string> stringList = new List<string>(this.Table.Properties != null ? this.Table.Properties.GetCount() : 0);
        foreach (KeyValuePair<Value2, FlaggedValue> keyValuePair in this.Table.GetEntries())
          stringList.Add(keyValuePair.Key.ToString());
        return stringList.ToArray();
      }
      return new string[0];
    }

    /// <summary>
    /// Equality is reference identity against the table itself, so a scope compares equal to its
    /// own Table object.
    /// </summary>
    public override bool Equals(Value2 other) => (object) this.Table == (object) other;
}
