/*
 * Exposes six string properties of jol to the binding layer as read-write values: ALink,
 * Background, BgColor, Link, Text and VLink. DefineMappings registers each one under a name
 * fetched from StringTable. Each name is paired with a getter that wraps the property with fazb
 * and a setter that converts the incoming BindingValue to string. Every getter and setter works
 * only on the jol passed in, and the class holds no fields. The names it reports come from fixed
 * StringTable keys.
 */
using System;

internal sealed class BodyBinding : BindingBase<jol>
{
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return StringTable.xmn(-74625801);
    }

	#pragma warning restore 109
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace()
    {
        // AlignBinding and PlainBinding use the same StringTable key for their namespace, so all
        // three report one namespace.
        return StringTable.xmn(-74625644);
    }

	#pragma warning restore 109
	#pragma warning disable 1591
    protected override void DefineMappings(BindingContext<jol>.PropertyBuilder builder)
    {
        // Each fazh call ties one public name to a getter and setter pair. ValueKind.ReadWrite
        // marks the property as writable, unlike the ReadOnly entries in ListBinding, which pass
        // null for the setter.
        builder.fazh(StringTable.xmn(-74626023), ValueKind.ReadWrite, new System.Func<jol, BindingValue>(this.GetALink), new System.Action<jol, BindingValue>(this.SetALink));
        builder.fazh(StringTable.xmn(-74910093), ValueKind.ReadWrite, new System.Func<jol, BindingValue>(this.GetBackground), new System.Action<jol, BindingValue>(this.SetBackground));
        builder.fazh(StringTable.xmn(-74626027), ValueKind.ReadWrite, new System.Func<jol, BindingValue>(this.GetBgColor), new System.Action<jol, BindingValue>(this.SetBgColor));
        builder.fazh(StringTable.xmn(-74858196), ValueKind.ReadWrite, new System.Func<jol, BindingValue>(this.GetLink), new System.Action<jol, BindingValue>(this.SetLink));
        builder.fazh(StringTable.xmn(-74942509), ValueKind.ReadWrite, new System.Func<jol, BindingValue>(this.GetText), new System.Action<jol, BindingValue>(this.SetText));
        builder.fazh(StringTable.xmn(-74626041), ValueKind.ReadWrite, new System.Func<jol, BindingValue>(this.GetVLink), new System.Action<jol, BindingValue>(this.SetVLink));
    }

	#pragma warning restore 1591
	#pragma warning disable 109
	#pragma warning disable 1591
        private BindingValue GetALink(jol item)
        {
            // fazb does the wrapping; the getter adds no conversion of its own.
            return fazb(item.ALink);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetALink(jol item, BindingValue value)
        {
            // abdk supplies the raw value. Convert.ChangeType keeps null as null and formats other
            // IConvertible values as text, so a double 1.5 becomes "1.5" under a culture that uses
            // a dot.
            item.ALink = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
        }

		#pragma warning restore 1591
		#pragma warning disable 109
		#pragma warning disable 1591
        private BindingValue GetBackground(jol item)
        {
            return fazb(item.Background);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetBackground(jol item, BindingValue value)
        {
            // This uses the same conversion as SetALink. A value that is not IConvertible and not
            // already a string makes ChangeType throw InvalidCastException before Background is
            // assigned.
            item.Background = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
        }

		#pragma warning restore 1591
		#pragma warning disable 109
		#pragma warning disable 1591
        private BindingValue GetBgColor(jol item)
        {
            return fazb(item.BgColor);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetBgColor(jol item, BindingValue value)
        {
            item.BgColor = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
        }

		#pragma warning restore 1591
		#pragma warning disable 109
		#pragma warning disable 1591
        private BindingValue GetLink(jol item)
        {
            return fazb(item.Link);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetLink(jol item, BindingValue value)
        {
            item.Link = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
        }

		#pragma warning restore 1591
		#pragma warning disable 109
		#pragma warning disable 1591
        private BindingValue GetText(jol item)
        {
            return fazb(item.Text);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetText(jol item, BindingValue value)
        {
            // Text is overwritten wholesale, with no trimming or length check before the
            // assignment.
            item.Text = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
        }

		#pragma warning restore 1591
		#pragma warning disable 109
		#pragma warning disable 1591
        private BindingValue GetVLink(jol item)
        {
            return fazb(item.VLink);
        }

		#pragma warning restore 109
		#pragma warning restore 1591
		#pragma warning disable 1591
        private void SetVLink(jol item, BindingValue value)
        {
            item.VLink = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
        }
		#pragma warning restore 1591
}
