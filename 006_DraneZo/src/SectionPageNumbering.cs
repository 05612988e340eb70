/*
 * Collects a section's page-numbering settings from sprm entries and reports them as named
 * descriptors. TryApplySprm decodes one sprm into one of four fields and says whether it
 * recognised the opcode. BuildEntries reports the current value of all four fields, so only sprms
 * applied before it is called show up in its output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aspose.Doc.ML;

internal sealed class SectionPageNumbering : IResources
{
    #region Constructor(s)

    public SectionPageNumbering()
        : base()
    {
    }

    #endregion

    #region Enum(s)

    #endregion

    /// <summary>
    /// TryApplySprm casts the first operand byte straight to this enum, so byte 0 gives Hyphen, 4
    /// gives En_dash, 5 gives NullValue and higher bytes give unnamed values.
    /// </summary>
    internal enum WchapterSepValue
    {
        [System.ComponentModel.Description("hyphen")]
        Hyphen,
        [System.ComponentModel.Description("period")]
        Period,
        [System.ComponentModel.Description("colon")]
        Colon,
        [System.ComponentModel.Description("emDash")]
        Em_dash,
        [System.ComponentModel.Description("enDash")]
        En_dash,
        [System.ComponentModel.Description("null value")]
        NullValue,
    }

    #region Field(s)

    /// <summary>
    /// Both counters stay null until their sprm is applied, and BuildEntries then passes null into
    /// their descriptors.
    /// </summary>
    CounterValue2 lpageNumberStart;

    CounterValue2 lheadingStyle;

    WnumberFormatValue lpageNumberFormat = WnumberFormatValue.NullValue;


    WchapterSepValue lchapterSepValue = WchapterSepValue.NullValue;

    #endregion

    #region Methods(s)

    #region internal
    /// <summary>
    /// applies the Sprm and tells whether it is handled or not
    /// </summary>
    internal bool TryApplySprm(SprmEntry sprm)
    {
        bool flag = true;

        // Any opcode not listed leaves every field unchanged and makes the method return false.
        switch ((SprmOperation)sprm.GetSprm().GetOperationCode())
        {
            case SprmOperation.sprmScnsPgn:
                lchapterSepValue = (WchapterSepValue)sprm.ToBytes()[0];
                break;
            case SprmOperation.sprmSiHeadingPgn:
                lheadingStyle = new CounterValue2(sprm.ToBytes()[0]);
                break;
            case SprmOperation.sprmSNfcPgn:
                lpageNumberFormat = NoteProperties.FormatFromCode(sprm.ToBytes()[0]);
                break;
            case SprmOperation.sprmSPgnStart:
                // The start page is read as a 16-bit value from the first two operand bytes, so
                // this operand needs at least two bytes.
                lpageNumberStart = new CounterValue2(BitConverter.ToInt16(sprm.ToBytes(), 0));
                break;
            default:
                flag = false;
                break;
        }
        return flag;
    }

    #endregion

    #endregion
    #region IResources Members

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> datas = new List<ItemDescriptor2>();
        datas.Add(ItemDescriptor2.CreateDescribed<WnumberFormatValue>(StringDecoder2.GetString(1580671256), this.lpageNumberFormat));
        datas.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718625), (IIdentified2)this.lpageNumberStart));
        datas.Add(new ItemDescriptor2(StringDecoder2.GetString(1580671250), (IIdentified2)this.lheadingStyle));
        datas.Add(ItemDescriptor2.CreateDescribed<WchapterSepValue>(StringDecoder2.GetString(1580671266), this.lchapterSepValue));
        return datas.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    #endregion
}
