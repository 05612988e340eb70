/*
 * Mutable holder for a long tick count and a string label, each with a getter and setter and no
 * checks.
 */
using System.Reflection.Emit;

internal sealed class ValueHolder13
{
	public long GetTicks()
	{
		long expiry_date_time_lng_ = this.ticks;
		return expiry_date_time_lng_;
	}

	public void SetTicks(long expiryDateTimeLng_)
	{
		this.ticks = expiryDateTimeLng_;
	}

	public string GetLabel()
	{
		string license_path_str_ = this.label;
		return license_path_str_;
	}

	public void SetLabel(string licensePathStr_)
	{
		this.label = licensePathStr_;
	}

	private long ticks;

	private string label;
}
