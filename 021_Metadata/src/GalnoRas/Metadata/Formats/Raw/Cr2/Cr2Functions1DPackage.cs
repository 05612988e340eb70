/*
 * Holds twenty-two unsigned 16-bit settings in the base package's keyed store, each under a tag
 * name that StringTable resolves from its own fixed negative number. Each public getter fetches
 * the stored value, converts it to long through ToStruct with 0L passed as the default, and casts
 * the result to ushort. Each internal setter boxes the ushort as a long, which keeps the stored
 * type matched to what the getters convert. Only code in the same assembly can write these values.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Cr2;
using GalnoRas.Metadata.Tagging;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	public sealed class Cr2Functions1DPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// Supplies a fresh PropertyDescriptorCatalog on each call; this package's descriptor set
		/// comes from that type, not from the collections the other packages here return.
		/// </summary>
		internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
		{
			return new PropertyDescriptorCatalog();
		}

		public ushort FocusingScreen
		{
			get
			{
				// The cast to ushort keeps only the low 16 bits of the long in unchecked code, so
				// a stored 70000 would read back as 4464 (70000 - 65536).
				return (ushort)GetValue(StringTable.GetTagName(-510304104)).ToStruct<long>(0L);
			}
		}

		internal void SetFocusingScreen(ushort value)
		{
			// Widening to long cannot lose data, because every ushort from 0 to 65535 fits; the
			// getter therefore returns the same number.
			SetValue(StringTable.GetTagName(-510304104), (object)(long)value);
		}

		public ushort FinderDisplayDuringExposure
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510304141)).ToStruct<long>(0L);
			}
		}

		internal void SetFinderDisplayDuringExposure(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304141), (object)(long)value);
		}

		public ushort ShutterReleaseNoCFCard
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510304175)).ToStruct<long>(0L);
			}
		}

		internal void SetShutterReleaseNoCFCard(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304175), (object)(long)value);
		}

		public ushort ISOSpeedExpansion
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510304212)).ToStruct<long>(0L);
			}
		}

		internal void SetISOSpeedExpansion(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304212), (object)(long)value);
		}

		public ushort ShutterAELButton
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510304252)).ToStruct<long>(0L);
			}
		}

		internal void SetShutterAELButton(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304252), (object)(long)value);
		}

		public ushort ManualTv
		{
			get
			{
				// ManualTv's key number falls out of sequence with its neighbours. Each property
				// needs its own distinct number, because two properties sharing one would read and
				// overwrite the same entry.
				return (ushort)GetValue(StringTable.GetTagName(-510304227)).ToStruct<long>(0L);
			}
		}

		internal void SetManualTv(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304227), (object)(long)value);
		}

		public ushort ExposureLevelIncrements
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302226)).ToStruct<long>(0L);
			}
		}

		internal void SetExposureLevelIncrements(ushort value)
		{
			// The explicit (object) cast boxes the long, so the store holds a boxed Int64 rather
			// than a ushort.
			SetValue(StringTable.GetTagName(-510302226), (object)(long)value);
		}

		public ushort USMLensElectronicMF
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510297398)).ToStruct<long>(0L);
			}
		}

		internal void SetUSMLensElectronicMF(ushort value)
		{
			SetValue(StringTable.GetTagName(-510297398), (object)(long)value);
		}

		public ushort LCDPanels
		{
			get
			{
				// When ToStruct yields its 0L default, the property reads 0, which looks the same
				// as a stored zero.
				return (ushort)GetValue(StringTable.GetTagName(-510302264)).ToStruct<long>(0L);
			}
		}

		internal void SetLCDPanels(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302264), (object)(long)value);
		}

		public ushort AEBSequenceAutoCancel
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302248)).ToStruct<long>(0L);
			}
		}

		internal void SetAEBSequenceAutoCancel(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302248), (object)(long)value);
		}

		public ushort AFPointIllumination
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302284)).ToStruct<long>(0L);
			}
		}

		internal void SetAFPointIllumination(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302284), (object)(long)value);
		}

		public ushort AFPointSelection
		{
			get
			{
				// Reading does not write to the store; the matching setter below is this class's
				// only writer for this key.
				return (ushort)GetValue(StringTable.GetTagName(-510302318)).ToStruct<long>(0L);
			}
		}

		internal void SetAFPointSelection(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302318), (object)(long)value);
		}

		public ushort MirrorLockup
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302357)).ToStruct<long>(0L);
			}
		}

		internal void SetMirrorLockup(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302357), (object)(long)value);
		}

		public ushort AFPointSpotMetering
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302344)).ToStruct<long>(0L);
			}
		}

		internal void SetAFPointSpotMetering(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302344), (object)(long)value);
		}

		public ushort FillFlashAutoReduction
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302378)).ToStruct<long>(0L);
			}
		}

		internal void SetFillFlashAutoReduction(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302378), (object)(long)value);
		}

		public ushort ShutterCurtainSync
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302415)).ToStruct<long>(0L);
			}
		}

		internal void SetShutterCurtainSync(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302415), (object)(long)value);
		}

		public ushort SafetyShiftInAvOrTv
		{
			get
			{
				// Negative longs are narrowed as well: a stored -1 becomes 65535 after the ushort
				// cast.
				return (ushort)GetValue(StringTable.GetTagName(-510302456)).ToStruct<long>(0L);
			}
		}

		internal void SetSafetyShiftInAvOrTv(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302456), (object)(long)value);
		}

		public ushort AFPointActivationArea
		{
			get
			{
				// The setters are internal, so code outside the assembly sees each value as
				// read-only.
				return (ushort)GetValue(StringTable.GetTagName(-510302490)).ToStruct<long>(0L);
			}
		}

		internal void SetAFPointActivationArea(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302490), (object)(long)value);
		}

		public ushort SwitchToRegisteredAFPoint
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302526)).ToStruct<long>(0L);
			}
		}

		internal void SetSwitchToRegisteredAFPoint(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302526), (object)(long)value);
		}

		public ushort LensAFStopButton
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302558)).ToStruct<long>(0L);
			}
		}

		internal void SetLensAFStopButton(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302558), (object)(long)value);
		}

		public ushort AIServoTrackingSensitivity
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510302533)).ToStruct<long>(0L);
			}
		}

		internal void SetAIServoTrackingSensitivity(ushort value)
		{
			SetValue(StringTable.GetTagName(-510302533), (object)(long)value);
		}

		public ushort AIServoContinuousShooting
		{
			get
			{
				// Each getter looks up the tag name again on every read; this class caches
				// nothing.
				return (ushort)GetValue(StringTable.GetTagName(-510302566)).ToStruct<long>(0L);
			}
		}

		internal void SetAIServoContinuousShooting(ushort value)
		{
			// The setters do no range checks, because the ushort parameter already limits input to
			// 0 through 65535.
			SetValue(StringTable.GetTagName(-510302566), (object)(long)value);
		}
	}
}
