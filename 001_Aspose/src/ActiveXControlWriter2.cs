/*
 * Writes one ActiveX control as a single XML element. It opens the element, writes a type
 * attribute, an optional class-id attribute, a fixed storage attribute, an optional persistence
 * attribute and an id. For barcode controls only, it then adds one nested entry element per
 * property before closing and flushing. The constructor used decides the path: the byte-array one
 * enables the GUID lookup and the class-id attribute, and the control one leaves clsid null and
 * enables the barcode entries.
 */
using System;
using Aspose.Cells.Drawing.ActiveXControls;

internal sealed class ActiveXControlWriter2 : PartWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    byte[] clsid;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string clsidType;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    ActiveXPersistenceType persType;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    ActiveXControl ctrl;

    internal ActiveXControlWriter2(string name, byte[] clsid, ActiveXPersistenceType persType)
        : base()
    {
        this.clsidType = name;
        this.clsid = clsid;
        this.persType = persType;
    }

    /// <summary>
    /// Leaves clsid null, so the type attribute comes straight from name with no GUID lookup, and
    /// no class-id attribute is written.
    /// </summary>
    internal ActiveXControlWriter2(string name, ActiveXControl ctrl, ActiveXPersistenceType persType)
        : base()
    {
        this.clsidType = name;
        this.ctrl = ctrl;
        this.persType = persType;
    }

    internal override void WriteObject(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.Get(-301105135));

        byte[] testArr;
        Guid guid;

        // The lookup runs only when no name was given. Only the first 16 bytes are used because
        // the Guid constructor needs exactly 16, and a shorter array makes Array.Copy throw. The
        // result is stored in clsidType, so a second WriteObject call skips the lookup.
        if (clsidType == null && clsid != null)
        {
            testArr = new Byte[16];
            System.Array.Copy(clsid, 0, testArr, 0, testArr.Length);
            guid = new Guid(testArr);
            clsidType = Base64Helper2.GetTypeByGuid(guid);
        }

        writer.WriteEscapedAttribute(StringTable.Get(-301105140), clsidType);
        if (clsid != null)
        {
            // Written only when clsid is set, and with a fixed literal rather than a value derived
            // from clsid.
            writer.WriteEscapedAttribute(StringTable.Get(-301105037), "{00000000-0000-0000-0000-000000000000}");
        }
        writer.WriteEscapedAttribute(StringTable.Get(-301105048), "PersStorage");

        string val = null;
        // Any persistence type other than the three listed leaves val null, and the attribute is
        // then omitted.
        switch (persType)
        {
            case ActiveXPersistenceType.StreamInit:
                val = StringTable.Get(-301379081);
                break;
            case ActiveXPersistenceType.Storage:
                val = StringTable.Get(-301379176);
                break;
            case ActiveXPersistenceType.PropertyBag:
                val = StringTable.Get(-301379151);
                break;
            default:
                break;
        }

        if (val != null)
        {
            writer.WriteEscapedAttribute(StringTable.Get(-301104734), val);
        }

        writer.WriteEscapedAttribute(StringTable.Get(-301104747), ConstantsHolder.IdValue);

        if (this.ctrl != null)
        {
            if (this.ctrl.Type == ControlType.BarCode)
            {
                this.WriteBarcode(writer);
            }
        }

        writer.WriteFullEndElement();
        writer.Flush();
    }

    void WriteBarcode(XmlStreamWriter writer)
    {
        BarCodeMSControl control = (BarCodeMSControl)this.ctrl;

        WriteEntry(writer, StringTable.Get(-301104761), NumberFormatter.Format(control.ForeColor));
        WriteEntry(writer, StringTable.Get(-301104643), NumberFormatter.Format(control.BackColor));
        WriteEntry(writer, StringTable.Get(-301351426), NumberFormatter.Format(control.BarColor));
        WriteEntry(writer, StringTable.Get(-301104661), NumberFormatter.Format(control.WideNarrowRatio));
        WriteEntry(writer, StringTable.Get(-301104668), NumberFormatter.Format(control.Configuration));
        WriteEntry(writer, StringTable.Get(-301104693), NumberFormatter.Format(control.Font));
        WriteEntry(writer, StringTable.Get(-301255955), NumberFormatter.Format(control.HAlignment));
        // The boolean is written as one of two table strings; CheckSum on the next line is already
        // a string and goes out unformatted.
        WriteEntry(writer, StringTable.Get(-301104838), control.CharacterOutput ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
        WriteEntry(writer, StringTable.Get(-301366828), control.CheckSum);
        WriteEntry(writer, StringTable.Get(-301104853), NumberFormatter.Format(control.ForeOleColor));
        WriteEntry(writer, StringTable.Get(-301104869), NumberFormatter.Format(control.BackOleColor));
    }

    /// <summary>
    /// Writes one complete child element carrying a name and a value attribute; it must run while
    /// the parent element opened in WriteObject is still open.
    /// </summary>
    void WriteEntry(XmlStreamWriter writer, string name, string value)
    {
        writer.WriteSimpleElement(StringTable.Get(-301104885));
        writer.WriteEscapedAttribute(StringTable.Get(-301104892), name);
        writer.WriteEscapedAttribute(StringTable.Get(-301104778), value);
        writer.WriteFullEndElement();
    }
}
