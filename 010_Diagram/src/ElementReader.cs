/*
 * Copies text settings from a source node into a TextOptions object, then walks tokens to apply
 * nested styling and a bullet value. OnProcess sets the size and, when present, the alignment and
 * decoration. OnEnd loops over tokens and sends two keys to ApplyNestedStyle and LoadEndArrow.
 * RegisterHandlers binds those same two key strings to invoker entries in the options registry.
 * Each Parse method maps a string onto an enum and falls back to a default on null or unknown
 * text.
 */
using System.Collections.Generic;

internal sealed class ElementReader : ProcessorBase
{
    /// <summary>
    /// Every write in this class goes to this object. The constructor also hands its GetParent()
    /// result to the base together with the owner.
    /// </summary>
    private TextOptions textOptions;

    public ElementReader(TextOptions options, DisposableBase owner): base(options.GetParent(), owner)
    {
        this.textOptions = options;
    }

    protected override void OnProcess()
    {
        // Size is always written, and a missing attribute gives 0. Alignment and decoration below
        // are set only when their text is non-empty, so absent attributes leave earlier values in
        // place.
        this.textOptions.SetSize(this.GetSource().dsr(StringTable.GetString2(-231361455), 0));
        string alignment = this.GetSource().dsr(StringTable.GetString2(-231361495), string.Empty);
        if (alignment.Length > 0)
            this.textOptions.SetAlignment(this.ParseAlignment(alignment));
        string decoration = this.GetSource().dsr(StringTable.GetString2(-231361501), string.Empty);
        if (decoration.Length > 0)
            this.textOptions.SetDecoration(this.ParseDecoration(decoration));
    }

    protected override void OnEnd()
    {
        TokenReader reader = new TokenReader();
        reader.ooh(string.Empty);
        // Loops while ReaderHelper.dsr returns true. A token whose ooh() matches neither key is
        // passed over with no effect.
        while (ReaderHelper.dsr(reader, this.GetOwner().wom()))
        {
            if (reader.ooh() == StringTable.GetString2(-231445763))
            {
                this.ApplyNestedStyle();
                continue;
            }
            if (reader.ooh() == StringTable.GetString2(-231361482))
                this.LoadEndArrow();
        }
    }

    protected void RegisterHandlers()
    {
        // Each key gets a one-element invoker array. The two keys are the same strings that OnEnd
        // compares against, so this registry and that loop cover the same two cases.
        HandlerRegistry registry = this.GetOptions();
        string styleKey = StringTable.GetString2(-231445763);
        MethodInvoker[] styleHandlers = new MethodInvoker[1];
        styleHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231361531));
        registry.Register(styleKey, styleHandlers);
        HandlerRegistry arrowRegistry = this.GetOptions();
        string arrowKey = StringTable.GetString2(-231361482);
        MethodInvoker[] arrowHandlers = new MethodInvoker[1];
        arrowHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231361519));
        arrowRegistry.Register(arrowKey, arrowHandlers);
    }

    public void ApplyNestedStyle()
    {
        new CommandHandler2(this.textOptions.Brush(), this.GetSource()).Run();
    }

    public void LoadEndArrow()
    {
        // The attribute text goes to ParseBullet without a check, so unrecognised text still sets
        // a value, SourceNode.None.
        string value = this.GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        this.textOptions.SetBullet(this.ParseBullet(value));
    }

    private SourceNode ParseBullet(string value)
    {
        if (value != null)
        {
            // The ten-entry string-to-index table is built once and kept in the shared
            // LookupTables.abym field for later calls. The switch then maps each index to a
            // SourceNode; for example, the entry added with index 3 returns SourceNode.Bottom.
            if (LookupTables.abym == null)
            {
                Dictionary<string, int> table = new Dictionary<string, int>(10);
                table.Add(StringTable.GetString2(-231361284), 0);
                table.Add(StringTable.GetString2(-231361290), 1);
                table.Add(StringTable.GetString2(-231361335), 2);
                table.Add(StringTable.GetString2(-231361314), 3);
                table.Add(StringTable.GetString2(-231361364), 4);
                table.Add(StringTable.GetString2(-231361348), 5);
                table.Add(StringTable.GetString2(-231361393), 6);
                table.Add(StringTable.GetString2(-231361379), 7);
                table.Add(StringTable.GetString2(-231361390), 8);
                table.Add(StringTable.GetString2(-231361693), 9);
                LookupTables.abym = table;
            }
            int index;
            if (LookupTables.abym.TryGetValue(value, out index))
            {
                switch (index)
                {
                    case 0:
                        return SourceNode.Back;

                    case 1:
                        return SourceNode.Front;

                    case 2:
                        return SourceNode.Top;

                    case 3:
                        return SourceNode.Bottom;

                    case 4:
                        return SourceNode.Left;

                    case 5:
                        return SourceNode.Right;

                    case 6:
                        return SourceNode.Begin;

                    case 7:
                        return SourceNode.End;

                    case 8:
                        return SourceNode.Next;

                    case 9:
                        return SourceNode.Static;
                }
            }
        }
        // Reached for null input or for text not in the table.
        return SourceNode.None;
    }

    private SourceStyle ParseDecoration(string value)
    {
        if (value != null)
        {
            if (value == StringTable.GetString2(-231361713))
                return SourceStyle.None;
            if (value == StringTable.GetString2(-231361726))
                return SourceStyle.All;
            if (value == StringTable.GetString2(-231361710))
                return SourceStyle.Forward;
            if (value == StringTable.GetString2(-231361758))
                return SourceStyle.Backword;
        }
        // Null, or any text other than the four compared strings, gives DefaultDirection.
        return SourceStyle.DefaultDirection;
    }

    private SourceSheet ParseAlignment(string value)
    {
        if (value != null)
        {
            if (value == StringTable.GetString2(-231361740))
                return SourceSheet.Fill;
            if (value == StringTable.GetString2(-231461394))
                return SourceSheet.Font;
        }
        // Null or unmatched text falls back to Line.
        return SourceSheet.Line;
    }
}
