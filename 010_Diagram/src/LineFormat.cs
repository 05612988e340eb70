/// <summary>
/// Stores an enabled flag and an amount held as integer scaled units, converting through
/// DateConstants2.EmuPerPoint; copying and equivalence both cover exactly these two fields.
/// </summary>
internal sealed class LineFormat
{
	public LineFormat()
	{
	}
	internal int ScaledUnits;
	private bool enabled = true;
	
	internal bool GetEnabled() 
	{
		return enabled;
	}
	
	internal void SetEnabled(bool e) 
	{
		enabled = e;
	}
	
	internal double GetAmount() 
	{
		return ScaledUnits / DateConstants2.EmuPerPoint;
	}
	
	internal void SetAmount(double e) 
	{
		// The int cast truncates toward zero, so any fractional scaled unit is dropped before
		// storing.
		ScaledUnits = (int) (e * DateConstants2.EmuPerPoint);
	}
	
	internal void CopyFrom(LineFormat e) 
	{
		enabled = e.enabled;
		ScaledUnits = e.ScaledUnits;
	}
	
	internal bool IsEquivalentTo(LineFormat e) 
	{
		if (enabled != e.enabled) 
		{
			return false;
		}
		
		if (ScaledUnits != e.ScaledUnits) 
		{
			return false;
		}
		
		return true;
	}
}
