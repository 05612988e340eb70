/*
 * Compresses each Write call independently with a four-state machine. Started holds one pending
 * byte, UneqBytesLoop collects differing bytes into a 128-byte buffer, and EqBytesLoop counts a
 * repeat. When bytes change or a limit is reached, the group is written and counting restarts;
 * leftover state is flushed at the end.
 */
using System;

/// <summary>
/// Run-length encoder: literal runs are written as a length-minus-one byte and up to 128 raw bytes,
/// repeats as (257 - n) and one byte value, and each Write call ends with the 128 end marker.
/// </summary>
internal sealed class RunLengthEncoder : FilterStream
{
	public override void Write(byte[] buffer, int offset, int count)
	{
		RunLengthEncoder.EncoderState state = RunLengthEncoder.EncoderState.Empty;
		byte[] array = new byte[128];
		int i = 0;
		byte b = 0;
		byte b2 = 0;
		for (int j = 0; j < count; j++)
		{
			int i2 = offset + j;
			b = buffer[i2];
			// A previous byte exists only after this call has handled one, so b2 is read only
			// outside Empty.
			bool flag = state != RunLengthEncoder.EncoderState.Empty;
			if (flag)
			{
				b2 = buffer[i2 - 1];
			}
			switch (state)
			{
			case RunLengthEncoder.EncoderState.Empty:
				state = RunLengthEncoder.EncoderState.Started;
				i = 0;
				break;
			case RunLengthEncoder.EncoderState.Started:
				if (b == b2)
				{
					state = RunLengthEncoder.EncoderState.EqBytesLoop;
					i = 2;
				}
				else
				{
					state = RunLengthEncoder.EncoderState.UneqBytesLoop;
					array[0] = b2;
					i = 1;
				}
				break;
			// Here array holds the literal so far and the current byte is still pending. A match
			// turns the previous byte and this one into a run of 2.
			case RunLengthEncoder.EncoderState.UneqBytesLoop:
				if (b == b2)
				{
					this.WriteLiteral(array, i);
					state = RunLengthEncoder.EncoderState.EqBytesLoop;
					i = 2;
				}
				else
				{
					array[i++] = b2;
					bool flag2 = i == 128;
					if (flag2)
					{
						this.WriteLiteral(array, i);
						state = RunLengthEncoder.EncoderState.Started;
						i = 0;
					}
				}
				break;
			case RunLengthEncoder.EncoderState.EqBytesLoop:
				if (b != b2)
				{
					this.WriteRun(b2, i);
					state = RunLengthEncoder.EncoderState.Started;
					i = 0;
				}
				else
				{
					i++;
					bool flag3 = i == 128;
					if (flag3)
					{
						// A run stops at 128 and is coded as 129. Length bytes therefore stay
						// within 0..127 and 129..255 and never equal the 128 end marker. Empty
						// makes the next byte start fresh.
						this.WriteRun(b, i);
						state = RunLengthEncoder.EncoderState.Empty;
					}
				}
				break;
			default:
				throw new InvalidOperationException(StringDecoder2.GetString(1580293441));
			}
		}
		// For example, the input 5,5,5,7 yields the run 254,5, then the literal 0,7, then 128. An
		// empty input yields only 128.
		switch (state)
		{
		case RunLengthEncoder.EncoderState.Empty:
			break;
		case RunLengthEncoder.EncoderState.Started:
		case RunLengthEncoder.EncoderState.UneqBytesLoop:
			array[i] = b;
			i++;
			this.WriteLiteral(array, i);
			break;
		case RunLengthEncoder.EncoderState.EqBytesLoop:
			this.WriteRun(b, i);
			break;
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580293441));
		}
		this.baseStream.WriteByte(128);
	}

	private void WriteLiteral(byte[] bytes, int length)
	{
		this.baseStream.WriteByte((byte)(length - 1));
		this.baseStream.Write(bytes, 0, length);
	}

	private void WriteRun(byte value, int length)
	{
		this.baseStream.WriteByte((byte)(257 - length));
		this.baseStream.WriteByte(value);
	}

	private enum EncoderState
	{
		Empty,
		Started,
		UneqBytesLoop,
		EqBytesLoop
	}
}
