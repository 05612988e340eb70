/*
 * Reads and writes a fixed set of unsigned 16-bit fields in a dictionary-backed raw metadata
 * package. Each field is addressed by the tag name that StringTable.GetTagName returns for that
 * field's own numeric key. Every public property fetches its entry with GetValue, converts it
 * through ToStruct<long> with 0L as the argument, and narrows the long to ushort. Every internal
 * setter widens a ushort to long and boxes it before SetValue, so each setter stores the type its
 * getter asks for. Callers outside the assembly can only read, because the setters are internal.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	/// <summary>
	/// Represents ShotInfo Canon CR2 IFD package.
	/// </summary>
	public sealed class Cr2ShotInfoPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// Builds a new ShotInfoDescriptors object on each call and hands it to the base class
		/// through this override.
		/// </summary>
		internal override IEnumerable<PropertyDescriptor> GetDescriptors()
		{
			return new ShotInfoDescriptors();
		}

		/// <summary>
		/// Auto ISO.
		/// </summary>
		public ushort AutoISO
		{
			// The key here must equal the one in SetAutoISO, or a value would be written under one
			// name and read from another. Narrowing long to ushort in an unchecked context keeps
			// only the low 16 bits, so a stored 70000 would read back as 4464.
			get { return (ushort)GetValue(StringTable.GetTagName(-510311723)).ToStruct<long>(0L); }
		}

		internal void SetAutoISO(ushort value)
		{
			// Widening to long before boxing makes the stored object a long, the type the getter
			// requests from ToStruct. For example, 65535 is stored as 65535L and reads back
			// unchanged as 65535.
			SetValue(StringTable.GetTagName(-510311723), (object)(long)value);
		}

		/// <summary>
		/// Base ISO.
		/// </summary>
		public ushort BaseISO
		{
			// The read path is the same as AutoISO's but uses its own key. A value set through
			// SetBaseISO, such as 100, goes in as 100L and comes out as (ushort)100.
			get { return (ushort)GetValue(StringTable.GetTagName(-510311769)).ToStruct<long>(0L); }
		}

		internal void SetBaseISO(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311769), (object)(long)value);
		}

		/// <summary>
		/// Measured EV.
		/// </summary>
		public ushort MeasuredEV
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311759)).ToStruct<long>(0L); }
		}

		internal void SetMeasuredEV(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311759), (object)(long)value);
		}

		/// <summary>
		/// Target Aperture.
		/// </summary>
		public ushort TargetAperture
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311808)).ToStruct<long>(0L); }
		}

		internal void SetTargetAperture(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311808), (object)(long)value);
		}

		/// <summary>
		/// Target Exposure Time.
		/// </summary>
		public ushort TargetExposureTime
		{
			// The ushort result is the raw stored number. No conversion to seconds or any other
			// unit happens here.
			get { return (ushort)GetValue(StringTable.GetTagName(-510311781)).ToStruct<long>(0L); }
		}

		internal void SetTargetExposureTime(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311781), (object)(long)value);
		}

		/// <summary>
		/// Exposure Compensation.
		/// </summary>
		public ushort ExposureCompensation
		{
			// The result is unsigned. A stored long of -1 would come back as 65535 after the
			// unchecked narrowing, so any signed reading has to be done by the caller.
			get { return (ushort)GetValue(StringTable.GetTagName(-510311822)).ToStruct<long>(0L); }
		}

		internal void SetExposureCompensation(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311822), (object)(long)value);
		}

		/// <summary>
		/// White Balance.
		/// </summary>
		public ushort WhiteBalance
		{
			// The key is unique within this class, as every property's key is. Reusing a key for
			// two properties would make them share one dictionary entry.
			get { return (ushort)GetValue(StringTable.GetTagName(-510305083)).ToStruct<long>(0L); }
		}

		internal void SetWhiteBalance(ushort value)
		{
			SetValue(StringTable.GetTagName(-510305083), (object)(long)value);
		}

		/// <summary>
		/// Slow Shutter.
		/// </summary>
		public ushort SlowShutter
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311857)).ToStruct<long>(0L); }
		}

		internal void SetSlowShutter(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311857), (object)(long)value);
		}

		/// <summary>
		/// Sequence Number.
		/// </summary>
		public ushort SequenceNumber
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311843)).ToStruct<long>(0L); }
		}

		internal void SetSequenceNumber(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311843), (object)(long)value);
		}

		/// <summary>
		/// Optical Zoom Code.
		/// </summary>
		public ushort OpticalZoomCode
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311888)).ToStruct<long>(0L); }
		}

		internal void SetOpticalZoomCode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311888), (object)(long)value);
		}

		/// <summary>
		/// Camera Temperature.
		/// </summary>
		public ushort CameraTemperature
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311926)).ToStruct<long>(0L); }
		}

		internal void SetCameraTemperature(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311926), (object)(long)value);
		}

		/// <summary>
		/// Flash Guide Number.
		/// </summary>
		public ushort FlashGuideNumber
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311966)).ToStruct<long>(0L); }
		}

		internal void SetFlashGuideNumber(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311966), (object)(long)value);
		}

		/// <summary>
		/// AF Points in Focus.
		/// </summary>
		public ushort AFPointsInFocus
		{
			// The value is a single ushort returned as stored, not an array or a list of points.
			get { return (ushort)GetValue(StringTable.GetTagName(-510298013)).ToStruct<long>(0L); }
		}

		internal void SetAFPointsInFocus(ushort value)
		{
			SetValue(StringTable.GetTagName(-510298013), (object)(long)value);
		}

		/// <summary>
		/// Flash Exposure Comp.
		/// </summary>
		public ushort FlashExposureComp
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311941)).ToStruct<long>(0L); }
		}

		internal void SetFlashExposureComp(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311941), (object)(long)value);
		}

		/// <summary>
		/// Auto Exposure Bracketing.
		/// </summary>
		public ushort AutoExposureBracketing
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311981)).ToStruct<long>(0L); }
		}

		internal void SetAutoExposureBracketing(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311981), (object)(long)value);
		}

		/// <summary>
		/// AEB Bracket Value.
		/// </summary>
		public ushort AEBBracketValue
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312018)).ToStruct<long>(0L); }
		}

		internal void SetAEBBracketValue(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312018), (object)(long)value);
		}

		/// <summary>
		/// Control Mode.
		/// </summary>
		public ushort ControlMode
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312064)).ToStruct<long>(0L); }
		}

		internal void SetControlMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312064), (object)(long)value);
		}

		/// <summary>
		/// Focus Distance Upper.
		/// </summary>
		public ushort FocusDistanceUpper
		{
			// The upper and lower focus distances are independent entries. Nothing here checks
			// that the upper value is at least the lower one.
			get { return (ushort)GetValue(StringTable.GetTagName(-510303682)).ToStruct<long>(0L); }
		}

		internal void SetFocusDistanceUpper(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303682), (object)(long)value);
		}

		/// <summary>
		/// Focus Distance Lower.
		/// </summary>
		public ushort FocusDistanceLower
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510303723)).ToStruct<long>(0L); }
		}

		internal void SetFocusDistanceLower(ushort value)
		{
			SetValue(StringTable.GetTagName(-510303723), (object)(long)value);
		}

		/// <summary>
		/// F Number.
		/// </summary>
		public ushort FNumber
		{
			// The value is the stored integer as is. No scaling into an f-number is done in this
			// getter.
			get { return (ushort)GetValue(StringTable.GetTagName(-510312042)).ToStruct<long>(0L); }
		}

		internal void SetFNumber(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312042), (object)(long)value);
		}

		/// <summary>
		/// Exposure Time.
		/// </summary>
		public ushort ExposureTime
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312096)).ToStruct<long>(0L); }
		}

		internal void SetExposureTime(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312096), (object)(long)value);
		}

		/// <summary>
		/// Measured EV2.
		/// </summary>
		public ushort MeasuredEV2
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312075)).ToStruct<long>(0L); }
		}

		internal void SetMeasuredEV2(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312075), (object)(long)value);
		}

		/// <summary>
		/// Bulb Duration.
		/// </summary>
		public ushort BulbDuration
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312117)).ToStruct<long>(0L); }
		}

		internal void SetBulbDuration(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312117), (object)(long)value);
		}

		/// <summary>
		/// Camera Type.
		/// </summary>
		public ushort CameraType
		{
			// The value is read like every other field: GetValue, ToStruct<long> with 0L, then a
			// cast to ushort.
			get { return (ushort)GetValue(StringTable.GetTagName(-510312104)).ToStruct<long>(0L); }
		}

		internal void SetCameraType(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312104), (object)(long)value);
		}

		/// <summary>
		/// Auto Rotate.
		/// </summary>
		public ushort AutoRotate
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312145)).ToStruct<long>(0L); }
		}

		internal void SetAutoRotate(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312145), (object)(long)value);
		}

		/// <summary>
		/// ND Filter.
		/// </summary>
		public ushort NDFilter
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312130)).ToStruct<long>(0L); }
		}

		internal void SetNDFilter(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312130), (object)(long)value);
		}

		/// <summary>
		/// Self Timer 2.
		/// </summary>
		public ushort SelfTimer2
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312177)).ToStruct<long>(0L); }
		}

		internal void SetSelfTimer2(ushort value)
		{
			SetValue(StringTable.GetTagName(-510312177), (object)(long)value);
		}

		/// <summary>
		/// Flash Output.
		/// </summary>
		public ushort FlashOutput
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510312162)).ToStruct<long>(0L); }
		}

		internal void SetFlashOutput(ushort value)
		{
			// The stored object is a boxed long, because a boxed ushort would not be the type the
			// getter's ToStruct<long> call asks for.
			SetValue(StringTable.GetTagName(-510312162), (object)(long)value);
		}
	}
}
