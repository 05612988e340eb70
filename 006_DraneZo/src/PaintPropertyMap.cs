/*
 * Binds pfu objects under the name "Pattern". It registers ten names, each paired with bokn of a
 * fixed number, two read-only members (PaintType and Uri), and two methods whose arguments are
 * unboxed and passed on to dxco and dxcp.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
internal sealed class PaintPropertyMap : BindingBase<pfu>
{
	
	public override string GetTitle
	{
		get { return "Pattern"; }
	}

	
	public override string GetSummary
	{
		get { return "Pattern"; }
	}
	
	protected override void DefineMembers(BindingContext<pfu>.PropertyBuilder a)
	{
		var op = a;
		op.fazj(StringTable.xmn(-74638398), bokn(0d));
		op.fazj(StringTable.xmn(-74638354), bokn(1d));
		op.fazj(StringTable.xmn(-74638581), bokn(2d));
		op.fazj(StringTable.xmn(-74638547), bokn(101d));
		op.fazj(StringTable.xmn(-74638518), bokn(102d));
		op.fazj(StringTable.xmn(-74638485), bokn(103d));
		op.fazj(StringTable.xmn(-74638700), bokn(104d));
		op.fazj(StringTable.xmn(-74638679), bokn(105d));
		op.fazj(StringTable.xmn(-74638642), bokn(106d));
		op.fazj(StringTable.xmn(-74638620), bokn(107d));
		
		op.fazh("PaintType", ValueKind.ReadOnly, (i) => 
		{
			
			return fazb((object)i.PaintType);
		},
		null);
		
		op.fazh("Uri", ValueKind.ReadOnly, (i) => 
		{
			
			return fazb(i.Uri);
		},
		null);
		
		op.fazg(StringTable.xmn(-74638788), (i, args) => 
		{
			
			// The first argument must already be a string or null; any other type throws
			// InvalidCastException.
			string value = (string)args[0].abcg();
			i.dxco(value);
		});
		
		op.fazg(StringTable.xmn(-74638807), (i, args) => 
		{
			
			// Convert.ChangeType accepts numeric or numeric-text arguments, but it throws
			// OverflowException outside 0 to 65535 (for example 70000) and FormatException for
			// non-numeric text.
			ushort code = (ushort)Convert.ChangeType(args[0].abcg(), typeof(ushort));
			string first = (string)args[1].abcg();
			string second = (string)args[2].abcg();
			string third = (string)args[3].abcg();
			i.dxcp(code, first, second, third);
		});
	}
}
