using System;

/// <summary>
/// Pivot Cache View Fields Record
/// </summary>
internal sealed class PivotFieldRecord3 : TaggedBlock
{
	internal PivotFieldRecord3()
	{
		this.SetTag(177);
	}

	internal void FillPayload(PivotFieldState state)
	{
		int i;
		int findices;
		ushort bits;

		Aspose.Cells.Pivot.PivotField pivotField = state.Field;

		// 8 header bytes plus 2 for the name length, followed by the encoded name. The size is
		// cast to short, so the name must encode to no more than 32757 bytes.
		this.SetSize((short)(10 + StringCodec.GetEncodedSize(state.Name)));

		// Inits the data bytes buffer
		this.Data = new byte[(int)this.GetSize()];

		if (pivotField.IndexItems == null)
		    findices = 0;
		else
		    findices = pivotField.IndexItems.Count;
	
		i = 0;

		short v = state.CountSelected();

		bits = (ushort)pivotField.PivotFieldType;

		// Check for the PivotField items/subtotoals order
		if (pivotField.HaveAscendingOrder)
		{
			// Bit 0x08 marks ascending order on top of the field-type bits.
			bits |= 0x08;
		}

		Array.Copy(BitConverter.GetBytes(bits), 0, this.Data, i, 2);

		Array.Copy(BitConverter.GetBytes(v), 0, this.Data, i + 2, 2);

		Array.Copy(BitConverter.GetBytes(state.ItemCount), 0, this.Data, i + 4, 2);

		// Zero when the field has no index items; otherwise the index item count plus the selected
		// count.
		Array.Copy(BitConverter.GetBytes(findices == 0 ? 0 : findices + v), 0, this.Data, i + 6, 2);

		i += 8;

		if (state.Name == null)
		{
			// A null name is written as length 0xFFFF.
			this.Data[i++] = 0xff;
			this.Data[i++] = 0xff;
		}
		else
		{
			// Length of the field name string
			Array.Copy(BitConverter.GetBytes((short)state.Name.Length), 0, this.Data, i, 2);
			i += 2;

			// Write the string
			i += StringCodec.WriteString(this.Data, i, state.Name);
		}
	}
}
