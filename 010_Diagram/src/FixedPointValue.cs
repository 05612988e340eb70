/*
 * Holds a value converted by SecondsToDays when built from a double; FormatText reverses it with
 * DaysToSeconds and adds "ans" in brackets, and SerializeBytes writes 0x2F followed by the
 * double's bytes from offset 1.
 */
using Aspose.Diagram;
using System;

	internal sealed class FixedPointValue : NumericRecord
	{
		public FixedPointValue(byte[] data, int size) : base(data, size)
		{
		}
		public FixedPointValue(double e) : base(0d)
		{
            this.SetValue(DiagramValueConverter.SecondsToDays(e, 4));
		}

		public override string FormatText(params string[] e)
		{
			double f = DiagramValueConverter.DaysToSeconds(this.GetValue(), 4);
			return string.Format("{0} [{1}]", DiagramValueConverter.FormatInvariantNumber(f), "ans");
		}

		public override byte[] SerializeBytes()
		{
			byte[] e = new byte[GetLength()];
			e[0] = 0x2F;
            byte[] f = BinaryConverter.CreateDoubleBytes(this.GetValue());
			Array.Copy(f, 0, e, 1, f.Length);
			return e;
		}

	}
