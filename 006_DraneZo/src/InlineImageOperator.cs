/*
 * Represents an operator whose operands form a flat list of alternating keys and values. Static
 * tables map full key and value names to short ones and back. On first access, EnsureEntries walks
 * the pairs, expands short names to full ones and caches the result in a dictionary, which the
 * typed getters read with their own defaults. SetOperators swaps the operand list and drops that
 * cache under the same lock. Executing the operator pushes it onto a renderer stack, and the
 * writers emit operands in stored order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DraneZo.Text;


internal sealed class InlineImageOperator : OperatorBase
{
    /// <summary>
    /// Operands laid out as key, value, key, value. EnsureEntries reads them two at a time, so the
    /// count must be even.
    /// </summary>
    private List<PdfValue> operands;

    /// <summary>
    /// Filled once in the static constructor. Each short-to-full table is the exact inverse of its
    /// full-to-short table.
    /// </summary>
    internal static DefaultValueDictionary<string, string> fullToShortKeys;

    internal static DefaultValueDictionary<string, string> shortToFullKeys;

    internal static DefaultValueDictionary<string, string> fullToShortValues;

    internal static DefaultValueDictionary<string, string> shortToFullValues;

    /// <summary>
    /// Set only after every pair has been parsed. It is checked both outside and inside the lock.
    /// </summary>
    private Boolean entriesParsed;

    /// <summary>
    /// Maps each full key to its value, built from the operands. SetOperators replaces this
    /// dictionary rather than clearing it.
    /// </summary>
    private DefaultValueDictionary<String, PdfValue?> entries = new DefaultValueDictionary<String, PdfValue?>();

    private Object entriesLock = new Object();

    public InlineImageOperator()
        : base(StringResources.StringResource30)
    {
    }

    /// <summary>
    /// Builds five key/value pairs, ten operands in all. First comes a color-space key with a value
    /// chosen from the processor's kind, then one fixed pair, then width, height and
    /// bitsPerComponent. Any kind other than gray, RGB or CMYK throws ArgumentOutOfRangeException
    /// before the later pairs are added.
    /// </summary>
    public InlineImageOperator(Int32 width, Int32 height, IImageProcessor colorSpace, Int32 bitsPerComponent)
        : this()
    {
        // The list must exist before the switch, because every case appends to it through
        // GetOperands.
        SetOperandList(new List<PdfValue>());
        switch (colorSpace.GetFilter())
        {
            case ColorSpaceKind.DeviceGray:
                GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580271814)));
                GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580565818)));
                break;

            case ColorSpaceKind.DeviceRGB:
                GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580271814)));
                GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580292625)));
                break;

            case ColorSpaceKind.DeviceCMYK:
                GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580271814)));
                GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580292651)));
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580565794)));
        GetOperands().Add(new PdfValue(StringDecoder2.GetString(1581179858)));
        GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580565906)));
        // Traced through the static tables, width sits under the short form of the key
        // GetSecondIntEntry reads, height under GetThirdIntEntry's key and bitsPerComponent under
        // GetFirstIntEntry's key. So (100, 50, p, 8) makes those getters return 8, 100 and 50.
        GetOperands().Add(new PdfValue(width));
        GetOperands().Add(new PdfValue(StringDecoder2.GetString(1580565810)));
        GetOperands().Add(new PdfValue(height));
        GetOperands().Add(new PdfValue(StringDecoder2.GetString(1581179877)));
        GetOperands().Add(new PdfValue(bitsPerComponent));
    }

    /// <summary>
    /// Only the full-to-short tables are written by hand. The reverse tables are generated from
    /// them by the loops below, so a new pair belongs in the forward table.
    /// </summary>
    static InlineImageOperator()
    {
        fullToShortKeys = new DefaultValueDictionary<String, String>();
        shortToFullKeys = new DefaultValueDictionary<String, String>();
        fullToShortValues = new DefaultValueDictionary<String, String>();
        shortToFullValues = new DefaultValueDictionary<String, String>();
        fullToShortKeys.Add(StringDecoder2.GetString(1580231550), StringDecoder2.GetString(1581179877));
        fullToShortKeys.Add(StringDecoder2.GetString(1580231921), StringDecoder2.GetString(1580271814));
        fullToShortKeys.Add(StringDecoder2.GetString(1580232604), StringDecoder2.GetString(1580717241));
        fullToShortKeys.Add(StringDecoder2.GetString(1581179903), StringDecoder2.GetString(1581218495));
        fullToShortKeys.Add(StringDecoder2.GetString(1580232699), StringDecoder2.GetString(1580565794));
        fullToShortKeys.Add(StringDecoder2.GetString(1580722793), StringDecoder2.GetString(1580565810));
        fullToShortKeys.Add(StringDecoder2.GetString(1580231431), StringDecoder2.GetString(1581179785));
        fullToShortKeys.Add(StringDecoder2.GetString(1580223422), StringDecoder2.GetString(1580727643));
        fullToShortKeys.Add(StringDecoder2.GetString(1580725513), StringDecoder2.GetString(1580565906));
        fullToShortKeys.Add(StringDecoder2.GetString(1580350018), StringDecoder2.GetString(1580565978));
        fullToShortValues.Add(StringDecoder2.GetString(1580633118), StringDecoder2.GetString(1580565818));
        fullToShortValues.Add(StringDecoder2.GetString(1580633129), StringDecoder2.GetString(1580292625));
        fullToShortValues.Add(StringDecoder2.GetString(1580633103), StringDecoder2.GetString(1580292651));
        fullToShortValues.Add(StringDecoder2.GetString(1580292668), StringDecoder2.GetString(1580727643));
        fullToShortValues.Add(StringDecoder2.GetString(1580223883), StringDecoder2.GetString(1581179776));
        fullToShortValues.Add(StringDecoder2.GetString(1580223894), StringDecoder2.GetString(1581179802));
        fullToShortValues.Add(StringDecoder2.GetString(1580223906), StringDecoder2.GetString(1581179820));
        fullToShortValues.Add(StringDecoder2.GetString(1580223922), StringDecoder2.GetString(1581179858));
        fullToShortValues.Add(StringDecoder2.GetString(1580223580), StringDecoder2.GetString(1581208927));
        fullToShortValues.Add(StringDecoder2.GetString(1580223594), StringDecoder2.GetString(1581179814));
        fullToShortValues.Add(StringDecoder2.GetString(1580223601), StringDecoder2.GetString(1580207639));
        foreach (KeyValuePair<String, String> pair in fullToShortKeys)
        {
            shortToFullKeys.Add(pair.Value, pair.Key);
        }

        foreach (KeyValuePair<String, String> pair in fullToShortValues)
        {
            shortToFullValues.Add(pair.Value, pair.Key);
        }
    }

    internal List<PdfValue> GetOperands()
    {
        return operands;
    }

    private void SetOperandList(List<PdfValue> list)
    {
        operands = list;
    }

    /// <summary>
    /// For index 0, 2, 4 and so on, the operand at index is the key and the next one is its value.
    /// A name value with a short form is replaced by its full name, and a short key is expanded the
    /// same way. Unknown keys and values are kept unchanged. An odd operand count makes the final
    /// index + 1 read throw ArgumentOutOfRangeException.
    /// </summary>
    private void EnsureEntries()
    {
        if (!entriesParsed)
        {
            // The flag is checked again inside the lock, so two threads that arrive together parse
            // the operands only once.
            lock (entriesLock)
            {
                if (!entriesParsed)
                {
                    for (Int32 index = 0; index < GetOperands().Count; index += 2)
                    {
                        String key = GetOperands()[index].GetString();
                        PdfValue value = GetOperands()[index + 1];
                        if (value.Kind == ValueKind.Name && shortToFullValues.ContainsKey(value.GetString()))
                        {
                            value = new PdfValue(shortToFullValues[value.GetString()]);
                        }

                        String fullKey = shortToFullKeys.ContainsKey(key) ? shortToFullKeys[key] : key;
                        entries.Add(fullKey, new PdfValue?(value));
                    }

                    // Set after the loop, so the flag turns true only once every pair has been
                    // added.
                    entriesParsed = true;
                }
            }
        }
    }

    public DefaultValueDictionary<String, PdfValue?> GetEntries()
    {
        EnsureEntries();
        return entries;
    }

    /// <summary>
    /// Reads the full key whose short form the width/height constructor pairs with a fixed value.
    /// That value comes back in full form when it is a name with a short form.
    /// </summary>
    public PdfValue? GetEntryValue()
    {
        EnsureEntries();
        return entries[StringDecoder2.GetString(1580232699)];
    }

    /// <summary>
    /// Returns the integer under its full key, or 1 when the lookup gives no value. The second and
    /// third getters follow the same pattern with other keys.
    /// </summary>
    public Int32 GetFirstIntEntry()
    {
        int result = 1;
        EnsureEntries();
        PdfValue? entry = entries[StringDecoder2.GetString(1580231550)];
        if (entry.HasValue)
        {
            result = entry.Value.GetInt();
        }

        return result;
    }

    public Int32 GetSecondIntEntry()
    {
        int result = 1;
        EnsureEntries();
        PdfValue? entry = entries[StringDecoder2.GetString(1580725513)];
        if (entry.HasValue)
        {
            result = entry.Value.GetInt();
        }

        return result;
    }

    public Int32 GetThirdIntEntry()
    {
        int result = 1;
        EnsureEntries();
        PdfValue? entry = entries[StringDecoder2.GetString(1580722793)];
        if (entry.HasValue)
        {
            result = entry.Value.GetInt();
        }

        return result;
    }

    /// <summary>
    /// Unlike the other three getters, this one falls back to 0 when the entry has no value.
    /// </summary>
    public Int32 GetFourthIntEntry()
    {
        int result = 0;
        EnsureEntries();
        PdfValue? entry = entries[StringDecoder2.GetString(1580350018)];
        if (entry.HasValue)
        {
            result = entry.Value.GetInt();
        }

        return result;
    }

    /// <summary>
    /// Executing only pushes this operator onto the stack returned by GetFontStack and does no
    /// other work here.
    /// </summary>
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        Stack<InlineImageOperator> stack = renderer.GetFontStack();
        stack.Push(this);
    }

    public override DraneZo.Operator GetOperator(Int32 index)
    {
        return new DraneZo.Operators.ID(index, this);
    }

    /// <summary>
    /// Writes every operand, keys and values alike, in stored order.
    /// </summary>
    protected override void WriteOperands(IByteWriter writer)
    {
        for (int index = 0; index < GetOperands().Count; index++)
        {
            WriteOperand(writer, GetOperands()[index]);
        }
    }

    /// <summary>
    /// Replacing operands clears parsed entries, so GetEntries parses the new operands on its next
    /// call.
    /// </summary>
    public override void SetOperators(IList<PdfValue> operators)
    {
        // The caller's list is copied, so later edits to it do not reach the operands. The swap,
        // the new dictionary and the flag reset all happen under one lock, so a parse inside that
        // lock cannot interleave with them.
        lock (entriesLock)
        {
            SetOperandList(new List<PdfValue>(operators));
            entries = new DefaultValueDictionary<String, PdfValue?>();
            entriesParsed = false;
        }
    }

    /// <summary>
    /// Formats each operand as a node followed by one space, then appends the operator name. So n
    /// operands give n space-separated items before the name.
    /// </summary>
    public override void AppendTo(StringBuilder builder)
    {
        for (int index = 0; index < GetOperands().Count; index++)
        {
            builder.Append(OperatorBase.FormatObject(NodeConversion.ToNode(GetOperands()[index], GetHandler()))).Append(' ');
        }

        builder.Append(GetName());
    }
}
