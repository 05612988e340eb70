/*
 * Exposes four float coordinates of ocj (X, Y, X2 and Y2) as read-write binding properties under
 * their own namespace key. Getters box the float with an object cast before fazb wraps it. Setters
 * convert whatever abdk returns back to float with Convert.ChangeType, so strings and other
 * numeric types are accepted as long as they convert.
 */
using System;

internal sealed class CoordinateBinding : BindingBase<ocj>
{
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return StringTable.xmn(-74637599);
    }

	#pragma warning restore 109
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace()
    {
        // This namespace key differs from the one AlignBinding, BodyBinding and PlainBinding
        // share.
        return StringTable.xmn(-74637474);
    }

	#pragma warning restore 109
	#pragma warning disable 1591
    protected override void DefineMappings(BindingContext<ocj>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadWrite, new System.Func<ocj, BindingValue>(this.GetX), new System.Action<ocj, BindingValue>(this.SetX));
        builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadWrite, new System.Func<ocj, BindingValue>(this.GetY), new System.Action<ocj, BindingValue>(this.SetY));
        builder.fazh(StringTable.xmn(-74890032), ValueKind.ReadWrite, new System.Func<ocj, BindingValue>(this.GetX2), new System.Action<ocj, BindingValue>(this.SetX2));
        builder.fazh(StringTable.xmn(-74619320), ValueKind.ReadWrite, new System.Func<ocj, BindingValue>(this.GetY2), new System.Action<ocj, BindingValue>(this.SetY2));
    }

	#pragma warning restore 1591
	#pragma warning disable 109
	#pragma warning disable 1591
        private BindingValue GetX(ocj item)
        {
            // The (object) cast boxes the float, so fazb receives it as an object.
            return fazb((object)item.X);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetX(ocj item, BindingValue value)
        {
            // Convert.ChangeType parses strings with the current culture. "2.5" gives 2.5f where
            // the decimal separator is a dot. A double 1e40 exceeds float range and becomes
            // positive infinity. A null raw value throws InvalidCastException.
            item.X = (float)System.Convert.ChangeType(value.abdk(), typeof(float));
        }

		#pragma warning restore 1591
		#pragma warning disable 109
		#pragma warning disable 1591
        private BindingValue GetY(ocj item)
        {
            return fazb((object)item.Y);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetY(ocj item, BindingValue value)
        {
            item.Y = (float)System.Convert.ChangeType(value.abdk(), typeof(float));
        }

		#pragma warning restore 1591
		#pragma warning disable 109
		#pragma warning disable 1591
        private BindingValue GetX2(ocj item)
        {
            return fazb((object)item.X2);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetX2(ocj item, BindingValue value)
        {
            // Each setter assigns on its own, so X2 and Y2 are not compared with X and Y here.
            item.X2 = (float)System.Convert.ChangeType(value.abdk(), typeof(float));
        }

		#pragma warning restore 1591
		#pragma warning disable 109
		#pragma warning disable 1591
        private BindingValue GetY2(ocj item)
        {
            return fazb((object)item.Y2);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetY2(ocj item, BindingValue value)
        {
            item.Y2 = (float)System.Convert.ChangeType(value.abdk(), typeof(float));
        }
		#pragma warning restore 1591
}
