/// <summary>
/// Accumulates formatted entries in a text buffer, numbering them from 1, and wraps the buffer in a
/// fixed head and tail when BuildScript is called. Registered keeps a composite key for each
/// key/value pair, so AddEntry returns a result for an already seen pair instead of appending it
/// again. The overrides expose the three fields and three methods to a name-and-id based accessor.
/// Known ids select a field, a call or an accessor object, and any other id falls through to the
/// base class.
/// </summary>
internal class ScriptBuilder : MemberAccessor
{
    public TextBuilderWrapper Output;
    public ElementList3<string> Registered;
    public int NextIndex;

    public ScriptBuilder() => ScriptBuilder.InitializeFields(this);

    /// <summary>
    /// This setup replaces any existing buffer and registry, so calling it again discards earlier
    /// entries and restarts numbering at 1.
    /// </summary>
    protected static void InitializeFields(ScriptBuilder target)
    {
        target.NextIndex = 1;
        target.Output = new TextBuilderWrapper();
        target.Registered = new ElementList3<string>();
    }

    public virtual int GetBufferLength() => this.Output.Builder.Length;

    public virtual int AddEntry(
      string key,
      string value,
      string extra)
    {
        // For a pair already registered, nothing is appended; the value looked up for its key plus
        // one is returned.
        if (Registered.evju(EntryKey(key, value)))
            return Registered.evjh(EntryKey(key, value), default(Tolerance<int>)) + 1;
        // The entry text is a string-table prefix, the current NextIndex, then the key and the
        // value each after its own separator, closed by a terminator.
        string str = ValueConverter2.cqab(
            ValueConverter2.cqab(
                ValueConverter2.cqab(
                    ValueConverter2.cqab(
                        ValueConverter2.cqab(
                            ValueConverter2.cqab(StringTable5.Lookup(-843936469), ValueConverter2.cpzx((object)NextIndex)),
                            StringTable5.Lookup(-843945669)),
                        key),
                    StringTable5.Lookup(-843945524)),
                value),
            StringTable5.Lookup(-844745277));
        // A null extra adds nothing; otherwise it follows its own prefix and ends with the same
        // terminator.
        if (extra != null)
            str = ValueConverter2.cqab(str, ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843936305), extra), StringTable5.Lookup(-844745277)));
        string text = ValueConverter2.cqab(str, StringTable5.Lookup(-844706391));
        Output.Builder.Append(ObjectFormatter.ggpu(text));
        // The pair is registered only after its text is appended, so both steps and the counter
        // advance together on success.
        Registered.Add(EntryKey(key, value));
        NextIndex++;
        // Returns the number just used: the first new entry returns 1 and leaves NextIndex at 2.
        return NextIndex - 1;
    }

    private static string EntryKey(string key, string value)
    {
        // The key length is prefixed so different splits of the same characters stay distinct: key
        // "ab" with value "c" gives "2:abc", while key "a" with value "bc" gives "1:abc".
        string k = ValueConverter2.cqab(key, "");
        return ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cpzx((object)k.Length), ":"), ValueConverter2.cqab(k, value));
    }

    public virtual string BuildScript()
    {
        // An empty buffer yields null rather than a head and tail with nothing between them.
        if (this.GetBufferLength() == 0)
            return null;
        string head = ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843946560), StringTable5.Lookup(-843945509)), StringTable5.Lookup(-845000083)), StringTable5.Lookup(-844754352));
        return ValueConverter2.cqab(ValueConverter2.cqab(head, this.Output.Builder.ToString()), StringTable5.Lookup(-843945592));
    }

    public override double SetNumberField(
      string name,
      int id,
      double value,
      bool strict)
    {
        // Only NextIndex is settable as a number, and the cast truncates toward zero, so 3.9
        // becomes 3.
        if (id == 1724047732)
        {
            this.NextIndex = (int)value;
            return value;
        }
        return base.SetNumberField(name, id, value, strict);
    }

    public override object __nccbf0bf152ed9c36c4ffae95(
      string name,
      int id,
      object value,
      bool strict)
    {
        switch (id)
        {
            case 1150440699:
                // Each cast throws if the value has a different type.
                this.Output = (TextBuilderWrapper)value;
                return value;
            case 1191633396:
                this.Registered = (ElementList3<string>)ElementList3<object>.Unwrap<string>((IAttributeMap2)value);
                return value;
            case 1724047732:
                this.NextIndex = ValueConverter2.cpzl(value);
                return value;
            default:
                return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, strict);
        }
    }

    public override object GetField(
      string name,
      int id,
      bool direct,
      bool inherited,
      bool strict)
    {
        switch (id)
        {
            // Method ids return a PropertyAccessor bound to this instance and id rather than a
            // value; InvokeMethod dispatches the same three ids.
            case 589990625:
                return new PropertyAccessor(this, StringTable5.Lookup(-843715587), 589990625);
            case 1150440699:
                return this.Output;
            case 1191633396:
                return this.Registered;
            case 1274669614:
                return new PropertyAccessor(this, StringTable5.Lookup(-843945408), 1274669614);
            case 1724047732:
                return this.NextIndex;
            case 1844470867:
                return this.GetBufferLength();
            case 1952477098:
                return new PropertyAccessor(this, StringTable5.Lookup(-843936293), 1952477098);
            default:
                return base.GetField(name, id, direct, inherited, strict);
        }
    }

    public override double GetNumberField(
      string name,
      int id,
      bool direct,
      bool strict)
    {
        switch (id)
        {
            case 1724047732:
                return (double)this.NextIndex;
            case 1844470867:
                return (double)this.GetBufferLength();
            default:
                return base.GetNumberField(name, id, direct, strict);
        }
    }

    public override object InvokeMethod(
      string name,
      int id,
      object[] args)
    {
        switch (id)
        {
            case 589990625:
                return this.BuildScript();
            case 1274669614:
                // args[2] is read only when present; otherwise null goes through the converter.
                return this.AddEntry(ValueConverter2.cpzx(args[0]), ValueConverter2.cpzx(args[1]), ValueConverter2.cpzx(args.Length > 2 ? args[2] : null));
            case 1952477098:
                return this.GetBufferLength();
            default:
                return base.InvokeMethod(name, id, args);
        }
    }

    public override void ListProperties(ElementList3<string> names)
    {
        // Four names are listed ahead of the base class's names.
        names.Add(StringTable5.Lookup(-843936269));
        names.Add(StringTable5.Lookup(-843936369));
        names.Add(StringTable5.Lookup(-845027246));
        names.Add(StringTable5.Lookup(-843936365));
        base.ListProperties(names);
    }
}
