namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	/// <summary>
	/// Represents Canon CR2 custom functions data.
	/// </summary>
	public sealed class Cr2PersonalFuncsPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// Gets custom functions registration.
		/// </summary>
		public ushort PF0CustomFuncRegistration
		{
			// The stored value is read as a long and narrowed to ushort. In C#'s default unchecked
			// context the cast keeps only the low 16 bits, so a stored 65537 reads as 1 and a
			// stored -1 reads as 65535. Every getter in this class follows the same pattern.
			get { return (ushort)GetValue(StringTable.GetTagName(-510306117)).ToStruct<long>(0L); }
		}

		/// <summary>
		/// Setters are internal, so code outside the assembly sees each custom function as
		/// read-only and changes go through these methods.
		/// </summary>
		internal void SetPF0CustomFuncRegistration(ushort value)
		{
			// The value is widened to long before boxing so the store holds the type the getter
			// converts back with ToStruct<long>. Widening from ushort never loses bits, so any
			// value set here reads back unchanged. The tag id must match the one in the getter, or
			// the value lands under a key the property never reads.
			SetValue(StringTable.GetTagName(-510306117), (object)(long)value);
		}

		/// <summary>
		/// Gets disable shooting modes.
		/// </summary>
		public ushort PF1DisableShootingModes
		{
			// Each property reads its own tag id. If two properties shared an id, they would read
			// and overwrite one value.
			get { return (ushort)GetValue(StringTable.GetTagName(-510306149)).ToStruct<long>(0L); }
		}

		internal void SetPF1DisableShootingModes(ushort value)
		{
			// Keep this id identical to the getter's above; getter and setter pairs are only
			// linked by repeating the same number.
			SetValue(StringTable.GetTagName(-510306149), (object)(long)value);
		}

		/// <summary>
		/// Gets disable metering modes.
		/// </summary>
		public ushort PF2DisableMeteringModes
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510306187)).ToStruct<long>(0L); }
		}

		internal void SetPF2DisableMeteringModes(ushort value)
		{
			SetValue(StringTable.GetTagName(-510306187), (object)(long)value);
		}

		/// <summary>
		/// Gets manual metering for exposure settings.
		/// </summary>
		public ushort PF3ManualExposureMetering
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510306217)).ToStruct<long>(0L); }
		}

		internal void SetPF3ManualExposureMetering(ushort value)
		{
			SetValue(StringTable.GetTagName(-510306217), (object)(long)value);
		}

		/// <summary>
		/// Gets exposure time limits.
		/// </summary>
		public ushort PF4ExposureTimeLimits
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510306249)).ToStruct<long>(0L); }
		}

		internal void SetPF4ExposureTimeLimits(ushort value)
		{
			SetValue(StringTable.GetTagName(-510306249), (object)(long)value);
		}

		/// <summary>
		/// Gets aperture limits.
		/// </summary>
		public ushort PF5ApertureLimits
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510306285)).ToStruct<long>(0L); }
		}

		internal void SetPF5ApertureLimits(ushort value)
		{
			SetValue(StringTable.GetTagName(-510306285), (object)(long)value);
		}

		/// <summary>
		/// Gets preset shooting modes.
		/// </summary>
		public ushort PF6PresetShootingModes
		{
			// The ids do not follow the order of the PF numbers; here they jump from the PF5 range
			// to a different range. A new entry cannot take its id from its neighbours.
			get { return (ushort)GetValue(StringTable.GetTagName(-510304277)).ToStruct<long>(0L); }
		}

		internal void SetPF6PresetShootingModes(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304277), (object)(long)value);
		}

		/// <summary>
		/// Gets bracket continuous shooting.
		/// </summary>
		public ushort PF7BracketContinuousShoot
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304314)).ToStruct<long>(0L); }
		}

		internal void SetPF7BracketContinuousShoot(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304314), (object)(long)value);
		}

		/// <summary>
		/// Gets set bracketing shots number.
		/// </summary>
		public ushort PF8SetBracketShots
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304346)).ToStruct<long>(0L); }
		}

		internal void SetPF8SetBracketShots(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304346), (object)(long)value);
		}

		/// <summary>
		/// Gets change bracketing sequence.
		/// </summary>
		public ushort PF9ChangeBracketSequence
		{
			// This id is lower than PF8's even though PF9 follows it, another case where the id
			// order and the PF order differ.
			get { return (ushort)GetValue(StringTable.GetTagName(-510304323)).ToStruct<long>(0L); }
		}

		internal void SetPF9ChangeBracketSequence(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304323), (object)(long)value);
		}

		/// <summary>
		/// Gets retain program shift.
		/// </summary>
		public ushort PF10RetainProgramShift
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304354)).ToStruct<long>(0L); }
		}

		internal void SetPF10RetainProgramShift(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304354), (object)(long)value);
		}

		/// <summary>
		/// Gets drive priority.
		/// </summary>
		public ushort PF13DrivePriority
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304391)).ToStruct<long>(0L); }
		}

		internal void SetPF13DrivePriority(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304391), (object)(long)value);
		}

		/// <summary>
		/// Gets disable autofocus search.
		/// </summary>
		public ushort PF14DisableFocusSearch
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304431)).ToStruct<long>(0L); }
		}

		internal void SetPF14DisableFocusSearch(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304431), (object)(long)value);
		}

		/// <summary>
		/// Gets disable AF assist beam built-in flash.
		/// </summary>
		public ushort PF15DisableAFAssistBeam
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304468)).ToStruct<long>(0L); }
		}

		internal void SetPF15DisableAFAssistBeam(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304468), (object)(long)value);
		}

		/// <summary>
		/// Gets enable autofocus point shoot.
		/// </summary>
		public ushort PF16AutoFocusPointShoot
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304498)).ToStruct<long>(0L); }
		}

		internal void SetPF16AutoFocusPointShoot(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304498), (object)(long)value);
		}

		/// <summary>
		/// Gets disable autofocus point selection.
		/// </summary>
		public ushort PF17DisableAFPointSel
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304536)).ToStruct<long>(0L); }
		}

		internal void SetPF17DisableAFPointSel(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304536), (object)(long)value);
		}

		/// <summary>
		/// Gets enable automatic autofocus point selection.
		/// </summary>
		public ushort PF18EnableAutoAFPointSel
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304572)).ToStruct<long>(0L); }
		}

		internal void SetPF18EnableAutoAFPointSel(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304572), (object)(long)value);
		}

		/// <summary>
		/// Gets continuous shooting speed.
		/// </summary>
		public ushort PF19ContinuousShootSpeed
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304603)).ToStruct<long>(0L); }
		}

		internal void SetPF19ContinuousShootSpeed(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304603), (object)(long)value);
		}

		/// <summary>
		/// Gets maximum number of continuously shot frames.
		/// </summary>
		public ushort PF20LimitContinousShots
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304634)).ToStruct<long>(0L); }
		}

		internal void SetPF20LimitContinousShots(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304634), (object)(long)value);
		}

		/// <summary>
		/// Gets enable quiet operation.
		/// </summary>
		public ushort PF21EnableQuietOperation
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304672)).ToStruct<long>(0L); }
		}

		internal void SetPF21EnableQuietOperation(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304672), (object)(long)value);
		}

		/// <summary>
		/// Gets set timer lengths for self-timer, custom timer, and times for mirror lockup.
		/// </summary>
		public ushort PF23SetTimerLengths
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304703)).ToStruct<long>(0L); }
		}

		internal void SetPF23SetTimerLengths(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304703), (object)(long)value);
		}

		/// <summary>
		/// Gets light LCD panel during bulb exposures.
		/// </summary>
		public ushort PF24LightLCDDuringBulb
		{
			// This id is one away from PF21's. The two are separate keys, so getting a digit wrong
			// would quietly read the other setting instead.
			get { return (ushort)GetValue(StringTable.GetTagName(-510304673)).ToStruct<long>(0L); }
		}

		internal void SetPF24LightLCDDuringBulb(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304673), (object)(long)value);
		}

		/// <summary>
		/// Gets clear button default settings.
		/// </summary>
		public ushort PF25DefaultClearSettings
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304710)).ToStruct<long>(0L); }
		}

		internal void SetPF25DefaultClearSettings(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304710), (object)(long)value);
		}

		/// <summary>
		/// Gets shorten release lag.
		/// </summary>
		public ushort PF26ShortenReleaseLag
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304741)).ToStruct<long>(0L); }
		}

		internal void SetPF26ShortenReleaseLag(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304741), (object)(long)value);
		}

		/// <summary>
		/// Gets reverse dial rotation direction.
		/// </summary>
		public ushort PF27ReverseDialRotation
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304777)).ToStruct<long>(0L); }
		}

		internal void SetPF27ReverseDialRotation(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304777), (object)(long)value);
		}

		/// <summary>
		/// Gets no quick dial with exposure compensation on.
		/// </summary>
		public ushort PF28NoQuickDialExpComp
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304815)).ToStruct<long>(0L); }
		}

		internal void SetPF28NoQuickDialExpComp(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304815), (object)(long)value);
		}

		/// <summary>
		/// Gets quick dial switch off.
		/// </summary>
		public ushort PF29QuickDialSwitchOff
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304852)).ToStruct<long>(0L); }
		}

		internal void SetPF29QuickDialSwitchOff(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304852), (object)(long)value);
		}

		/// <summary>
		/// Gets enlargement mode.
		/// </summary>
		public ushort PF30EnlargementMode
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304881)).ToStruct<long>(0L); }
		}

		internal void SetPF30EnlargementMode(ushort value)
		{
			SetValue(StringTable.GetTagName(-510304881), (object)(long)value);
		}

		/// <summary>
		/// Gets original decision data.
		/// </summary>
		public ushort PF31OriginalDecisionData
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510304923)).ToStruct<long>(0L); }
		}

		internal void SetPF31OriginalDecisionData(ushort value)
		{
			// Because the value is stored as a long, a later read of any property returns the same
			// ushort that was passed in.
			SetValue(StringTable.GetTagName(-510304923), (object)(long)value);
		}
	}
}
