/// <summary>
/// Holds static checks on save-type codes and a field-by-field equality test for two dynamically
/// accessed records. The three group checks each test one bit of a code in the range 1 to 7. Codes
/// outside that range belong to no group.
/// </summary>
internal sealed class FlagChecker : DynamicMemberBase {
	public FlagChecker() {
		Setup(this);
	}

	protected static void Setup(FlagChecker _this) {
	}

	/// <summary>
	/// Reads six members from both objects by name and id and returns false at the first mismatch.
	/// The order is a numeric member compared as int, a string, another numeric member, two
	/// booleans, and last the GetName of a ColorMatchOption member.
	/// </summary>
	public static bool IsSameRecord(object _this, object obj) {
		if ((int)StringOps.GetNumericMember(_this, StringDecoder2.GetString(1580698838), 69051697, enableInterception: true) != (int)StringOps.GetNumericMember(obj, StringDecoder2.GetString(1580698838), 69051697, enableInterception: true)) {
			return false;
		}
		if (StringOps.ToStringValue(StringOps.GetMember(_this, StringDecoder2.GetString(1580593294), 1266519994, enableInterception: true)) != StringOps.ToStringValue(StringOps.GetMember(obj, StringDecoder2.GetString(1580593294), 1266519994, enableInterception: true))) {
			return false;
		}
		if (StringOps.GetNumericMember(_this, StringDecoder2.GetString(1580717151), 1280549057, enableInterception: true) != StringOps.GetNumericMember(obj, StringDecoder2.GetString(1580717151), 1280549057, enableInterception: true) || StringOps.ToBooleanValue(StringOps.GetMember(_this, StringDecoder2.GetString(1579444147), 706732572, enableInterception: true)) != StringOps.ToBooleanValue(StringOps.GetMember(obj, StringDecoder2.GetString(1579444147), 706732572, enableInterception: true)) || StringOps.ToBooleanValue(StringOps.GetMember(_this, StringDecoder2.GetString(1579443807), 741163617, enableInterception: true)) != StringOps.ToBooleanValue(StringOps.GetMember(obj, StringDecoder2.GetString(1579443807), 741163617, enableInterception: true))) {
			return false;
		}
		return ((ColorMatchOption)StringOps.GetMember(_this, StringDecoder2.GetString(1580696711), 1247572323, enableInterception: true)).GetName() == ((ColorMatchOption)StringOps.GetMember(obj, StringDecoder2.GetString(1580696711), 1247572323, enableInterception: true)).GetName();
	}

	/// <summary>
	/// True for 1, 3, 5 and 7, the codes from 1 to 7 with bit 0 set; 9 also has bit 0 set but
	/// returns false.
	/// </summary>
	public static bool IsFirstGroup(int saveType) {
		if (saveType != 1 && saveType != 3 && saveType != 5 && saveType != 7) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// True for 2, 3, 6 and 7, the codes with bit 1 set.
	/// </summary>
	public static bool IsSecondGroup(int saveType) {
		if (saveType != 2 && saveType != 3 && saveType != 6 && saveType != 7) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// True for 4, 5, 6 and 7, the codes with bit 2 set; 7 is in all three groups.
	/// </summary>
	public static bool IsThirdGroup(int saveType) {
		if (saveType != 5 && saveType != 6 && saveType != 4 && saveType != 7) {
			return false;
		}
		return true;
	}
}
