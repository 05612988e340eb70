/*
 * Holds four StateHandle values that may never be null: every setter rejects null through
 * ArgumentGuard, and the constructor routes through those setters. CloneDeep copies the object and
 * then replaces each handle. A handle still in its initial state becomes a fresh StateHandle, and
 * any other handle is rebuilt from its source through Measurement.CreateHzmSixth.
 * CloneExtensions.Copy simply delegates to CloneDeep.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Option3)]
internal sealed class ProfileSet
{
	internal static class CloneExtensions
	{
		public static ProfileSet Copy(ProfileSet source)
		{
			return source.CloneDeep();
		}
	}

	private StateHandle primary;

	private StateHandle secondary;

	private StateHandle tertiary;

	private StateHandle quaternary;

	/// <summary>
	/// Parameters arrive with the quaternary handle first, which differs from the field order, so
	/// callers must match positions carefully.
	/// </summary>
	private ProfileSet(StateHandle quaternaryHandle, StateHandle primaryHandle, StateHandle secondaryHandle, StateHandle tertiaryHandle)
	{
		SetPrimary(primaryHandle);
		SetSecondary(secondaryHandle);
		SetTertiary(tertiaryHandle);
		SetQuaternary(quaternaryHandle);
	}

	public StateHandle GetPrimary()
	{
		return primary;
	}

	public void SetPrimary(StateHandle value)
	{
		ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
		primary = value;
	}

	public StateHandle GetSecondary()
	{
		return secondary;
	}

	public void SetSecondary(StateHandle value)
	{
		ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
		secondary = value;
	}

	public StateHandle GetTertiary()
	{
		return tertiary;
	}

	public void SetTertiary(StateHandle value)
	{
		ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
		tertiary = value;
	}

	public StateHandle GetQuaternary()
	{
		return quaternary;
	}

	public void SetQuaternary(StateHandle value)
	{
		ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
		quaternary = value;
	}

	internal ProfileSet CloneDeep()
	{
		// MemberwiseClone copies the handle references, so each handle is replaced below to keep
		// the clone from sharing state with the original.
		ProfileSet clone = (ProfileSet)MemberwiseClone();
		clone.SetQuaternary(GetQuaternary().IsInitialState() ? new StateHandle() : (StateHandle)Measurement.CreateHzmSixth(GetQuaternary().GetSource().bbms(TagKind.Option14)));
		clone.SetSecondary(GetSecondary().IsInitialState() ? new StateHandle() : (StateHandle)Measurement.CreateHzmSixth(GetSecondary().GetSource().bbms(TagKind.Option14)));
		clone.SetPrimary(GetPrimary().IsInitialState() ? new StateHandle() : (StateHandle)Measurement.CreateHzmSixth(GetPrimary().GetSource().bbms(TagKind.Option14)));
		clone.SetTertiary(GetTertiary().IsInitialState() ? new StateHandle() : (StateHandle)Measurement.CreateHzmSixth(GetTertiary().GetSource().bbms(TagKind.Option14)));
		return clone;
	}
}
