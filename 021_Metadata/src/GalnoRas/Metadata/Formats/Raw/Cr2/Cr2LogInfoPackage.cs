/*
 * Stores seven signed 32-bit log settings in the base package's keyed store, each under a tag name
 * that StringTable resolves from its own fixed number. Public getters read a long and narrow it to
 * int. Internal setters widen the int to long and box it, so both sides agree on the stored type.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Cr2;
using GalnoRas.Metadata.Tagging;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	public sealed class Cr2LogInfoPackage : RawDictionaryBasePackage
	{
		internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
		{
			// A new PropertyDescriptorList is built on every call.
			return new PropertyDescriptorList();
		}

		public int CompressionFormat
		{
			get
			{
				// A negative value survives the round trip: SetCompressionFormat(-2) stores -2L,
				// and this getter casts it back to -2.
				return (int)GetValue(StringTable.GetTagName(-510300882)).ToStruct<long>(0L);
			}
		}

		internal void SetCompressionFormat(int value)
		{
			SetValue(StringTable.GetTagName(-510300882), (object)(long)value);
		}

		public int Sharpness
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510296434)).ToStruct<long>(0L);
			}
		}

		internal void SetSharpness(int value)
		{
			SetValue(StringTable.GetTagName(-510296434), (object)(long)value);
		}

		public int Saturation
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510296385)).ToStruct<long>(0L);
			}
		}

		internal void SetSaturation(int value)
		{
			SetValue(StringTable.GetTagName(-510296385), (object)(long)value);
		}

		public int ColorTone
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510296888)).ToStruct<long>(0L);
			}
		}

		internal void SetColorTone(int value)
		{
			SetValue(StringTable.GetTagName(-510296888), (object)(long)value);
		}

		public int ColorSpace2
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510300922)).ToStruct<long>(0L);
			}
		}

		internal void SetColorSpace2(int value)
		{
			SetValue(StringTable.GetTagName(-510300922), (object)(long)value);
		}

		public int ColorMatrix
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510300908)).ToStruct<long>(0L);
			}
		}

		internal void SetColorMatrix(int value)
		{
			SetValue(StringTable.GetTagName(-510300908), (object)(long)value);
		}

		public int CanonLogVersion
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510300950)).ToStruct<long>(0L);
			}
		}

		internal void SetCanonLogVersion(int value)
		{
			// Writes use the same key that the CanonLogVersion getter reads, so if the key number
			// changes, both must change together.
			SetValue(StringTable.GetTagName(-510300950), (object)(long)value);
		}
	}
}
