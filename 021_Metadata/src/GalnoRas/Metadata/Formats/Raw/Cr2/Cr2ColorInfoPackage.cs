/*
 * Reads and writes three colour-related values as ushort properties over the inherited key-value
 * store, widening to long on write and reading back through ToStruct<long> with 0L as the
 * fallback. Saturation and ColorTone use the same key integers as the like-named properties of
 * Cr2CameraSettingsPackage.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	public sealed class Cr2ColorInfoPackage : RawDictionaryBasePackage
	{
		internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
		{
			return new TagDescriptorSource();
		}

		public ushort Saturation
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296385)).ToStruct<long>(0L);
			}
		}

		internal void SetSaturation(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296385), (long)value);
		}

		public ushort ColorTone
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296888)).ToStruct<long>(0L);
			}
		}

		internal void SetColorTone(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296888), (long)value);
		}

		public ushort ColorSpace
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303272)).ToStruct<long>(0L);
			}
		}

		internal void SetColorSpace(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303272), (long)value);
		}
	}
}
