/*
 * Reads a shape's transform cells from a fixed-layout binary record. From the trailing blocks of
 * the same record it then reads the shape's foreign image cells, line and fill. The record's
 * length decides which transform cells are present, so shorter records stop before the later ones.
 * Afterwards OnEndRead passes each transform cell's formula error, the master's matching one and a
 * bit from a mask in the record to ResolveUnitFormula.
 */
using System;

internal sealed class ShapeGeometryReader : FormulaRecordReader
{
    private Aspose.Diagram.Shape _shape;
    private DocumentContext2 _parent;

    private Aspose.Diagram.XForm _xf;

    private byte[] _data;

    public ShapeGeometryReader(DocumentContext2 parent, Aspose.Diagram.Shape shape, BlockSegment segment)
        : base(parent, segment.GetData(), shape.afny(), 73)
    {
        _parent = parent;
        this._shape = shape;
        this._xf = shape.XForm;
        _data = segment.GetData();
    }

    protected override void OnEndRead()
    {
        if (_data.Length <= 68)
            return;

        // The mask is the 16-bit value at bytes 67 and 68, so the record must be longer than 68
        // bytes. Each cell passes its ordinal and the bit 1 << ordinal, so PinX uses 1 and
        // ResizeMode uses 512.
        int num = BinaryConverter.ReadInt16(_data, 67);
        // Without a master shape, null is passed in place of every master formula error.
        Aspose.Diagram.XForm xForm = this.GetMasterShape() == null ? null : this.GetMasterShape().XForm;
        this.ResolveUnitFormula(this._xf.PinX.Ufe, xForm == null ? null : xForm.PinX.Ufe, 0, num, 1);
        this.ResolveUnitFormula(this._xf.PinY.Ufe, xForm == null ? null : xForm.PinY.Ufe, 1, num, 2);
        this.ResolveUnitFormula(this._xf.Width.Ufe, xForm == null ? null : xForm.Width.Ufe, 2, num, 4);
        this.ResolveUnitFormula(this._xf.Height.Ufe, xForm == null ? null : xForm.Height.Ufe, 3, num, 8);
        this.ResolveUnitFormula(this._xf.LocPinX.Ufe, xForm == null ? null : xForm.LocPinX.Ufe, 4, num, 16);
        this.ResolveUnitFormula(this._xf.LocPinY.Ufe, xForm == null ? null : xForm.LocPinY.Ufe, 5, num, 32);
        this.ResolveUnitFormula(this._xf.Angle.Ufe, xForm == null ? null : xForm.Angle.Ufe, 6, num, 64);
        this.ResolveUnitFormula(this._xf.FlipX.Ufe, xForm == null ? null : xForm.FlipX.Ufe, 7, num, 128);
        this.ResolveUnitFormula(this._xf.FlipY.Ufe, xForm == null ? null : xForm.FlipY.Ufe, 8, num, 256);
        this.ResolveUnitFormula(this._xf.ResizeMode.Ufe, xForm == null ? null : xForm.ResizeMode.Ufe, 9, num, 512);
    }

    protected override void OnRead()
    {
        this.ReadPinX();
        this.ReadPinY();
        this.ReadWidth();
        this.ReadHeight();
        // Each cell is an error byte followed by its value, nine bytes on from the previous cell,
        // starting at offset 4. A 50-byte record, for example, reads LocPinX and stops before
        // LocPinY.
        if (_data.Length > 49)
            this.ReadLocPinX();
        if (_data.Length > 58)
            this.ReadLocPinY();
        // Angle and FlipX share one guard. FlipX and FlipY have no error byte, and ResizeMode is
        // one raw byte at offset 69 cast to its enum.
        if (_data.Length > 67)
            this.ReadAngle();
        if (_data.Length > 67)
            this.ReadFlipX();
        if (_data.Length > 68)
            this.ReadFlipY();
        if (_data.Length > 69)
            this.ReadResizeMode();
        // Any exception from the block walk or from the foreign, line or fill readers is caught
        // and dropped, so the transform cells read above stay set.
        try
        {
            // Blocks after offset 72 are walked by the length byte at index + 1. A zero or
            // oversized length ends the walk three bytes on. A 48 at index + 2 ends it one byte
            // on, which leaves that 48 at index + 1.
            int index = 72;
            while (index < _data.Length - 2)
            {
                int num2 = (int)_data[index + 1];

                if (num2 <= 0 || num2 >= _data.Length)
                {
                    index = index + 3;
                    break;
                }
                if (_data[index + 2] == (byte)48)
                {
                    index++;
                    break;
                }
                index = index + num2;
            }

            FormulaRecordReader reader;
            int num;
            if (_shape.Type == Aspose.Diagram.TypeValue.Foreign)
            {
                // Foreign shapes always restart at offset 236, where the image cells sit at fixed
                // positions. The line check below then uses that offset as well.
                index = 236;
                byte[] array = new byte[this._data.Length - index];
                Array.Copy(this._data, index, array, 0, this._data.Length - index);
                this.ReadForeign(array);
            }

            // A 48 right after index marks a line block, which is copied from index + 1 to the end
            // and given to the line reader.
            if (index < _data.Length - 1 && this._data[index + 1] == (byte)48)
            {
                byte[] array2 = new byte[this._data.Length - index - 1];
                Array.Copy(this._data, index + 1, array2, 0, this._data.Length - index - 1);
                if (this._shape.Line == null)
                    this._shape.afob(new Aspose.Diagram.Line(this._shape.afny()));
                if (this._shape.Fill == null)
                    this._shape.afob(new Aspose.Diagram.Fill(this._shape.afny()));
                reader = new LineStyleSerializer(_parent, _shape.Line, array2);
                reader.ProcessMode(ExecutionMode.Normal);
                // The walk resumes 48 bytes on and hops by length bytes until a length is zero or
                // would reach the end. What lies after that point is read as fill.
                index += 48;
                while (index < this._data.Length - 1)
                {
                    num = (int)this._data[index + 1];
                    if (num <= 0 || index + num >= this._data.Length)
                        break;
                    index += num;
                }

                if (index < this._data.Length)
                {
                    byte[] array3 = new byte[this._data.Length - index - 1];
                    Array.Copy(this._data, index + 1, array3, 0, this._data.Length - index - 1);
                    reader = new FillWriter2(_parent, this._shape.Fill, array3);
                    reader.ProcessMode(ExecutionMode.Normal);
                }
            }

            else if (this._data.Length > 480)
            {
                if (this._shape.Fill == null)
                    this._shape.afob(new Aspose.Diagram.Fill(this._shape.afny()));
                // With no line block, a record longer than 480 bytes is read as fill from the
                // fixed offset 332.
                index = 332;
                byte[] array = new byte[this._data.Length - index];
                Array.Copy(this._data, index, array, 0, this._data.Length - index);
                reader = new FillWriter2(_parent, this._shape.Fill, array);
                reader.ProcessMode(ExecutionMode.Normal);
            }
        }

        catch (Exception)
        {

        }
    }

    private void ReadForeign(byte[] bytes)
    {
        if (this._shape.Foreign == null)
            this._shape.afob(new Aspose.Diagram.Foreign(this._shape.afny()));
        this.ReadImgOffsetX();
        this.ReadImgOffsetY();
        this.ReadImgWidth();
        this.ReadImgHeight();
    }

    private void ReadImgOffsetX()
    {
        this.ReadValue(this._shape.Foreign.ImgOffsetX.Ufe, 236);
        this.ReadValue(this._shape.Foreign.ImgOffsetX, 237);
    }

    private void ReadImgOffsetY()
    {
        this.ReadValue(this._shape.Foreign.ImgOffsetY.Ufe, 245);
        this.ReadValue(this._shape.Foreign.ImgOffsetY, 246);
    }

    private void ReadImgWidth()
    {
        this.ReadValue(this._shape.Foreign.ImgWidth.Ufe, 254);
        this.ReadValue(this._shape.Foreign.ImgWidth, 255);
    }

    private void ReadImgHeight()
    {
        this.ReadValue(this._shape.Foreign.ImgHeight.Ufe, 263);
        this.ReadValue(this._shape.Foreign.ImgHeight, 264);
    }

    private void ReadPinX()
    {
        this.ReadValue(this._xf.PinX.Ufe, 4);
        this.ReadValue(this._xf.PinX, 5);
    }

    private void ReadPinY()
    {
        this.ReadValue(this._xf.PinY.Ufe, 13);
        this.ReadValue(this._xf.PinY, 14);
    }

    private void ReadWidth()
    {
        this.ReadValue(this._xf.Width.Ufe, 22);
        this.ReadValue(this._xf.Width, 23);
    }

    private void ReadHeight()
    {
        this.ReadValue(this._xf.Height.Ufe, 31);
        this.ReadValue(this._xf.Height, 32);
    }

    private void ReadLocPinX()
    {
        this.ReadValue(this._xf.LocPinX.Ufe, 40);
        this.ReadValue(this._xf.LocPinX, 41);
    }

    private void ReadLocPinY()
    {
        this.ReadValue(this._xf.LocPinY.Ufe, 49);
        this.ReadValue(this._xf.LocPinY, 50);
    }

    private void ReadAngle()
    {
        this.ReadValue(this._xf.Angle.Ufe, 58);
        this.ReadValue(this._xf.Angle, 59);
    }

    private void ReadFlipX()
    {
        this.ReadValue(this._xf.FlipX, 67);
    }

    private void ReadFlipY()
    {
        this.ReadValue(this._xf.FlipY, 68);
    }

    private void ReadResizeMode()
    {
        this._xf.ResizeMode.Value = (Aspose.Diagram.ResizeModeValue)this._data[69];
    }
}
