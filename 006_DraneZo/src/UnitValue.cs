/*
 * Pairs a number with an integer unit type and serves as a plain value, a block value and a timing
 * value at once. Most accessors return the stored amount, either directly or truncated to int, and
 * ignore any argument. Unit type 1 is treated specially by AsUnit and ToString.
 */
using System.Drawing;
using System;

internal sealed class UnitValue : Value2, BlockValue, ITimingValues
{
    #region General
    
    private double amount;
    private readonly int unitType;
    
    internal UnitValue(double amount, int unitType)
    {
		this.amount = amount;
		
		this.unitType = unitType;
    }
    
    public int GetDefaultIndex()
    {
		return unitType;
    }
    
    public double MeasureScale()
    {
		return amount;
    }
    
    public double MeasureScale(Argument2 argument)
    {
		return amount;
    }
    
    public bool IsReady()
    {
		return true;
    }
    
    public override ITimingValues Clone()
    {
		// Clone and CloneObject return this same instance, so a later SetLevel is seen through
		// every clone.
		return this;
    }
    
    public override object GetBoxedAmount()
    {
		return (object)amount;
    }
    
    public int GetSlot()
    {
		// The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
		return (int)amount;
    }
    
    public int GetSlot(
    	Argument2 argument)
    {
		return (int)amount;
    }
    
    public void SetLevel(int level)
    {
		// Replaces the amount with a whole number; unitType stays fixed after construction.
		amount = level;
    }
    
    public override BlockValue AsUnit()
    {
		if (unitType == 1)
		{
			return this;
		}
		
		return null;
    }
    
    public override int GetCount()
    {
		return base.GetCount();
    }
    
    public override Color GetColor(
    	DocumentContext2 context)
    {
		return Color.Empty;
    }
    
    public override object CloneObject()
    {
		return this;
    }
    
    public override String ToString()
    {
		if (unitType == 1)
		{
			// For unit type 1 the amount is printed truncated and followed by a fixed suffix;
			// other types print the full amount, a separator and the type number.
			return
				((int)amount)
				.ToString() 
				+ StringDecoder2.GetString(1579522080);
		}
		
		return
			amount.ToString() 
			+ StringDecoder2.GetString(1580711866) 
			+ unitType.ToString();
    }
    
    public override int GetHashCode()
    {
		int prime = 31;
		int result = 1;
		
		// With unitType 1 the result is 31 * (31 + 1) = 992 plus the amount's hash; Equals
		// compares the same two fields.
		result = prime 
			* result 
			+ unitType;
		
		result = prime 
			* result 
			+ EqualityHelper.HashDouble(amount);
		
		return result;
    }
    
    public override bool Equals(object obj)
    {
		if ((Object)this == obj)
		{
			return true;
		}
		var other = obj as UnitValue;
		
		if (other == null)
		{
			return false;
		}
		
		return unitType == other.unitType 
			&& EqualityHelper.DoublesEqual(amount, other.amount);
    }
    #endregion
}
