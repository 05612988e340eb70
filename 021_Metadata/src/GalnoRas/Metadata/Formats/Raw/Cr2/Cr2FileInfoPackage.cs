/*
 * Holds file-info values as typed properties over the inherited key-value store, plus one Size
 * value kept in a plain field outside that store. The getter and setter of each store-backed
 * property share one key integer passed to StringTable.GetTagName; those setters are internal, so
 * only this assembly fills the package, while Size has a public setter. FileNumberOrShutterCount
 * is the one int-typed entry, and the rest narrow the stored long to ushort.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	public sealed class Cr2FileInfoPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// Backs Size; unlike every other property here it never goes through GetValue or SetValue,
		/// so it is not a dictionary entry and reads 0 until assigned.
		/// </summary>
		private long size;

		/// <summary>
		/// Returns a new TagDescriptorList on each call.
		/// </summary>
		internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
		{
			return new TagDescriptorList();
		}

		public long Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		public int FileNumberOrShutterCount
		{
			get
			{
				// The (int) cast keeps the low 32 bits of the stored long in an unchecked context,
				// so a stored 2147483648 would read back as -2147483648.
				return (int)GetValue(StringTable.GetTagName(-510303423)).ToStruct<long>(0L);
			}
		}

		/// <summary>
		/// Widening int to long keeps the sign, so a value such as -1 is stored as -1L and reads
		/// back unchanged.
		/// </summary>
		internal void SetFileNumberOrShutterCount(int value)
		{
			SetValue(StringTable.GetTagName(-510303423), (long)value);
		}

		public ushort BracketMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303454)).ToStruct<long>(0L);
			}
		}

		internal void SetBracketMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303454), (long)value);
		}

		public ushort BracketValue
		{
			get
			{
				// If the store held a negative long such as -1L, the unchecked (ushort) cast would
				// yield 65535; no signed reading is rebuilt here.
				return (ushort)GetValue(StringTable.GetTagName(-510303440)).ToStruct<long>(0L);
			}
		}

		internal void SetBracketValue(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303440), (long)value);
		}

		public ushort BracketShotNumber
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303483)).ToStruct<long>(0L);
			}
		}

		internal void SetBracketShotNumber(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303483), (long)value);
		}

		public ushort RawJpgQuality
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303459)).ToStruct<long>(0L);
			}
		}

		internal void SetRawJpgQuality(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303459), (long)value);
		}

		public ushort RawJpgSize
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303503)).ToStruct<long>(0L);
			}
		}

		internal void SetRawJpgSize(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303503), (long)value);
		}

		public ushort LongExposureNoiseReduction2
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303552)).ToStruct<long>(0L);
			}
		}

		internal void SetLongExposureNoiseReduction2(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303552), (long)value);
		}

		public ushort WBBracketMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303578)).ToStruct<long>(0L);
			}
		}

		internal void SetWBBracketMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303578), (long)value);
		}

		public ushort WBBracketValueAB
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303558)).ToStruct<long>(0L);
			}
		}

		internal void SetWBBracketValueAB(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303558), (long)value);
		}

		public ushort WBBracketValueGM
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303597)).ToStruct<long>(0L);
			}
		}

		internal void SetWBBracketValueGM(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303597), (long)value);
		}

		public ushort FilterEffect
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303644)).ToStruct<long>(0L);
			}
		}

		internal void SetFilterEffect(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303644), (long)value);
		}

		public ushort ToningEffect
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303623)).ToStruct<long>(0L);
			}
		}

		internal void SetToningEffect(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303623), (long)value);
		}

		public ushort MacroMagnification
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303666)).ToStruct<long>(0L);
			}
		}

		internal void SetMacroMagnification(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303666), (long)value);
		}

		public ushort LiveViewShooting
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303707)).ToStruct<long>(0L);
			}
		}

		internal void SetLiveViewShooting(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303707), (long)value);
		}

		/// <summary>
		/// FocusDistanceUpper and FocusDistanceLower are independent entries, and nothing here
		/// checks that the upper value is not below the lower one.
		/// </summary>
		public ushort FocusDistanceUpper
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303682)).ToStruct<long>(0L);
			}
		}

		internal void SetFocusDistanceUpper(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303682), (long)value);
		}

		public ushort FocusDistanceLower
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303723)).ToStruct<long>(0L);
			}
		}

		internal void SetFocusDistanceLower(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303723), (long)value);
		}

		public ushort ShutterMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303764)).ToStruct<long>(0L);
			}
		}

		internal void SetShutterMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303764), (long)value);
		}

		public ushort FlashExposureLock
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303806)).ToStruct<long>(0L);
			}
		}

		internal void SetFlashExposureLock(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303806), (long)value);
		}

		/// <summary>
		/// Uses a different key integer from Cr2CameraSettingsPackage.LensType, so the two values
		/// are separate entries.
		/// </summary>
		public ushort RFLensType
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510303782)).ToStruct<long>(0L);
			}
		}

		internal void SetRFLensType(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303782), (long)value);
		}
	}
}
