/// <summary>
/// Holds one record's float, int and bool properties and fills them from a token stream through
/// ReadRecordFields. Each token's Kind picks the field that gets the next value, which is read as a
/// single, an int32 or a boolean to match that field's type. A Kind of 0 ends the record. Kinds
/// with no field here are passed over by skipping their Payload, so the loop moves on past ignored
/// or unknown tokens. Fields are never reset, so a property whose token is absent keeps its earlier
/// value, which is 0 or false on a new instance.
/// </summary>
internal sealed class ChartPropertyRecord
{
    /// <summary>
    /// Filled from token kind 1. Most fields below are filled from the kind whose number their name
    /// carries; the named flags are the exception.
    /// </summary>
    internal float Value1;
    /// <summary>
    /// Value102 to Value110 each take an int32 from the token kind with the same number. Their
    /// declaration order has no effect on reading.
    /// </summary>
    internal int Value103;
    internal int Value104;
    internal int Value105;
    internal int Value110;
    internal int Value106;
    internal int Value102;
    internal int Value107;
    internal int Value108;
    internal int Value109;
    /// <summary>
    /// Value6 through Value20 mix floats and ints. Each is read with the reader call that matches
    /// its declared type, so changing a field's type means changing its case as well.
    /// </summary>
    internal float Value6;
    internal float Value7;
    internal float Value8;
    internal float Value9;
    internal int Value10;
    internal int Value11;
    internal float Value12;
    internal float Value13;
    internal int Value14;
    internal int Value15;
    internal float Value16;
    internal int Value17;
    internal int Value18;
    internal int Value19;
    internal int Value20;
    internal int Anchor;
    internal int Bias;
    internal int Value26;
    internal bool Flag27;
    /// <summary>
    /// The named flags come from kinds that differ from their names: Enabled 28, Locked 101,
    /// Selected 29, Bold 30, Italic 65, Border 36, Inverted 43, Pinned 45 and Required 145.
    /// </summary>
    internal bool Enabled;
    internal bool Locked;
    internal bool Flag100;
    internal bool Selected;
    internal bool Bold;
    internal bool Italic;
    internal bool Flag31;
    internal bool Flag67;
    internal bool Flag32;
    internal bool Flag33;
    internal bool Flag34;
    internal bool Flag35;
    internal bool Border;
    internal bool Flag37;
    internal bool Flag38;
    internal bool Flag39;
    internal bool Flag40;
    internal bool Flag41;
    internal bool Flag42;
    internal bool Inverted;
    internal bool Flag44;
    internal bool Pinned;
    internal int Value46;
    /// <summary>
    /// Flag138 to Flag146 take booleans from the kind with the same number; kind 145 fills Required
    /// instead.
    /// </summary>
    internal bool Flag139;
    internal bool Flag140;
    internal bool Flag141;
    internal bool Flag146;
    internal bool Flag142;
    internal bool Flag138;
    internal bool Flag143;
    internal bool Flag144;
    internal bool Required;

    /// <summary>
    /// Reads tokens until one of Kind 0 arrives and stores each recognized value. If a kind appears
    /// twice, the later value overwrites the earlier one.
    /// </summary>
    internal void ReadRecordFields(RecordReader4 reader)
    {
        reader.BeginRecord();
        while (true)
        {
            ParseToken nextHeader = reader.ReadNextToken();
            switch (nextHeader.Kind)
            {
                // Kind 0 is the only way out of the loop, and no payload is skipped for it.
                case 0:
                    return;

                // The kinds listed in this and the other explicit skip groups store nothing here.
                // They are skipped by Payload exactly as the default path after the switch skips
                // unknown kinds.
                case 21:
                case 22:
                case 69:
                    reader.Skip(nextHeader.Payload);
                    continue;

                // Recognized kinds read their value straight from the reader without consulting
                // Payload, so the number of bytes consumed comes from the reader call and not from
                // the token.
                case 1:
                    this.Value1 = reader.ReadSingle();
                    continue;

                case 70:
                case 71:
                    reader.Skip(nextHeader.Payload);
                    continue;

                case 103:
                    this.Value103 = reader.ReadInt32();
                    continue;

                case 104:
                    this.Value104 = reader.ReadInt32();
                    continue;

                case 105:
                    this.Value105 = reader.ReadInt32();
                    continue;

                case 110:
                    this.Value110 = reader.ReadInt32();
                    continue;

                case 106:
                    this.Value106 = reader.ReadInt32();
                    continue;

                case 102:
                    this.Value102 = reader.ReadInt32();
                    continue;

                case 107:
                    this.Value107 = reader.ReadInt32();
                    continue;

                case 108:
                    this.Value108 = reader.ReadInt32();
                    continue;

                case 109:
                    this.Value109 = reader.ReadInt32();
                    continue;

                case 2:
                case 3:
                case 4:
                case 5:
                    reader.Skip(nextHeader.Payload);
                    continue;

                case 6:
                    this.Value6 = reader.ReadSingle();
                    continue;

                case 7:
                    this.Value7 = reader.ReadSingle();
                    continue;

                case 8:
                    this.Value8 = reader.ReadSingle();
                    continue;

                case 9:
                    this.Value9 = reader.ReadSingle();
                    continue;

                case 10:
                    this.Value10 = reader.ReadInt32();
                    continue;

                case 11:
                    this.Value11 = reader.ReadInt32();
                    continue;

                case 12:
                    this.Value12 = reader.ReadSingle();
                    continue;

                case 13:
                    this.Value13 = reader.ReadSingle();
                    continue;

                case 14:
                    this.Value14 = reader.ReadInt32();
                    continue;

                case 15:
                    this.Value15 = reader.ReadInt32();
                    continue;

                case 16:
                    this.Value16 = reader.ReadSingle();
                    continue;

                case 17:
                    this.Value17 = reader.ReadInt32();
                    continue;

                case 18:
                    this.Value18 = reader.ReadInt32();
                    continue;

                case 19:
                    this.Value19 = reader.ReadInt32();
                    continue;

                case 20:
                    this.Value20 = reader.ReadInt32();
                    continue;

                case 98:
                case 99:
                    reader.Skip(nextHeader.Payload);
                    continue;

                case 23:
                case 24:
                case 25:
                    reader.Skip(nextHeader.Payload);
                    continue;

                case 26:
                    this.Value26 = reader.ReadInt32();
                    continue;

                // The boolean kinds run from 27 to 46 with gaps, plus 65, 67, 100, 101 and 138 to
                // 146. Each one stores ReadBoolean's result directly.
                case 27:
                    this.Flag27 = reader.ReadBoolean();
                    continue;

                case 28:
                    this.Enabled = reader.ReadBoolean();
                    continue;

                case 101:
                    this.Locked = reader.ReadBoolean();
                    continue;

                case 100:
                    this.Flag100 = reader.ReadBoolean();
                    continue;

                case 29:
                    this.Selected = reader.ReadBoolean();
                    continue;

                case 30:
                    this.Bold = reader.ReadBoolean();
                    continue;

                case 65:
                    this.Italic = reader.ReadBoolean();
                    continue;

                case 31:
                    this.Flag31 = reader.ReadBoolean();
                    continue;

                case 67:
                    this.Flag67 = reader.ReadBoolean();
                    continue;

                case 32:
                    this.Flag32 = reader.ReadBoolean();
                    continue;

                case 33:
                    this.Flag33 = reader.ReadBoolean();
                    continue;

                case 34:
                    this.Flag34 = reader.ReadBoolean();
                    continue;

                case 35:
                    this.Flag35 = reader.ReadBoolean();
                    continue;

                case 36:
                    this.Border = reader.ReadBoolean();
                    continue;

                case 37:
                    this.Flag37 = reader.ReadBoolean();
                    continue;

                case 38:
                    this.Flag38 = reader.ReadBoolean();
                    continue;

                case 39:
                    this.Flag39 = reader.ReadBoolean();
                    continue;

                case 40:
                    this.Flag40 = reader.ReadBoolean();
                    continue;

                case 41:
                    this.Flag41 = reader.ReadBoolean();
                    continue;

                case 42:
                    this.Flag42 = reader.ReadBoolean();
                    continue;

                case 43:
                    this.Inverted = reader.ReadBoolean();
                    continue;

                case 44:
                    this.Flag44 = reader.ReadBoolean();
                    continue;

                case 45:
                    this.Pinned = reader.ReadBoolean();
                    continue;

                case 46:
                    this.Value46 = reader.ReadInt32();
                    continue;

                case 139:
                    this.Flag139 = reader.ReadBoolean();
                    continue;

                case 140:
                    this.Flag140 = reader.ReadBoolean();
                    continue;

                case 141:
                    this.Flag141 = reader.ReadBoolean();
                    continue;

                case 146:
                    this.Flag146 = reader.ReadBoolean();
                    continue;

                case 142:
                    this.Flag142 = reader.ReadBoolean();
                    continue;

                case 138:
                    this.Flag138 = reader.ReadBoolean();
                    continue;

                case 143:
                    this.Flag143 = reader.ReadBoolean();
                    continue;

                case 144:
                    this.Flag144 = reader.ReadBoolean();
                    continue;

                case 145:
                    this.Required = reader.ReadBoolean();
                    continue;
            }
            // This line is reached only when no case matched, because every case either returns or
            // continues.
            reader.Skip(nextHeader.Payload);
        }
    }
}
