/*
 * Exposes euf's Align string to the binding layer as one read-write property. The getter wraps the
 * property through fazb, and the setter converts the incoming value back to string.
 */
using System;

internal sealed class AlignBinding : BindingBase<euf>
{
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return StringTable.xmn(-74627328);
    }

	#pragma warning restore 109
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace()
    {
        return StringTable.xmn(-74625644);
    }

	#pragma warning restore 109
	#pragma warning disable 1591
    protected override void DefineMappings(BindingContext<euf>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74625748), ValueKind.ReadWrite, new System.Func<euf, BindingValue>(this.GetAlign), new System.Action<euf, BindingValue>(this.SetAlign));
    }

	#pragma warning restore 1591
	#pragma warning disable 109
	#pragma warning disable 1591
        private BindingValue GetAlign(euf item)
        {
            return fazb(item.Align);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetAlign(euf item, BindingValue value)
        {
            // Convert.ChangeType keeps null as null and turns any IConvertible into its text, so
            // an int 42 is stored as "42". Any other object that is not already a string throws
            // InvalidCastException.
            item.Align = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
        }
		#pragma warning restore 1591
}
