/*
 * Binds mhw objects under the name "Matrix" with read-write string members Cols and Rows. Each
 * setter takes o.abdk() and turns it into a string through Convert.ChangeType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
internal sealed class TableDimensionsMap : BindingBase<mhw>
{
	
	public override string GetTitle
	{
		get { return "Matrix"; }
	}

	
	public override string GetSummary
	{
		get { return "Matrix"; }
	}
	
	protected override void DefineMembers(BindingContext<mhw>.PropertyBuilder a)
	{
		var op = a;
		op.fazh("Cols", ValueKind.ReadWrite, (i) => 
		{
			
			return fazb(i.Cols);
		},
		(i, o) => 
		{
			
			i.Cols = (string)Convert.ChangeType(o.abdk(), typeof(string));
		});
		
		op.fazh("Rows", ValueKind.ReadWrite, (i) => 
		{
			
			return fazb(i.Rows);
		},
		(i, o) => 
		{
			
			i.Rows = (string)Convert.ChangeType(o.abdk(), typeof(string));
		});
	}
}
