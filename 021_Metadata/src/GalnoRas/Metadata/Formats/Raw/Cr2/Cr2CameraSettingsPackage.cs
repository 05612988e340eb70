/*
 * Exposes a fixed set of camera-settings values as typed properties over the key-value store
 * inherited from RawDictionaryBasePackage. Every property pairs a public getter with an internal
 * setter, and both look up the same entry by passing one fixed integer to StringTable.GetTagName,
 * so a setter writes exactly the entry its getter reads. Values travel through the store as long:
 * setters widen the ushort, and getters call ToStruct<long> with 0L as the fallback and narrow the
 * result back to ushort. Code inside this assembly fills the package through the setters, while
 * outside callers can only read.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	
	public sealed class Cr2CameraSettingsPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// Returns a new RawPropertyCollection on every call, so no two callers share one instance;
		/// Cr2ColorInfoPackage and Cr2FileInfoPackage override the same member with
		/// TagDescriptorSource and TagDescriptorList instead.
		/// </summary>
		internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
		{
			return new RawPropertyCollection();
		}

		public ushort MacroMode
		{
			get
			{
				// The (ushort) cast keeps only the low 16 bits of the stored long in an unchecked
				// context, so a stored 65537 would read back as 1; values written through
				// SetMacroMode stay within 0..65535 and never hit this.
				return (ushort)GetValue(StringTable.GetTagName(-510296194)).ToStruct<long>(0L);
			}
		}

		/// <summary>
		/// Widens to long because the getter reads the entry back as long through
		/// ToStruct&lt;long&gt;, so both sides agree on the stored type and every ushort from 0 to
		/// 65535 round-trips exactly.
		/// </summary>
		internal void SetMacroMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296194), (long)value);
		}

		/// <summary>
		/// Each property in this class owns a distinct key integer; giving two properties the same
		/// integer would make them read and overwrite one shared entry.
		/// </summary>
		public ushort SelfTimer
		{
			get
			{
				// If ToStruct falls back to 0L for a missing entry, an unset SelfTimer cannot be
				// told apart from one stored as 0; the same holds for every getter in this class.
				return (ushort)GetValue(StringTable.GetTagName(-510296242)).ToStruct<long>(0L);
			}
		}

		internal void SetSelfTimer(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296242), (long)value);
		}

		public ushort Quality
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296226)).ToStruct<long>(0L);
			}
		}

		internal void SetQuality(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296226), (long)value);
		}

		public ushort CanonFlashMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296280)).ToStruct<long>(0L);
			}
		}

		internal void SetCanonFlashMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296280), (long)value);
		}

		public ushort ContinuousDrive
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296317)).ToStruct<long>(0L);
			}
		}

		internal void SetContinuousDrive(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296317), (long)value);
		}

		public ushort FocusMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296299)).ToStruct<long>(0L);
			}
		}

		internal void SetFocusMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296299), (long)value);
		}

		public ushort RecordMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296347)).ToStruct<long>(0L);
			}
		}

		internal void SetRecordMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296347), (long)value);
		}

		public ushort CanonImageSize
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296332)).ToStruct<long>(0L);
			}
		}

		internal void SetCanonImageSize(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296332), (long)value);
		}

		public ushort EasyMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296369)).ToStruct<long>(0L);
			}
		}

		internal void SetEasyMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296369), (long)value);
		}

		public ushort DigitalZoom
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296360)).ToStruct<long>(0L);
			}
		}

		internal void SetDigitalZoom(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296360), (long)value);
		}

		public ushort Contrast
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296402)).ToStruct<long>(0L);
			}
		}

		internal void SetContrast(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296402), (long)value);
		}

		/// <summary>
		/// Uses the same key integer as Cr2ColorInfoPackage.Saturation, so both packages look up an
		/// entry under the same name in their respective stores.
		/// </summary>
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

		public ushort Sharpness
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296434)).ToStruct<long>(0L);
			}
		}

		internal void SetSharpness(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296434), (long)value);
		}

		/// <summary>
		/// No scaling or lookup is applied; the getter returns the stored number as is.
		/// </summary>
		public ushort CameraIso
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296418)).ToStruct<long>(0L);
			}
		}

		internal void SetCameraIso(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296418), (long)value);
		}

		public ushort MeteringMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296466)).ToStruct<long>(0L);
			}
		}

		internal void SetMeteringMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296466), (long)value);
		}

		public ushort FocusRange
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296509)).ToStruct<long>(0L);
			}
		}

		internal void SetFocusRange(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296509), (long)value);
		}

		public ushort AFPoint
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296494)).ToStruct<long>(0L);
			}
		}

		internal void SetAFPoint(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296494), (long)value);
		}

		public ushort CanonExposureMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296484)).ToStruct<long>(0L);
			}
		}

		internal void SetCanonExposureMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296484), (long)value);
		}

		public ushort LensType
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296524)).ToStruct<long>(0L);
			}
		}

		internal void SetLensType(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296524), (long)value);
		}

		/// <summary>
		/// MaxFocalLength and MinFocalLength are separate entries: nothing here checks that the
		/// maximum is not below the minimum, and FocalUnits is read on its own rather than applied
		/// to either value.
		/// </summary>
		public ushort MaxFocalLength
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296571)).ToStruct<long>(0L);
			}
		}

		internal void SetMaxFocalLength(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296571), (long)value);
		}

		public ushort MinFocalLength
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296552)).ToStruct<long>(0L);
			}
		}

		internal void SetMinFocalLength(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296552), (long)value);
		}

		public ushort FocalUnits
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296589)).ToStruct<long>(0L);
			}
		}

		internal void SetFocalUnits(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296589), (long)value);
		}

		/// <summary>
		/// Returned unconverted, like MinAperture; any conversion of these numbers is left to the
		/// caller.
		/// </summary>
		public ushort MaxAperture
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296638)).ToStruct<long>(0L);
			}
		}

		internal void SetMaxAperture(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296638), (long)value);
		}

		public ushort MinAperture
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296624)).ToStruct<long>(0L);
			}
		}

		internal void SetMinAperture(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296624), (long)value);
		}

		public ushort FlashActivity
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296666)).ToStruct<long>(0L);
			}
		}

		internal void SetFlashActivity(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296666), (long)value);
		}

		/// <summary>
		/// Comes back as one ushort, so any single flag inside it has to be masked out by the
		/// caller.
		/// </summary>
		public ushort FlashBits
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296646)).ToStruct<long>(0L);
			}
		}

		internal void SetFlashBits(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296646), (long)value);
		}

		public ushort FocusContinuous
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296694)).ToStruct<long>(0L);
			}
		}

		internal void SetFocusContinuous(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296694), (long)value);
		}

		public ushort AESetting
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296676)).ToStruct<long>(0L);
			}
		}

		internal void SetAESetting(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296676), (long)value);
		}

		public ushort ImageStabilization
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296724)).ToStruct<long>(0L);
			}
		}

		internal void SetImageStabilization(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296724), (long)value);
		}

		public ushort DisplayAperture
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296757)).ToStruct<long>(0L);
			}
		}

		internal void SetDisplayAperture(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296757), (long)value);
		}

		/// <summary>
		/// ZoomSourceWidth and ZoomTargetWidth are stored separately; no ratio between them is
		/// computed here, and a zero in either is returned as is.
		/// </summary>
		public ushort ZoomSourceWidth
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296739)).ToStruct<long>(0L);
			}
		}

		internal void SetZoomSourceWidth(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296739), (long)value);
		}

		public ushort ZoomTargetWidth
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296777)).ToStruct<long>(0L);
			}
		}

		internal void SetZoomTargetWidth(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296777), (long)value);
		}

		public ushort SpotMeteringMode
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296823)).ToStruct<long>(0L);
			}
		}

		internal void SetSpotMeteringMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296823), (long)value);
		}

		public ushort PhotoEffect
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296862)).ToStruct<long>(0L);
			}
		}

		internal void SetPhotoEffect(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296862), (long)value);
		}

		public ushort ManualFlashOutput
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296848)).ToStruct<long>(0L);
			}
		}

		internal void SetManualFlashOutput(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296848), (long)value);
		}

		/// <summary>
		/// Shares its key integer with Cr2ColorInfoPackage.ColorTone, so both packages name this
		/// entry identically.
		/// </summary>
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

		public ushort SRAWQuality
		{
			get
			{
				return (ushort)GetValue(StringTable.GetTagName(-510296872)).ToStruct<long>(0L);
			}
		}

		internal void SetSRAWQuality(ushort value)
		{
			SetValue(StringTable.GetTagName(-510296872), (long)value);
		}
	}
}
