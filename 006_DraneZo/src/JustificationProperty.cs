/// <summary>
/// Holds one justification value. ReadJustification fills it from an entry's operand,
/// WriteJustification turns it into one or two items added to an RtfContainer, and BuildEntries
/// exposes it as a described entry. The field starts as NullValue, which no read branch produces,
/// so a write before any matching read takes the default description.
/// </summary>
internal sealed class JustificationProperty : IResources {
    private JustificationProperty.WjcValue justification = JustificationProperty.WjcValue.NullValue;

    public JustificationProperty() {
    }

    public JustificationProperty.WjcValue GetJustification() {
        return justification;
    }

    public void SetJustification(JustificationProperty.WjcValue value) {
        justification = value;
    }

    /// <summary>
    /// Returns true for each of the four handled operations even when the operand code is not
    /// recognised; in that case the field keeps its previous value. Any other operation returns
    /// false and leaves the field untouched.
    /// </summary>
    internal bool ReadJustification(SprmEntry entry) {
        SprmOperation operation = (SprmOperation)entry.GetSprm().ewso();
        switch (operation) {
            // Byte codes are not cast to the enum. Byte 3 gives Low_kashida (enum 8) and byte 5
            // gives High_kashida (enum 7), and bytes above 5 are ignored.
            case SprmOperation.sprmPJc80:
                switch (entry.ToBytes()[0]) {
                    case 0:
                        justification = JustificationProperty.WjcValue.Left;
                        break;
                    case 1:
                        justification = JustificationProperty.WjcValue.Center;
                        break;
                    case 2:
                        justification = JustificationProperty.WjcValue.Right;
                        break;
                    case 3:
                        justification = JustificationProperty.WjcValue.Low_kashida;
                        break;
                    case 4:
                        justification = JustificationProperty.WjcValue.Medium_kashida;
                        break;
                    case 5:
                        justification = JustificationProperty.WjcValue.High_kashida;
                        break;
                }
                return true;
            // This operation has its own table of nine codes. For example, byte 3 gives Both and
            // byte 4 gives Distribute (enum 5), whereas in the branch above byte 3 gives
            // Low_kashida.
            case SprmOperation.sprmPJc:
                switch (entry.ToBytes()[0]) {
                    case 0:
                        justification = JustificationProperty.WjcValue.Left;
                        break;
                    case 1:
                        justification = JustificationProperty.WjcValue.Center;
                        break;
                    case 2:
                        justification = JustificationProperty.WjcValue.Right;
                        break;
                    case 3:
                        justification = JustificationProperty.WjcValue.Both;
                        break;
                    case 4:
                        justification = JustificationProperty.WjcValue.Distribute;
                        break;
                    case 5:
                        justification = JustificationProperty.WjcValue.List_tab;
                        break;
                    case 6:
                        justification = JustificationProperty.WjcValue.High_kashida;
                        break;
                    case 7:
                        justification = JustificationProperty.WjcValue.Low_kashida;
                        break;
                    case 8:
                        justification = JustificationProperty.WjcValue.Thai_distribute;
                        break;
                }
                return true;
            case SprmOperation.sprmTJc90:
            case SprmOperation.sprmTJc:
                // Both table operations read a 16-bit unsigned operand from the first two bytes in
                // the platform's byte order, so a shorter array throws. Only 0, 1 and 2 are
                // mapped, so a value such as 3 leaves the field unchanged.
                switch (System.BitConverter.ToUInt16(entry.ToBytes(), 0)) {
                    case 0:
                        justification = JustificationProperty.WjcValue.Left;
                        break;
                    case 1:
                        justification = JustificationProperty.WjcValue.Center;
                        break;
                    case 2:
                        justification = JustificationProperty.WjcValue.Right;
                        break;
                }
                return true;
            default:
                return false;
        }
    }

    internal void WriteJustification(RtfContainer container) {
        // One item is always added, with its description picked from the current value. Both and
        // Distribute share one string, and every other value falls to the default string: the
        // kashida variants, List_tab, Thai_distribute and NullValue.
        TextDefaults item = new TextDefaults(StringDecoder2.GetString(1580724533));
        switch (justification) {
            case JustificationProperty.WjcValue.Left:
                item.Description(StringDecoder2.GetString(1580725851));
                break;
            case JustificationProperty.WjcValue.Center:
                item.Description(StringDecoder2.GetString(1580718322));
                break;
            case JustificationProperty.WjcValue.Right:
                item.Description(StringDecoder2.GetString(1580719903));
                break;
            case JustificationProperty.WjcValue.Both:
            case JustificationProperty.WjcValue.Distribute:
                item.Description(StringDecoder2.GetString(1580700866));
                break;
            default:
                item.Description(StringDecoder2.GetString(1580722336));
                break;
        }
        container.AddItem(item);
        // Only Distribute adds this second item, whose value reuses the string written for Both
        // and Distribute. This extra item is the only difference between their output.
        if (justification == JustificationProperty.WjcValue.Distribute) {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718209), StringDecoder2.GetString(1580700866)));
        }
    }

    /// <summary>
    /// Returns one element pairing a decoded name with the value as it is at call time; later reads
    /// do not change an array already returned.
    /// </summary>
    public ItemDescriptor2[] BuildEntries() {
        return new ItemDescriptor2[] {
            ItemDescriptor2.CreateDescribed<JustificationProperty.WjcValue>(StringDecoder2.GetString(1580719538), justification)
        };
    }

    /// <summary>
    /// Always returns an empty array, never null.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries() {
        return new ItemDescriptor4[0];
    }

    /// <summary>
    /// The numeric values do not match the byte codes of either operand table, so every conversion
    /// goes through the switches in ReadJustification.
    /// </summary>
    internal enum WjcValue : int {
        [System.ComponentModel.Description("left")]
        Left = 0,
        [System.ComponentModel.Description("center")]
        Center = 1,
        [System.ComponentModel.Description("right")]
        Right = 2,
        [System.ComponentModel.Description("both")]
        Both = 3,
        [System.ComponentModel.Description("mediumKashida")]
        Medium_kashida = 4,
        [System.ComponentModel.Description("distribute")]
        Distribute = 5,
        [System.ComponentModel.Description("listTab")]
        List_tab = 6,
        [System.ComponentModel.Description("highKashida")]
        High_kashida = 7,
        [System.ComponentModel.Description("lowKashida")]
        Low_kashida = 8,
        [System.ComponentModel.Description("thaiDistribute")]
        Thai_distribute = 9,
        [System.ComponentModel.Description("null value")]
        NullValue = 10,
    }
}
