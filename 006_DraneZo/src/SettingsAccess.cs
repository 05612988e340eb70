/// <summary>
/// Gives static access to shared settings.
/// </summary>
internal sealed class SettingsAccess
{
	/// <summary>
	/// Resets the shared session state.
	/// </summary>
	public static void ResetState()
	{
		// The reset acts on the session gateway, not on the record instance used by the getters
		// and setters below.
		SessionGateway.ResetState();
	}

	/// <summary>
	/// Returns the decimal setting.
	/// </summary>
	/// <returns>The decimal setting.</returns>
	public static decimal GetDecimalSetting()
	{
		// The instance is fetched again on every call, so no reference is held between calls.
		return RecordCache.LoadInstance().__n08757339eb7086daff6a0b31();
	}

	/// <summary>
	/// Returns the long setting.
	/// </summary>
	/// <returns>The long setting.</returns>
	public static long GetLongSetting()
	{
		return RecordCache.LoadInstance().GetStamp();
	}

	/// <summary>
	/// Sets the decimal setting.
	/// </summary>
	/// <param name="value">The new decimal setting.</param>
	public static void SetDecimalSetting(decimal value)
	{
		IMeasureSet settings = RecordCache.LoadInstance();
		settings.SetAmount(value);
	}

	/// <summary>
	/// Sets the long setting.
	/// </summary>
	/// <param name="value">The new long setting.</param>
	public static void SetLongSetting(long value)
	{
		IMeasureSet settings = RecordCache.LoadInstance();
		settings.SetStamp(value);
	}

	/// <summary>
	/// Flushes the shared session state.
	/// </summary>
	public static void Commit()
	{
		// The flush acts on the session gateway, not on the record instance that the setters write
		// to.
		SessionGateway.GetInstance().Flush();
	}
}
