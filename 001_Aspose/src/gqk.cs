/*
 * Converts a cell data-validation rule to and from a tagged binary record, turns several operand
 * types into wrapped values, and reads a column range from a token stream. For a write,
 * WriteValidation sizes and fills the record with flags, four strings and up to two formulas, then
 * each WriteAreas call appends the next batch of cell areas. ReadValidation goes the other way,
 * rebuilding a Validation from the same layout and stopping early if the data ends.
 * FormulaSerializer tests the operand against a fixed sequence of types, and the first match picks
 * how it is wrapped. ColumnRangeRecord2 reads tokens until a Kind 0 token, then stores the range
 * it collected.
 */
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// One instance is used for a whole validation: WriteValidation must run before WriteAreas, because
/// it sets the validation, the area offset and the per-record area limit that WriteAreas relies on.
/// </summary>
internal sealed class DataValidationRecord : TaggedBlock
{
    /// <summary>
    /// Supplies the ciyw value that ReadValidation passes when it creates a new Validation.
    /// </summary>
    [FieldFlag]
    private Aspose.Cells.Worksheet worksheet;

    /// <summary>
    /// Byte position where the area count goes, just after the second formula. WriteValidation sets
    /// it and each WriteAreas call starts writing there.
    /// </summary>
    private int areasOffset;

    /// <summary>
    /// How many 8-byte areas fit in one record after the fixed part, computed in WriteValidation.
    /// </summary>
    internal int MaxAreaCount;

    /// <summary>
    /// Total number of areas in the validation, taken from validation.cils.bzle().
    /// </summary>
    internal int areaCount;

    [FieldFlag]
    private Aspose.Cells.Validation validation;

    /// <summary>
    /// Running total of areas already written, so that the next WriteAreas call resumes where the
    /// last one stopped.
    /// </summary>
    private int writtenAreaCount;

	internal DataValidationRecord(Aspose.Cells.Worksheet worksheet)
	{
        // Every record built by this class carries this fixed tag.
        SetTag((short)446);
        this.worksheet = worksheet;
    }

    /// <summary>
    /// Returns false and writes nothing when cimk() is true or the validation has no areas.
    /// Otherwise it fills Data with everything except the areas and returns true.
    /// </summary>
    internal bool WriteValidation(Aspose.Cells.Validation validation)
    {
        if (validation.cimk())
        {
            return false;
        }
        this.validation = validation;
        this.areaCount = validation.cils.bzle();
        if (this.areaCount == 0)
        {
            return false;
        }
        // The base 14 bytes are the 4 leading flag bytes, two 4-byte formula headers and the
        // 2-byte area count, which matches how offset moves below.
        int size = 14;
        byte[] inputTitleBytes = StringCodec.acha(validation.InputTitle);
        size += this.GetStringSize(inputTitleBytes);
        byte[] inputMessageBytes = StringCodec.acha(validation.InputMessage);
        size += this.GetStringSize(inputMessageBytes);
        byte[] errorTitleBytes = StringCodec.acha(validation.ErrorTitle);
        size += this.GetStringSize(errorTitleBytes);
        byte[] errorMessageBytes = StringCodec.acha(validation.ErrorMessage);
        size += this.GetStringSize(errorMessageBytes);
        int headerLength = 2;
        byte[] formula1 = null;
        // A first formula is written only when the type is not AnyValue and cilt is present. Its
        // 2-byte header is stripped before writing, so only Length - 2 bytes count toward the
        // size.
        if (validation.Type != Aspose.Cells.ValidationType.AnyValue && validation.cilt != null)
        {
            formula1 = validation.cilt;
        }
        if (formula1 != null)
        {
            size += formula1.Length - headerLength;
        }
        byte[] formula2 = null;
        // A second formula applies only to Between and NotBetween, and only for types other than
        // List, Custom and AnyValue.
        if (validation.Operator == Aspose.Cells.OperatorType.Between || validation.Operator == Aspose.Cells.OperatorType.NotBetween)
        {
            if (validation.Type != Aspose.Cells.ValidationType.List && validation.Type != Aspose.Cells.ValidationType.Custom && validation.Type != Aspose.Cells.ValidationType.AnyValue)
            {
                formula2 = validation.cilu;
            }
        }
        if (formula2 != null)
        {
            size += formula2.Length - headerLength;
        }
        // Example: a fixed part of 40 bytes gives (8224 - 40) / 8 = 1023 areas. When there are
        // more areas than that, the buffer is sized for one full batch and later batches come from
        // further WriteAreas calls.
        this.MaxAreaCount = (8224 - size) / 8;
        if (this.areaCount > this.MaxAreaCount)
        {
            size += this.MaxAreaCount * 8;
        }
        else
        {
            size += this.areaCount * 8;
        }
        this.SetSize((short)size);
        this.Data = new byte[size];
        // The low bits of byte 0 hold a type code. AnyValue has no case, so it stays 0, which
        // ReadValidation maps back to AnyValue.
        switch (validation.Type)
        {
            case Aspose.Cells.ValidationType.Custom:
                this.Data[0] = 7;
                break;
            case Aspose.Cells.ValidationType.Date:
                this.Data[0] = 4;
                break;
            case Aspose.Cells.ValidationType.Decimal:
                this.Data[0] = 2;
                break;
            case Aspose.Cells.ValidationType.List:
                this.Data[0] = 3;
                // Byte 1 gets 2 when the drop-down is off. ReadValidation reads InCellDropDown as
                // true when that bit is clear.
                if (!validation.InCellDropDown)
                {
                    this.Data[1] = 2;
                }
                // Sets bit 128 when the whole first formula is a single token with code 23. Byte 3
                // holds the character count n and byte 4 is a width flag. With flag 0 the formula
                // must be exactly n + 5 bytes long (n = 5 gives 10), and with flag 1 it must be 2n
                // + 5 bytes.
                if (formula1 != null && formula1.Length != 0 && formula1[headerLength] == 23)
                {
                    if (formula1[(headerLength + 2)] == 0)
                    {
                        if (formula1.Length == (int)formula1[(headerLength + 1)] + 3 + headerLength)
                        {
                            this.Data[0] |= 128;
                        }
                    }
                    else if (formula1[(headerLength + 2)] == 1 && formula1.Length == 2 * formula1[(headerLength + 1)] + 3 + headerLength)
                    {
                        this.Data[0] |= 128;
                    }
                }
                break;
            case Aspose.Cells.ValidationType.TextLength:
                this.Data[0] = 6;
                break;
            case Aspose.Cells.ValidationType.Time:
                this.Data[0] = 5;
                break;
            case Aspose.Cells.ValidationType.WholeNumber:
                this.Data[0] = 1;
                break;
        }
        // Stop has no case and leaves these bits 0, which ReadValidation turns back into Stop.
        switch (validation.AlertStyle)
        {
            case Aspose.Cells.ValidationAlertType.Information:
                {
                    this.Data[0] |= 32;
                    break;
                }
            case Aspose.Cells.ValidationAlertType.Warning:
                {
                    this.Data[0] |= 16;
                    break;
                }
        }
        if (validation.IgnoreBlank)
        {
            this.Data[1] |= 1;
        }
        if (validation.ShowInput)
        {
            // Byte 2 is assigned here rather than OR-ed, so it starts from this value before the
            // error and operator bits are added.
            this.Data[2] = 4;
        }
        if (validation.ShowError)
        {
            this.Data[2] |= 8;
        }
        // Between sets no operator bits. The value 0 in bits 16 to 112 of byte 2 is what
        // ReadValidation reads back as Between.
        switch (validation.Operator)
        {
            case Aspose.Cells.OperatorType.Equal:
                {
                    this.Data[2] |= 32;
                    break;
                }
            case Aspose.Cells.OperatorType.GreaterOrEqual:
                {
                    this.Data[2] |= 96;
                    break;
                }
            case Aspose.Cells.OperatorType.GreaterThan:
                {
                    this.Data[2] |= 64;
                    break;
                }
            case Aspose.Cells.OperatorType.LessOrEqual:
                {
                    this.Data[2] |= 112;
                    break;
                }
            case Aspose.Cells.OperatorType.LessThan:
                {
                    this.Data[2] |= 80;
                    break;
                }
            case Aspose.Cells.OperatorType.NotBetween:
                {
                    this.Data[2] |= 16;
                    break;
                }
            case Aspose.Cells.OperatorType.NotEqual:
                {
                    this.Data[2] |= 48;
                    break;
                }
        }
        // Strings are written in the order input title, error title, input message, error message.
        // This differs from the order in which their sizes were added, but the total is the same.
        int offset = 4;
        // A missing string becomes 4 bytes: a count of 1, a flag of 0 and a zero character. The
        // buffer starts zeroed, so only the 1 has to be written. ReadString treats this pattern as
        // null.
        if (inputTitleBytes == null)
        {
            this.Data[offset] = 1;
            offset += 4;
        }
        else
        {
            // Each present string has a 2-byte character count from the low bytes of the int, then
            // a flag byte that is 1 when the encoded byte count differs from the character count,
            // then the encoded bytes.
            System.Array.Copy(System.BitConverter.GetBytes(validation.InputTitle.Length), 0, this.Data, offset, 2);
            if (validation.InputTitle.Length != inputTitleBytes.Length)
            {
                this.Data[(offset + 2)] = 1;
            }
            offset += 3;
            System.Array.Copy(inputTitleBytes, 0, this.Data, offset, inputTitleBytes.Length);
            offset += inputTitleBytes.Length;
        }
        if (errorTitleBytes == null)
        {
            this.Data[offset] = 1;
            offset += 4;
        }
        else
        {
            System.Array.Copy(System.BitConverter.GetBytes(validation.ErrorTitle.Length), 0, this.Data, offset, 2);
            if (validation.ErrorTitle.Length != errorTitleBytes.Length)
            {
                this.Data[(offset + 2)] = 1;
            }
            offset += 3;
            System.Array.Copy(errorTitleBytes, 0, this.Data, offset, errorTitleBytes.Length);
            offset += errorTitleBytes.Length;
        }
        if (inputMessageBytes == null)
        {
            this.Data[offset] = 1;
            offset += 4;
        }
        else
        {
            System.Array.Copy(System.BitConverter.GetBytes(validation.InputMessage.Length), 0, this.Data, offset, 2);
            if (validation.InputMessage.Length != inputMessageBytes.Length)
            {
                this.Data[(offset + 2)] = 1;
            }
            offset += 3;
            System.Array.Copy(inputMessageBytes, 0, this.Data, offset, inputMessageBytes.Length);
            offset += inputMessageBytes.Length;
        }
        if (errorMessageBytes == null)
        {
            this.Data[offset] = 1;
            offset += 4;
        }
        else
        {
            System.Array.Copy(System.BitConverter.GetBytes(validation.ErrorMessage.Length), 0, this.Data, offset, 2);
            if (validation.ErrorMessage.Length != errorMessageBytes.Length)
            {
                this.Data[(offset + 2)] = 1;
            }
            offset += 3;
            System.Array.Copy(errorMessageBytes, 0, this.Data, offset, errorMessageBytes.Length);
            offset += errorMessageBytes.Length;
        }
        // Each formula slot has a 2-byte length and 2 further bytes, then the formula body without
        // its 2-byte header. An absent formula leaves 4 zero bytes, which ReadValidation reads as
        // length 0.
        if (formula1 == null)
        {
            offset += 4;
        }
        else
        {
            ValueConverter.WriteInt16(this.Data, offset, (short)(formula1.Length - headerLength));
            offset += 4;
            System.Array.Copy(formula1, headerLength, this.Data, offset, formula1.Length - headerLength);
            offset += formula1.Length - headerLength;
        }
        if (formula2 == null)
        {
            offset += 4;
        }
        else
        {
            ValueConverter.WriteInt16(this.Data, offset, (short)(formula2.Length - headerLength));
            offset += 4;
            System.Array.Copy(formula2, headerLength, this.Data, offset, formula2.Length - headerLength);
            offset += formula2.Length - headerLength;
        }
        // Saved so that WriteAreas can place the area count directly after the formulas.
        this.areasOffset = offset;
        return true;
    }

    /// <summary>
    /// Writes the next batch of up to MaxAreaCount areas and returns false when none are left.
    /// Example: with 2500 areas and a limit of 1023, calls write 1023, 1023 and 454 areas, and the
    /// fourth call returns false.
    /// </summary>
    internal bool WriteAreas()
    {
        int count = (this.areaCount - this.writtenAreaCount > this.MaxAreaCount) ? this.MaxAreaCount : (this.areaCount - this.writtenAreaCount);
        if (count == 0)
        {
            return false;
        }
        int offset = this.areasOffset;
        // The record size is reset for this batch, and Data is cut down when the batch is smaller
        // than the current buffer.
        this.SetSize((short)(offset + 2 + count * 8));
        if (this.GetSize() < (int)this.Data.Length)
        {
            byte[] trimmed = new byte[this.GetSize()];
            System.Array.Copy(this.Data, 0, trimmed, 0, trimmed.Length);
            this.Data = trimmed;
        }
        // Writes the batch's area count as the low 2 bytes of the int.
        System.Array.Copy(System.BitConverter.GetBytes(count), 0, this.Data, offset, 2);
        offset += 2;
        for (int index = 0; index < count; index++)
        {
            // Each area takes 8 bytes: the start and end rows as 16-bit values, then the start and
            // end columns as one byte each in 2-byte slots whose high byte is left as it was.
            Aspose.Cells.CellArea area = this.validation.cils[index + this.writtenAreaCount];
            System.Array.Copy(System.BitConverter.GetBytes((ushort)area.StartRow), 0, this.Data, offset, 2);
            offset += 2;
            System.Array.Copy(System.BitConverter.GetBytes((ushort)area.EndRow), 0, this.Data, offset, 2);
            offset += 2;
            this.Data[offset] = (byte)area.StartColumn;
            offset += 2;
            this.Data[offset] = (byte)area.EndColumn;
            offset += 2;
        }
        this.writtenAreaCount += count;
        return true;
    }

    /// <summary>
    /// A present string costs its bytes plus 3 (count and flag). A missing one costs the 4-byte
    /// placeholder written in WriteValidation.
    /// </summary>
    private int GetStringSize(byte[] data)
    {
        if (data != null)
        {
            return (int)data.Length + 3;
        }
        return 4;
    }

    /// <summary>
    /// Takes the buffer as Data and decodes it into a new Validation. A truncated record returns
    /// the part decoded so far, but an area count of 0 returns null.
    /// </summary>
    internal Aspose.Cells.Validation ReadValidation(byte[] data, int size)
    {
        this.SetSize((short)size);
        this.Data = data;
        Aspose.Cells.Validation validation = new Aspose.Cells.Validation(this.worksheet.ciyw);
        validation.cilq = true;
        // The low 4 bits give the type. Values 8 to 15 match no case and leave Type at the
        // Validation default.
        int flags = data[0] & 15;
        switch (flags)
        {
            case 0:
                validation.Type = Aspose.Cells.ValidationType.AnyValue;
                break;
            case 1:
                validation.Type = Aspose.Cells.ValidationType.WholeNumber;
                break;
            case 2:
                validation.Type = Aspose.Cells.ValidationType.Decimal;
                break;
            case 3:
                validation.Type = Aspose.Cells.ValidationType.List;
                break;
            case 4:
                validation.Type = Aspose.Cells.ValidationType.Date;
                break;
            case 5:
                validation.Type = Aspose.Cells.ValidationType.Time;
                break;
            case 6:
                validation.Type = Aspose.Cells.ValidationType.TextLength;
                break;
            case 7:
                validation.Type = Aspose.Cells.ValidationType.Custom;
                break;
        }
        // Bits 16 to 64 of byte 0 give the alert style. The value 48, and anything with bit 64
        // set, matches no case.
        flags = data[0] & 112;
        switch (flags)
        {
            case 0:
                validation.AlertStyle = Aspose.Cells.ValidationAlertType.Stop;
                break;
            case 16:
                validation.AlertStyle = Aspose.Cells.ValidationAlertType.Warning;
                break;
            case 32:
                validation.AlertStyle = Aspose.Cells.ValidationAlertType.Information;
                break;
        }
        flags = data[1];
        validation.IgnoreBlank = (flags & 1) != 0;
        validation.InCellDropDown = (flags & 2) == 0;
        // Joins bits 2 to 7 of byte 1 with bits 0 and 1 of byte 2. For example, byte 1 = 12 and
        // byte 2 = 0 give 12 >> 2 = 3. Values above 10 fall back to flag 0.
        int value = ((data[2] & 3) << 6) + ((flags & 252) >> 2);
        switch (value)
        {
            case 0:
                validation.cimk((DataValidationFlag)0);
                break;
            case 1:
                validation.cimk((DataValidationFlag)1);
                break;
            case 2:
                validation.cimk((DataValidationFlag)2);
                break;
            case 3:
                validation.cimk((DataValidationFlag)3);
                break;
            case 4:
                validation.cimk((DataValidationFlag)4);
                break;
            case 5:
                validation.cimk((DataValidationFlag)5);
                break;
            case 6:
                validation.cimk((DataValidationFlag)6);
                break;
            case 7:
                validation.cimk((DataValidationFlag)7);
                break;
            case 8:
                validation.cimk((DataValidationFlag)8);
                break;
            case 9:
                validation.cimk((DataValidationFlag)9);
                break;
            case 10:
                validation.cimk((DataValidationFlag)10);
                break;
            default:
                validation.cimk((DataValidationFlag)0);
                break;
        }
        flags = data[2];
        validation.ShowInput = (flags & 4) != 0;
        validation.ShowError = (flags & 8) != 0;
        // The top 4 bits of byte 2 give the operator. Values with bit 128 set match no case.
        value = flags & 240;
        switch (value)
        {
            case 0:
                {
                    validation.Operator = Aspose.Cells.OperatorType.Between;
                    break;
                }
            case 16:
                {
                    validation.Operator = Aspose.Cells.OperatorType.NotBetween;
                    break;
                }
            case 32:
                {
                    validation.Operator = Aspose.Cells.OperatorType.Equal;
                    break;
                }
            case 48:
                {
                    validation.Operator = Aspose.Cells.OperatorType.NotEqual;
                    break;
                }
            case 64:
                {
                    validation.Operator = Aspose.Cells.OperatorType.GreaterThan;
                    break;
                }
            case 80:
                {
                    validation.Operator = Aspose.Cells.OperatorType.LessThan;
                    break;
                }
            case 96:
                {
                    validation.Operator = Aspose.Cells.OperatorType.GreaterOrEqual;
                    break;
                }
            case 112:
                {
                    validation.Operator = Aspose.Cells.OperatorType.LessOrEqual;
                    break;
                }
        }
        // Reads are bounded by the smaller of the declared size and the buffer length, so a short
        // or oversized size value cannot read past either.
        int limit = System.Math.Min((int)this.GetSize(), data.Length);
        int offset = 4;
        validation.InputTitle = this.ReadString(data, ref offset, limit);
        validation.ErrorTitle = this.ReadString(data, ref offset, limit);
        // Each early return hands back the fields decoded so far, leaving the later strings,
        // formulas and areas at their defaults.
        if (offset + 3 > limit)
        {
            return validation;
        }
        validation.InputMessage = this.ReadString(data, ref offset, limit);
        if (offset + 3 > limit)
        {
            return validation;
        }
        validation.ErrorMessage = this.ReadString(data, ref offset, limit);
        if (offset + 4 > limit)
        {
            return validation;
        }
        int length = (byte)data[offset];
        // The formula length is a 16-bit value. The cursor then skips 4 bytes, the length plus 2
        // more, as WriteValidation lays them out.
        length = System.BitConverter.ToUInt16(data, offset);
        offset += 4;
        if (length != 0)
        {
            if (offset + length > limit)
            {
                return validation;
            }
            // Restores the 2-byte length header that WriteValidation strips, so cilt has the same
            // shape it is written from.
            validation.cilt = new byte[length + 2];
            ValueConverter.WriteInt16(validation.cilt, 0, (short)length);
            System.Array.Copy(data, offset, validation.cilt, 2, length);
            offset += length;
        }
        if (offset + 4 > limit)
        {
            return validation;
        }
        length = System.BitConverter.ToUInt16(data, offset);
        offset += 4;
        if (length != 0)
        {
            if (offset + length > limit)
            {
                return validation;
            }
            validation.cilu = new byte[length + 2];
            ValueConverter.WriteInt16(validation.cilu, 0, (short)length);
            System.Array.Copy(data, offset, validation.cilu, 2, length);
            offset += length;
        }
        if (offset + 2 > limit)
        {
            return validation;
        }
        ushort areaCount = System.BitConverter.ToUInt16(data, offset);
        // A record with no areas yields null rather than a partial validation.
        if (areaCount == 0)
        {
            return null;
        }
        offset += 2;
        // Stops at the declared count or at the end of the bounded data, whichever comes first, so
        // a short record gives fewer areas.
        for (int index = 0; index < areaCount && offset + 8 <= limit; index++)
        {
            validation.cils.bzlb(this.ReadCellArea(data, offset));
            offset += 8;
        }
        return validation;
    }

    /// <summary>
    /// Reads the start and end rows as 16-bit values and the start and end columns as single bytes.
    /// The caller advances its own offset by 8, so the local offset changes here do not reach it.
    /// </summary>
    private Aspose.Cells.CellArea ReadCellArea(byte[] data, int offset)
    {
        Aspose.Cells.CellArea cellArea = default(Aspose.Cells.CellArea);
        cellArea.StartRow = System.BitConverter.ToUInt16(data, offset);
        offset += 2;
        cellArea.EndRow = System.BitConverter.ToUInt16(data, offset);
        cellArea.StartColumn = (int)data[offset + 2];
        cellArea.EndColumn = (int)data[offset + 4];
        offset += 6;
        return cellArea;
    }

    [BoolFlag(true)]
    private string ReadString(byte[] data, ref int offset, int limit)
    {
        if (offset + 3 > limit || offset + 3 > data.Length)
        {
            offset += 3;
            return null;
        }
        ushort length = (ushort)System.BitConverter.ToUInt16(data, offset);
        if (length == 0)
        {
            offset += 3;
            return null;
        }
        // Matches the 4-byte placeholder that WriteValidation writes for a missing string (count
        // 1, flag 0, zero character) and turns it back into null.
        if (length == 0 || (length == 1 && data[offset + 2] == 0 && offset + 3 < data.Length && data[offset + 3] == 0))
        {
            offset += 4;
            return null;
        }
        offset += 2;
        // Flag 0 means one byte per character. Each byte goes into the low byte of a 2-byte slot
        // before UTF-16 little-endian decoding. For example, length 3 uses 2 + 1 + 3 = 6 bytes.
        if (data[offset] == 0)
        {
            if (offset + 1 + (int)length > limit)
            {
                offset += length + 1;
                return null;
            }
            byte[] bytes = new byte[2 * length];
            for (int index = 0; index < length; index++)
            {
                bytes[2 * index] = data[offset + index + 1];
            }
            offset += length + 1;
            return Encoding.Unicode.GetString(bytes);
        }
        // A nonzero flag means two bytes per character, read directly as UTF-16. For example,
        // length 3 uses 2 + 1 + 6 = 9 bytes.
        if (offset + 1 + length * 2 > limit)
        {
            offset += 2 * length + 1;
            return null;
        }
        string text = Encoding.Unicode.GetString(data, offset + 1, 2 * length);
        offset += 2 * length + 1;
        return text;
    }
}

internal static class FormulaSerializer
{
    /// <summary>
    /// A null operand throws ArgumentNullException, and so does an operand whose GetFlag() is true.
    /// Types are then tried in a fixed order and the first match returns, so an object matching
    /// several types takes the earliest branch.
    /// </summary>
    public static ValueWrapper Serialize(FlagOperand operand)
    {
        if (operand == null)
        {
            throw new System.ArgumentNullException(StringTable.xjd(-301629126));
        }
        if (operand.GetFlag())
        {
            throw new System.ArgumentException(StringTable.xjd(-301629129), StringTable.xjd(-301629177));
        }
        EncryptionHeader2 encryptionHeader = operand as EncryptionHeader2;
        if (encryptionHeader != null)
        {
            // The bytes come from a HashBuilder chain that adds the integer 1 and then the header,
            // and are finished by aujm().
            byte[] headerBytes = HashBuilder.aujl().aujl((int)1).aujl((IPayloadHolder)encryptionHeader).aujm();
            return new ValueWrapper(new FunctionWrapper(ChartRecordKeys.ChartKey084), headerBytes);
        }
        ChainSegment chainSegment = operand as ChainSegment;
        if (chainSegment != null)
        {
            int count = chainSegment.GetCount();
            // Same key as the branch above. Here the integer added is the segment's own count, and
            // it is followed by the segment payload.
            byte[] segmentBytes = HashBuilder.aujl().aujl(count).aujl((IPayloadHolder)chainSegment.GetPayload()).aujm();
            return new ValueWrapper(new FunctionWrapper(ChartRecordKeys.ChartKey084), segmentBytes);
        }
        PublicPoint publicPoint = operand as PublicPoint;
        if (publicPoint != null)
        {
            byte[] pointBytes = publicPoint.ToBytes();
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(publicPoint.GetOptions())), pointBytes);
        }
        BinaryPayload2 binaryPayload = operand as BinaryPayload2;
        if (binaryPayload != null)
        {
            byte[] payloadBytes = binaryPayload.GetPayloadCopy();
            // These branches pick the function wrapper through EnumMappings.acky, using a value
            // from the operand, and they differ in how they wrap the operand's bytes.
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(binaryPayload.GetSettings())), (new BinaryWrapper(payloadBytes)));
        }
        RecordWrapper recordWrapper = operand as RecordWrapper;
        if (recordWrapper != null)
        {
            byte[] recordBytes = recordWrapper.bjsg();
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(recordWrapper.bana())), (new BigIntegerValue(recordBytes)));
        }
        EncodedBlob encodedBlob = operand as EncodedBlob;
        if (encodedBlob != null)
        {
            byte[] decodedBytes = encodedBlob.GetDecodedData();
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(encodedBlob.bglg())), (new DerSequence((new BigIntegerValue(decodedBytes)))));
        }
        ByteArrayWrapper byteArrayWrapper = operand as ByteArrayWrapper;
        if (byteArrayWrapper != null)
        {
            byte[] wrappedBytes = byteArrayWrapper.GetBytes();
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(byteArrayWrapper.blvr())), (new BigIntegerValue(wrappedBytes)));
        }
        EncodedIndex encodedIndex = operand as EncodedIndex;
        if (encodedIndex != null)
        {
            byte[] array = encodedIndex.rtv();
            // Builds a new array one byte longer than rtv() returns. The first byte comes from
            // GetItem().bpxl() and the rtv() bytes follow it.
            byte[] array2 = new byte[(int)array.Length + 1];
            array2[0] = (byte)encodedIndex.GetItem().bpxl();
            System.Array.Copy(array, 0, array2, 1, array.Length);
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(encodedIndex.GetItem())), array2);
        }
        KeyIvPair keyIvPair = operand as KeyIvPair;
        if (keyIvPair != null)
        {
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(keyIvPair.GetOwner())), keyIvPair.GetCombinedBytes());
        }
        BinaryPayload5 binaryPayload5 = operand as BinaryPayload5;
        if (binaryPayload5 != null)
        {
            byte[] payload5Bytes = binaryPayload5.GetPayloadCopy();
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(binaryPayload5.GetOwner())), payload5Bytes);
        }
        cmr cmr = operand as cmr;
        if (cmr != null)
        {
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(cmr.biui())), new ByteBuffer4(cmr.agtc()));
        }
        KeyMaterial keyMaterial = operand as KeyMaterial;
        if (keyMaterial != null)
        {
            byte[] keyBytes = keyMaterial.ToBytes();
            return new ValueWrapper(new FunctionWrapper(EnumMappings.acky(keyMaterial.GetParentContext())), keyBytes);
        }
        // An operand that matches none of the types throws ArgumentException, with the operand's
        // type name added to the message.
        throw new System.ArgumentException(StringTable.xjd(-301629060) + StringHelpers.GetTypeName(operand));
    }
}

/// <summary>
/// Holds a column range and some field flags. It is filled from a token stream by MergeFrom and can
/// report an encoded size.
/// </summary>
internal sealed class ColumnRangeRecord2
{
    internal int FirstColumn;

	internal int LastColumn;

	internal bool Hidden;

	internal bool HasFirstColumn;

	internal bool HasLastColumn;

	internal bool HasHidden;

	private int readerLimit;

	/// <summary>
	/// -1 means no size has been computed yet. Any other value is returned as it is, so changing
	/// the fields later does not change the reported size unless this is set back to -1.
	/// </summary>
	internal int CachedSize = -1;

	internal ColumnRangeRecord2()
	{
        this.HasFirstColumn = false;
        this.HasLastColumn = false;
        this.HasHidden = false;
    }

    /// <summary>
    /// Loops over tokens until a Kind 0 token, then adds one entry to record.acll and returns. Kind
    /// 1 sets FirstColumn, Kind 2 sets LastColumn, and any other token is passed to reader.bqyq
    /// with its payload.
    /// </summary>
    internal void MergeFrom(RecordReader4 reader, ProtoRecord record)
    {
        this.readerLimit = reader.bqzm();
        // -1 marks a column that was not read. If no Kind 2 token appears, FirstColumn is used for
        // both values of the entry.
        this.FirstColumn = -1;
        this.LastColumn = -1;
        do
        {
            ParseToken token = reader.bqyr();
            switch (token.Kind)
            {
                case 0:
                    {
                        if (this.LastColumn != -1)
                        {
                            record.acll.Add(this.LastColumn, this.FirstColumn);
                        }
                        else
                        {
                            record.acll.Add(this.FirstColumn, this.FirstColumn);
                        }
                        return;
                    }
                case 1:
                    {
                        this.FirstColumn = (int)reader.bqyw();
                        break;
                    }
                case 2:
                    {
                        this.LastColumn = (int)reader.bqyw();
                        break;
                    }
                default:
                    {
                        reader.bqyq(token.Payload);
                        break;
                    }
            }
        }
        while (true);
    }

    internal void MergeFrom(BlockVisitor visitor)
    {
    }

    /// <summary>
    /// Returns the cached size if there is one, and otherwise computes and caches it.
    /// </summary>
    internal int GetSize()
    {
        int num = this.CachedSize;
        if (num != -1)
        {
            return num;
        }
        return this.ComputeSize();
    }

    /// <summary>
    /// Adds NumberCodec.bgts for each field whose Has flag is set, using 1, 2 and 3 as the first
    /// argument, then stores the total in CachedSize. With no flags set the size is 0.
    /// </summary>
    internal int ComputeSize()
    {
        int num = this.CachedSize;
        if (num != -1)
        {
            return num;
        }
        num = 0;
        if (this.HasFirstColumn)
        {
            this.FirstColumn = 1;
            num += NumberCodec.bgts(1, (long)this.FirstColumn);
        }
        if (this.HasLastColumn)
        {
            num += NumberCodec.bgts(2, (long)this.LastColumn);
        }
        if (this.HasHidden)
        {
            this.Hidden = true;
            num += NumberCodec.bgts(3, this.Hidden);
        }
        this.CachedSize = num;
        return num;
    }
}
