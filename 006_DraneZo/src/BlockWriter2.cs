/*
 * Writes one marked-content sequence into a content stream through a shared Emitter3. The
 * constructor emits the opening marker line built from the two ids and sets the open flag. Write
 * calls add operands, and each Begin method hands the same emitter and this writer to a nested
 * block writer. End emits the restoring operator and EMC, then clears the flag. Only one nested
 * block is tracked, through openBlock; starting another before the matching End only logs a
 * warning, and state problems are reported on standard error without stopping output.
 */
using System;

internal sealed class BlockWriter2 : Builder2
{
    /// <summary>
    /// Resource context that BeginSection and BeginQuery pass to their child writers; the other
    /// Begin methods take a resource argument from the caller instead.
    /// </summary>
    protected internal CrossReferenceWriter SessionContext;
    private Emitter3 emitter;
    /// <summary>
    /// Label of the nested block now open, or null when none. Each Begin method sets it, and only
    /// the two End overloads that take a child writer clear it.
    /// </summary>
    private string openBlock;
    /// <summary>
    /// True from construction until End(). Every write and Begin method checks it, but each one
    /// goes on writing even when it is false.
    /// </summary>
    private bool isOpen;

    internal BlockWriter2(CrossReferenceWriter resources, Emitter3 contentWriter, int minimalContentMarkerId, int maximalContentMarkerId)
    {
        this.SessionContext = resources;
        this.emitter = contentWriter;
        // Example: ids 3 and 7 append the text "3 7 MC".
        this.emitter.Append(minimalContentMarkerId + " " + maximalContentMarkerId + " MC");
        this.emitter.MoveTextCursor();
        this.isOpen = true;
    }
    internal void End()
    {
        // The restoring operator is written before EMC, and EMC ends on its own line. Calling End
        // again writes a second EMC, because the flag is not checked here.
        this.emitter.AddRestoringOperator();
        this.emitter.Append("EMC");
        this.emitter.NewLine();
        this.isOpen = false;
    }

    public void Write(int val)
    {
        // A closed writer only logs a warning; the value is still written.
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }
        this.emitter.WriteInt(val);
    }

    public void Write(object[] vals)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }

        // Elements are separated by one space, and the list closes with " ]" and a newline. So {a,
        // b} writes the opener, a, a space, b, then " ]". An empty array writes just the opener
        // and " ]", and a null array throws on Length.
        this.emitter.BeginArray("[");

        for (int i = 0; i < vals.Length; i++)
        {
            if (i != 0)
            {
                this.emitter.WriteText(" ");
            }
            this.emitter.WriteAnOperand(vals[i]);
        }

        this.emitter.WriteText(" ]");
        this.emitter.NewLine();
    }
    internal SectionWriter5 BeginSection()
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }
        // A block left open is reported but not closed. The new label overwrites it, so the
        // earlier child writer is no longer tracked.
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        this.openBlock = "span";
        // The child shares this writer's emitter, so its output lands in the same stream at the
        // current position.
        var section = new SectionWriter5(this.SessionContext, this.emitter, this);
        return section;
    }
    internal void End(SectionWriter5 section)
    {
        // The child closes first, then the slot is freed so a new block can start without a
        // warning.
        section.Close4();
        this.openBlock = null;
    }

    internal PdfContentWriter BeginQuery(string name, string[] values)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        this.openBlock = "link";
        // name and values go straight to the child writer; this method does not inspect them.
        PdfContentWriter writer = new PdfContentWriter(this.SessionContext, this.emitter, name, this, values);
        return writer;
    }
    internal void End(PdfContentWriter writer)
    {
        writer.Close4();
        this.openBlock = null;
    }

    internal DocumentInfoWriter2 BeginTable(CrossReferenceWriter res)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        // From here on, each Begin method uses the resource context given by the caller rather
        // than SessionContext.
        this.openBlock = "ref";
        DocumentInfoWriter2 table = new DocumentInfoWriter2(res, this.emitter, this);
        return table;
    }

    internal SettingsLabelSetter BeginRow(CrossReferenceWriter res, NamedRange range)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        this.openBlock = "tag";
        SettingsLabelSetter row = new SettingsLabelSetter(res, this.emitter, this, range);
        return row;
    }

    internal ItemRecorder BeginList(CrossReferenceWriter resources, NamedRange range)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        this.openBlock = "odfSpan";
        ItemRecorder markup = new ItemRecorder(resources, this.emitter, this, range);
        return markup;
    }

    internal PdfValueWriter BeginGroup(CrossReferenceWriter resources, NamedRange range)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        this.openBlock = "htmlSpan";
        var markup = new PdfValueWriter(resources, this.emitter, this, range);
        return markup;
    }

    internal OptionToggles BeginLink(CrossReferenceWriter resources)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine("invalid state of marked content object.");
        }
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        this.openBlock = "proTag";
        OptionToggles markup = new OptionToggles(resources, this.emitter, this);
        return markup;
    }

    internal IndexReporter BeginJoin(CrossReferenceWriter resources, NamedRange first, NamedRange second)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580229361));
        }
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        // This label comes from the decoded string table rather than a literal. Like every label,
        // it is read only by the null check and the unclosed-block warning.
        this.openBlock = StringDecoder2.DecodeString(1580229282);
        IndexReporter reporter = new IndexReporter(resources, this.emitter, this, first, second);
        return reporter;
    }

    internal TextWriterBase2 BeginInsert(CrossReferenceWriter resources, NamedRange target, string text, NamedRange first, NamedRange second)
    {
        if (!this.isOpen)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580232009));
        }
        if (this.openBlock != null)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580230564) + this.openBlock + " block wasn't closed!");
        }
        this.openBlock = StringDecoder2.DecodeString(1580232062);
        // The target, the text and both ranges go unchanged to the new writer.
        TextWriterBase2 writer = new TextWriterBase2(resources, this.emitter, this, target, text, first, second);
        return writer;
    }
}
