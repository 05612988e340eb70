/*
 * Carries six signed 32-bit settings in the base package's keyed store, plus a Size value kept in
 * an ordinary field. Getters convert the stored entry to long, with 0L passed to ToStruct, and
 * cast it to int. Internal setters widen the int to long and box it.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Cr2;
using GalnoRas.Metadata.Tagging;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	public sealed class Cr2LightingOptPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// Backing field for Size. It is read and written only through Size, not through GetValue
		/// or SetValue.
		/// </summary>
		private long size;

		internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
		{
			return new PropertyDescriptorProvider();
		}

		/// <summary>
		/// Unlike the other properties, Size has a public setter, so any caller can change it; it
		/// stays 0 until set.
		/// </summary>
		public long Size
		{
			get
			{
				return this.size;
			}
			set
			{
				size = value;
			}
		}

		public int PeripheralIlluminationCorr
		{
			get
			{
				// Casting long to int keeps the low 32 bits, so a stored -1 stays -1, while
				// 4294967296 would read as 0.
				return (int)GetValue(StringTable.GetTagName(-510300814)).ToStruct<long>(0L);
			}
		}

		internal void SetPeripheralIlluminationCorr(int value)
		{
			SetValue(StringTable.GetTagName(-510300814), (object)(long)value);
		}

		public int AutoLightingOptimizer
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510303196)).ToStruct<long>(0L);
			}
		}

		internal void SetAutoLightingOptimizer(int value)
		{
			SetValue(StringTable.GetTagName(-510303196), (object)(long)value);
		}

		public int HighlightTonePriority
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510303160)).ToStruct<long>(0L);
			}
		}

		internal void SetHighlightTonePriority(int value)
		{
			SetValue(StringTable.GetTagName(-510303160), (object)(long)value);
		}

		public int LongExposureNoiseReduction
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510303091)).ToStruct<long>(0L);
			}
		}

		internal void SetLongExposureNoiseReduction(int value)
		{
			SetValue(StringTable.GetTagName(-510303091), (object)(long)value);
		}

		public int HighISONoiseReduction
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510303124)).ToStruct<long>(0L);
			}
		}

		internal void SetHighISONoiseReduction(int value)
		{
			SetValue(StringTable.GetTagName(-510303124), (object)(long)value);
		}

		public int DigitalLensOptimizer
		{
			get
			{
				return (int)GetValue(StringTable.GetTagName(-510300847)).ToStruct<long>(0L);
			}
		}

		internal void SetDigitalLensOptimizer(int value)
		{
			SetValue(StringTable.GetTagName(-510300847), (object)(long)value);
		}
	}
}
