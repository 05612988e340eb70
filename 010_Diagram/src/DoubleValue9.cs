/*
 * Numeric record whose value goes through DiagramValueConverter.MilesToInches when built from a
 * double and through InchesToMiles for display. It serializes as a type byte followed by the
 * value's double bytes.
 */
using System;

internal sealed class DoubleValue9 : NumericRecord
{
    public DoubleValue9(byte[] buf, int offset) : base(buf, offset)
    {
    }

    public DoubleValue9(double val):base(0d)
    {
        this.SetValue(DiagramValueConverter.MilesToInches(val, 4));
    }

    public override string FormatText( params String[] encoding)
    {
      double val = DiagramValueConverter.InchesToMiles(this.GetValue(), 4);
      return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(val), StringTable.GetString2(-231453538));
    }

    public override byte[] SerializeBytes()
    {
      byte[] buf=new byte[this.GetRecordSize()];
      //Type
      buf[0]=(byte)0x44;
      // The value bytes follow the type byte at index 1; GetRecordSize sets the buffer length.
      byte[] b=BinaryConverter.CreateDoubleBytes(this.GetValue());
      Array.Copy(b,0,buf,1,b.Length);
      return buf;
    }
}
