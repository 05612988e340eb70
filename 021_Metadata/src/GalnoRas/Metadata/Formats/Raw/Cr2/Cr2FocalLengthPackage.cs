/*
 * Exposes four unsigned 16-bit values held in the base package's keyed store, each under a tag
 * name that StringTable looks up from a fixed number. Public getters read the stored entry as a
 * long and narrow it to ushort. Internal setters widen a ushort to long before storing it, so
 * setting a value and then reading it returns the same number.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Cr2;
using GalnoRas.Metadata.Tagging;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	public sealed class Cr2FocalLengthPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// Returns a new descriptor collection on each call, so each caller gets its own instance.
		/// </summary>
		internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
		{
			return new OffsetPropertyCollection();
		}

		public ushort FocalType
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510304036)).ToStruct<long>(0L);
			}
		}

		internal void SetFocalType(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304036), (object)(long)value);
		}

		public ushort FocalLength
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510294513)).ToStruct<long>(0L);
			}
		}

		internal void SetFocalLength(ushort value)
		{
			SetValue(StringTable.GetTagName(-510294513), (object)(long)value);
		}

		public ushort FocalPlaneXSize
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510304084)).ToStruct<long>(0L);
			}
		}

		internal void SetFocalPlaneXSize(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304084), (object)(long)value);
		}

		public ushort FocalPlaneYSize
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510304122)).ToStruct<long>(0L);
			}
		}

		internal void SetFocalPlaneYSize(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304122), (object)(long)value);
		}
	}
}
