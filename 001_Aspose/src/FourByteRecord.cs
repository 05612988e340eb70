/*
 * Builds a UInt32 record over a four-byte payload: the byte-array constructor rejects any array
 * whose length is not exactly 4, and the long constructor keeps only the low 32 bits.
 */
using System;

	internal sealed class FourByteRecord : EncodedBlock
	{
		public FourByteRecord(bool isActualSize, bool isObject, byte[] val) : base(RecordType.UInt32, isActualSize, isObject, FourByteRecord.ValidateLength(val))
		{
		}

		/// <summary>
		/// The uint cast drops the high bits, so 0x100000005 is stored as 5.
		/// </summary>
		public FourByteRecord(bool isActualSize, long val) : base(RecordType.UInt32, isActualSize, false, BinaryCodec.EncodeUInt32((uint)val))
		{
		}

		protected static byte[] ToBytes(long val)
		{
			return BinaryCodec.EncodeUInt32((uint)val);
		}

		private static byte[] ValidateLength(byte[] val)
		{
			if (val.Length != 4)
			{
				throw new ArgumentException("Invalid length: " + val.Length.ToString(), "val");
			}
			return val;
		}

		public long GetValue()
		{
			return BinaryCodec.DecodeUInt32(base.GetPayload());
		}
	}
