/*
 * Holds four signed integer settings of a raw metadata package, each read and written under the
 * tag name from StringTable.GetTagName. Values are boxed as long on write and cast to int on read.
 * GetDescriptors supplies a new VignettingDescriptors.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	/// <summary>
	/// Represents VignettingCorr2 Canon CR2 IFD package.
	/// </summary>
	public sealed class Cr2VignettingCorr2Package : RawDictionaryBasePackage
	{
		internal override IEnumerable<PropertyDescriptor> GetDescriptors()
		{
			return new VignettingDescriptors();
		}

		/// <summary>
		/// Peripheral Lighting Setting.
		/// </summary>
		public int PeripheralLightingSetting
		{
			// The int is taken from the long produced by ToStruct<long> with 0L as its argument. A
			// value written through the matching setter, say 1, comes back as 1.
			get { return (int)GetValue(StringTable.GetTagName(-510312284)).ToStruct<long>(0L); }
		}

		internal void SetPeripheralLightingSetting(int value)
		{
			SetValue(StringTable.GetTagName(-510312284), (object)(long)value);
		}

		/// <summary>
		/// Chromatic Aberration Setting.
		/// </summary>
		public int ChromaticAberrationSetting
		{
			get { return (int)GetValue(StringTable.GetTagName(-510312316)).ToStruct<long>(0L); }
		}

		internal void SetChromaticAberrationSetting(int value)
		{
			SetValue(StringTable.GetTagName(-510312316), (object)(long)value);
		}

		/// <summary>
		/// Distortion Correction Setting.
		/// </summary>
		public int DistortionCorrectionSetting
		{
			get { return (int)GetValue(StringTable.GetTagName(-510312341)).ToStruct<long>(0L); }
		}

		internal void SetDistortionCorrectionSetting(int value)
		{
			SetValue(StringTable.GetTagName(-510312341), (object)(long)value);
		}

		/// <summary>
		/// Digital Lens Optimizer Setting.
		/// </summary>
		public int DigitalLensOptimizerSetting
		{
			get { return (int)GetValue(StringTable.GetTagName(-510312375)).ToStruct<long>(0L); }
		}

		internal void SetDigitalLensOptimizerSetting(int value)
		{
			// Each setter uses the same key as its getter. With four distinct keys, the four
			// settings never overwrite one another.
			SetValue(StringTable.GetTagName(-510312375), (object)(long)value);
		}
	}
}
