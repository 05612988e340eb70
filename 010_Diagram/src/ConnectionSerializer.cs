/*
 * Reads connection rows from a source by walking child tokens and dispatching each tag, through a
 * lazily built string-to-index table, to a handler method. ReadConnection selects the connection
 * that later handlers act on: it either reuses the entry already at the row's index or creates and
 * appends a new one, then stores it in the connection field. The other handlers each pass one cell
 * of that stored connection to a base-class helper, so they depend on ReadConnection having run
 * earlier in the same loop. RegisterChildNodes binds the same eight tag strings to method invokers
 * named by string.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Security.Cryptography;
using Aspose.Diagram;

internal sealed class ConnectionSerializer : TextSheetWriter
{
    /// <summary>
    /// Collection that ReadConnection searches by index and appends new connections to.
    /// </summary>
    private Aspose.Diagram.ConnectionCollection connections;

    /// <summary>
    /// Connection chosen by the most recent ReadConnection call; every other handler in this class
    /// reads or fills cells on it.
    /// </summary>
    private Aspose.Diagram.Connection connection;

    public ConnectionSerializer(ParentContext document, Aspose.Diagram.ConnectionCollection collection, DisposableBase containingElementDescriptor) : base(document, containingElementDescriptor)
    {
        this.connections = collection;
    }

    protected override void OnEnd()
    {
        TokenReader unknownStreamElementReader = new TokenReader();
        unknownStreamElementReader.ooh(string.Empty);
        // Each pass advances the reader to the next child token under the given element; the loop
        // ends when dst returns false.
        while (source.dst(unknownStreamElementReader, StringTable.GetString2(-231419257)))
        {
            string text;
            if ((text = unknownStreamElementReader.ooh()) != null)
            {
                int value;
                // The table is built once, on first use, and cached in a static field, so every
                // later call and every other instance reuses it. Its keys are the same eight tag
                // strings that RegisterChildNodes registers.
                if (LookupTables.abyu == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(8);
                    dictionary.Add(StringTable.GetString2(-231419251), 0);
                    dictionary.Add(StringTable.GetString2(-231420291), 1);
                    dictionary.Add(StringTable.GetString2(-231420323), 2);
                    dictionary.Add(StringTable.GetString2(-231412298), 3);
                    dictionary.Add(StringTable.GetString2(-231412343), 4);
                    dictionary.Add(StringTable.GetString2(-231412324), 5);
                    dictionary.Add(StringTable.GetString2(-231412329), 6);
                    dictionary.Add(StringTable.GetString2(-231412635), 7);
                    LookupTables.abyu = dictionary;
                }
                // Tags missing from the table, and null tokens, are skipped without error.
                if (LookupTables.abyu.TryGetValue(text, out value))
                {
                    switch (value)
                    {
                    case 0:
                        this.ReadConnection();
                        break;
                    case 1:
                        this.WriteX();
                        break;
                    case 2:
                        this.WriteY();
                        break;
                    case 3:
                        this.WriteDirX();
                        break;
                    case 4:
                        this.WriteDirY();
                        break;
                    case 5:
                        this.WriteType();
                        break;
                    case 6:
                        this.WriteAutoGen();
                        break;
                    case 7:
                        this.WritePrompt();
                        break;
                    }
                }
            }
        }
    }

    protected void RegisterChildNodes()
    {
        GetOptions().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413584)) });
        GetOptions().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)) });
        GetOptions().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)) });
        GetOptions().Register(StringTable.GetString2(-231412298), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413659)) });
        GetOptions().Register(StringTable.GetString2(-231412343), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413685)) });
        GetOptions().Register(StringTable.GetString2(-231412324), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413719)) });
        GetOptions().Register(StringTable.GetString2(-231412329), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413745)) });
        GetOptions().Register(StringTable.GetString2(-231412635), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413525)) });
    }

    public void ReadConnection()
    {
        // The row index is read as an integer attribute, with int.MinValue as the default when the
        // attribute is absent.
        int num = GetSource().dsr(StringTable.GetString2(-231419198), int.MinValue);
        // If an entry already exists at this index it is reused, so a repeated row updates the
        // existing connection instead of adding a duplicate. Otherwise a new connection is
        // created, given the index and appended.
        if (this.connections.acxw(num))
        {
            this.connection = this.connections[num];
        }
        else
        {
            this.connection = new Aspose.Diagram.Connection(GetOwner());
            (this.connection).IX = num;
            this.connections.Add(this.connection);
        }
        (this.connection).Name = (GetSource()).dsr(StringTable.GetString2(-231419542), (this.connection).Name);
        (this.connection).NameU = (GetSource()).dsr(StringTable.GetString2(-231419542), (this.connection).NameU);
    }

    public void WriteX()
    {
        ApplyValue((this.connection).X);
    }

    public void WriteY()
    {
        ApplyValue((this.connection).Y);
    }

    public void WriteDirX()
    {
        ApplyValue((this.connection).DirX);
    }

    public void WriteDirY()
    {
        ApplyValue((this.connection).DirY);
    }

    public void WriteType()
    {
        // Type is handled differently from the other cells. Its formula error part goes to
        // ApplyFormulaError, and its value is read as an integer attribute and cast to
        // TypeConnectionValue, with int.MinValue as the default.
        ApplyFormulaError((this.connection).Type.Ufe);
        (this.connection).Type.Value = (TypeConnectionValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }

    public void WriteAutoGen()
    {
        ApplyValue((this.connection).AutoGen);
    }

    public void WritePrompt()
    {
        ApplyValue((this.connection).Prompt);
    }
}
