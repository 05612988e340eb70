internal partial class ScopedLogger : IContentWriter2
{
    /// <summary>
    /// Label of the child scope opened by OpenScope and not yet passed to Close2; null when no
    /// child is open.
    /// </summary>
    private string openScope;

    protected internal LineWriter writer;

    /// <summary>
    /// Set by the constructor and cleared by Close3. Writes made after that still happen, but each
    /// one first prints a warning to standard error.
    /// </summary>
    private bool isOpen;

    private Command command;

    protected internal ConstantPool constantPool;

    internal ScopedLogger(ConstantPool pool, LineWriter lineWriter, Command owner)
    {
        // The constructor writes an opening line and then calls PjVQuNDCqHXqX5EN0za on the writer,
        // so creating a logger already produces output.
        constantPool = pool;
        command = owner;
        writer = lineWriter;
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-845039321));
        writer.PjVQuNDCqHXqX5EN0za();
        isOpen = true;
    }

    internal virtual void Close3()
    {
        // A child scope that is still recorded only triggers a warning; closing goes ahead.
        if (openScope != null)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039315) + openScope + StringTable5.Lookup(-845039164));
        }
        // Calls u21gSWJ8eughmTsC8ndB0SfgB before writing the closing line, the opposite order of
        // the constructor, which writes first and calls second. It then notifies the owning
        // command if one was given.
        writer.u21gSWJ8eughmTsC8ndB0SfgB();
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-845089176));
        if (command != null)
        {
            command.__n8f956fd13aad9ef34bab0263();
        }
        isOpen = false;
    }

    /// <summary>
    /// Each scalar Write emits one line: the prefix at -844751364, the name, a joining text, then
    /// the value. This overload escapes the value with PdfSerializer.EscapeString and places it
    /// between -845040785 and -844758521; the other overloads use -844756260 as the joiner and add
    /// nothing after the value.
    /// </summary>
    public virtual void Write(string name, string value)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845040785) + PdfSerializer.EscapeString(value) + StringTable5.Lookup(-844758521));
    }

    /// <summary>
    /// Escapes the value like Write(string, string) but uses the shared -844756260 joiner and no
    /// trailing text.
    /// </summary>
    public virtual void WriteLiteral(string name, string value)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-844756260) + PdfSerializer.EscapeString(value));
    }

    public virtual void Write(string name, AttributeValue value)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        // value must not be null, because ToString is called on it directly.
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-844756260) + value.ToString());
    }

    public virtual void Write(string name, int value)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-844756260) + value);
    }

    public virtual void Write(string name, double value)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        // Doubles go through PdfSerializer.FormatNumber rather than the default ToString.
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-844756260) + PdfSerializer.FormatNumber(value));
    }

    public virtual void Write(string name, bool value)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        // true and false map to two different lookup texts.
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-844756260) + (value ? StringTable5.Lookup(-844711448) : StringTable5.Lookup(-844729282)));
    }

    public virtual void Write(string name, ParsedRecord value)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        // A null record prints the same null text that CollectionFormatter uses.
        string text = StringTable5.Lookup(-844753787);
        if (value != null)
        {
            text = value.ToString();
        }
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-844756260) + text);
    }

    public virtual void Write(string name)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        // Writes the name and the joiner with no value after them.
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-844756260));
    }

    public virtual void Write(string name, System.DateTime value)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-844756260) + PdfSerializer.FormatDate(value));
    }

    public virtual void Write(string name, object[] values)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        // Array writes build one line in pieces: k0IRmrjzFA05jSiHhq3VEjhH starts it with the
        // prefix, the name and -845041675, JMVa4YeXb7ekC appends each piece, and
        // b956yzzBe5ISD0hjzTP8rl ends it. For example, {4, 7} gives 4, the joiner, 7, then
        // -844753667, and an empty array gives only the opening and closing text.
        writer.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845041675));
        // values must not be null, and for object[] no element may be null, because Length and
        // ToString are called directly.
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                writer.JMVa4YeXb7ekC(StringTable5.Lookup(-844756260));
            }
            writer.JMVa4YeXb7ekC(values[i].ToString());
        }
        writer.JMVa4YeXb7ekC(StringTable5.Lookup(-844753667));
        writer.b956yzzBe5ISD0hjzTP8rl();
    }

    public virtual void Write(string name, int[] values)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        writer.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845041675));
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                writer.JMVa4YeXb7ekC(StringTable5.Lookup(-844756260));
            }
            // Ints are passed straight to Smtjg6wTjvTsPRYoSXhQqHa94 instead of being turned into
            // text here.
            writer.Smtjg6wTjvTsPRYoSXhQqHa94(values[i]);
        }
        writer.JMVa4YeXb7ekC(StringTable5.Lookup(-844753667));
        writer.b956yzzBe5ISD0hjzTP8rl();
    }

    public virtual void Write(string name, double[] values)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        writer.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845041675));
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                writer.JMVa4YeXb7ekC(StringTable5.Lookup(-844756260));
            }
            writer.JMVa4YeXb7ekC(PdfSerializer.FormatNumber(values[i]));
        }
        writer.JMVa4YeXb7ekC(StringTable5.Lookup(-844753667));
        writer.b956yzzBe5ISD0hjzTP8rl();
    }

    public virtual void Write(string name, bool[] values)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        writer.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845041675));
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                writer.JMVa4YeXb7ekC(StringTable5.Lookup(-844756260));
            }
            writer.JMVa4YeXb7ekC(values[i] ? StringTable5.Lookup(-844711448) : StringTable5.Lookup(-844729282));
        }
        writer.JMVa4YeXb7ekC(StringTable5.Lookup(-844753667));
        writer.b956yzzBe5ISD0hjzTP8rl();
    }

    public virtual ScopedLogger OpenScope(string name)
    {
        if (!isOpen)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039139));
        }
        // Opening a second child before Close2 only prints a warning; the new label then replaces
        // the old one.
        if (openScope != null)
        {
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039315) + openScope + StringTable5.Lookup(-845039164));
        }
        // The label is stored before the name line is written, so Close3 on this logger can report
        // it if Close2 is never called.
        openScope = StringTable5.Lookup(-845039221) + name;
        writer.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + name);
        // The child gets this logger's pool and writer, so its lines go to the same writer as the
        // parent's.
        return new ScopedLogger(constantPool, writer);
    }

    public virtual void Close2(ScopedLogger scope)
    {
        // Closes the child first, then clears openScope so that the next OpenScope and this
        // logger's Close3 find no open child. scope must not be null.
        scope.Close3();
        openScope = null;
    }
}
