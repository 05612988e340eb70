/// <summary>
/// Collects one escaped text entry for each new pair of names in Output, records the pair in
/// Symbols and numbers entries from NextId. BuildSource wraps the collected text in a fixed prefix
/// and suffix, or returns null when nothing was registered. GetFlags, GetNumberWithFlags,
/// GetDoubleWithFlag, SetValue and Invoke all map the same integer ids onto these fields and
/// methods. Any id they don't recognise is passed on to the base class.
/// </summary>
class CodeGenerator : DynamicMemberBase
{
    public TextAccumulator Output;
    public DynamicArray<string> Symbols;
    public int NextId;

    public CodeGenerator()
    {
        InitializeFields(this);
    }

    protected static void InitializeFields(CodeGenerator inst)
    {
        // NextId starts at 1, so the first registered pair gets id 1. Static and protected, so
        // subclasses can run the same setup.
        inst.NextId = 1;

        inst.Output = new TextAccumulator();
        inst.Symbols = new DynamicArray<string>();
    }

    public virtual int GetCodeLength()
    {
        var result = this.Output.Builder.Length;
        return result;
    }

    public virtual int RegisterSymbol(string a, string b, string c)
    {
        if (Symbols.Contains(StringOps.Concat(a, b)))
        {
            // The lookup assumes that the i-th entry in Symbols has id i+1. That holds while
            // NextId starts at 1 and only this method adds entries. Example: the first pair gets
            // id 1, and registering it again finds index 0 and returns 1 without writing anything.
            // The third argument is not part of the key, so a repeat with a different c also
            // returns the existing id.
            return Symbols.IndexOf(StringOps.Concat(a, b), default(OptionalValue<int>)) + 1;
        }
        else
        {
            // The entry text is made of fixed decoded pieces around the current NextId, a and b.
            // The optional c segment is appended only when c is non-null, and a closing piece
            // always follows.
            var startElementStr = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356499), StringOps.ToText(NextId)), StringDecoder2.GetString(1579367779)), a), StringDecoder2.GetString(1579367792)), b), StringDecoder2.GetString(1580700880));

            if (c != null)
            {
                startElementStr = StringOps.Concat(startElementStr, StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356535), c), StringDecoder2.GetString(1580700880)));
            }

            startElementStr = StringOps.Concat(startElementStr, StringDecoder2.GetString(1580690398));
            Output.Builder.Append(TextEscaper.DescribeValue(startElementStr));
            Symbols.Add(StringOps.Concat(a, b));
            // The id is used first and incremented afterwards, so the method returns the value
            // NextId had on entry. Example: NextId 4 returns 4 and leaves 5.
            NextId += 1;
            return NextId - 1;
        }
    }

    public virtual string BuildSource()
    {
        var value = null as string;

        // An empty Output gives null rather than a wrapper with nothing inside.
        if (this.GetCodeLength() != 0)
        {
            value = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579362676), StringDecoder2.GetString(1579367683)), StringDecoder2.GetString(1580465861)), StringDecoder2.GetString(1580708027));
            value = StringOps.Concat(value, Output.Builder.ToString());
            value = StringOps.Concat(value, StringDecoder2.GetString(1579367884));
        }

        return value;
    }

    public override double GetDoubleWithFlag(string a, int b, double c, bool d)
    {
        if (b == 1724047732)
        {
            // The double is truncated to int, so 3.9 sets NextId to 3, but the caller still gets
            // back the unchanged 3.9.
            NextId = (int)c;
            return c;
        }

        return base.GetDoubleWithFlag(a, b, c, d);
    }

    public override object SetValue(string a, int b, object c, bool d)
    {
        switch (b)
        {
            case 1191633396:
                // Swapping Symbols alone leaves NextId and Output as they were. Existing-pair ids
                // then come from positions in the new list.
                Symbols = (DynamicArray<string>)DynamicArray<object>.ResolveObject<string>((IDynamicObject)c);
                return c;

            case 1150440699:
                Output = (TextAccumulator)c;
                return c;

            case 1724047732:
                NextId = StringOps.ToInt32(c);
                return c;

            default:
                return base.SetValue(a, b, c, d);
        }
    }

    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        if (b <= 1191633396)
        {
            switch (b)
            {
                case 589990625:
                    // The three method ids return a TargetMethodBinding that carries the same id.
                    // Invoke later dispatches that id to BuildSource, RegisterSymbol or
                    // GetCodeLength. The b <= 1191633396 split only narrows which switch is
                    // searched.
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);

                case 1150440699:
                    return Output;

                case 1191633396:
                    return Symbols;
            }
        }
        else
        {
            switch (b)
            {
                case 1274669614:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1579367924), 1274669614);

                case 1952477098:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1579356419), 1952477098);

                case 1844470867:
                    // 1844470867 exposes the code length as a plain value. 1952477098 exposes it
                    // as an invokable method.
                    return GetCodeLength();

                case 1724047732:
                    return NextId;
            }
        }

        return base.GetFlags(a, b, c, d, e);
    }

    public override double GetNumberWithFlags(string a, int b, bool c, bool d)
    {
        if (b == 1724047732)
        {
            return NextId;
        }
        else if (b == 1844470867)
        {
            return GetCodeLength();
        }

        return base.GetNumberWithFlags(a, b, c, d);
    }

    public override object Invoke(string a, int b, object[] c)
    {
        switch (b)
        {
            case 589990625:
                return BuildSource();

            case 1274669614:
                // The first two arguments are required. A missing third argument is passed to
                // StringOps.ToText as null.
                return RegisterSymbol(StringOps.ToText(c[0]), StringOps.ToText(c[1]), StringOps.ToText(c.Length > 2 ? c[2] : null));

            case 1952477098:
                return GetCodeLength();

            default:
                return base.Invoke(a, b, c);
        }
    }

    public override void SetHandler(DynamicArray<string> a)
    {
        // Four decoded names are appended before the list is passed on to the base implementation.
        a.Add(StringDecoder2.GetString(1579356459));
        a.Add(StringDecoder2.GetString(1579356471));
        a.Add(StringDecoder2.GetString(1580225753));
        a.Add(StringDecoder2.GetString(1579356619));
        base.SetHandler(a);
    }
}
