/*
 * Binds an ImageNode's twelve attributes as read-write fields. Each getter passes its property
 * through FormatObject. Each setter takes the incoming value from GetValue, converts it with
 * Convert.ChangeType to the property's type, and assigns it.
 */
using System;

internal sealed class ImageMap : BindingBase<ImageNode>
{
    public override string ElementName => StringTable.GetString(-74627205);
    public override string NamespaceUri => StringTable.GetString(-74625644);

    protected override void RegisterFields(BindingContext<ImageNode>.PropertyBuilder registry)
    {
        // For a string target, ChangeType returns null for a null value, so the string fields can
        // be cleared. An IConvertible value such as 5 becomes "5".
        registry.Function(StringTable.GetString(-74890262), ValueKind.ReadWrite, s => FormatObject(s.Name), (s, a) => s.Name = (string)Convert.ChangeType(a.GetValue(), typeof(string)));
        registry.Function(StringTable.GetString(-74625748), ValueKind.ReadWrite, s => FormatObject(s.Align), (s, a) => s.Align = (string)Convert.ChangeType(a.GetValue(), typeof(string)));
        registry.Function(StringTable.GetString(-74927994), ValueKind.ReadWrite, s => FormatObject(s.Alt), (s, a) => s.Alt = (string)Convert.ChangeType(a.GetValue(), typeof(string)));
        registry.Function(StringTable.GetString(-74965413), ValueKind.ReadWrite, s => FormatObject(s.Border), (s, a) => s.Border = (string)Convert.ChangeType(a.GetValue(), typeof(string)));
        // Height and Width are floats, so a string such as "12.5" is parsed with the current
        // culture. A null value throws InvalidCastException, because null cannot become a value
        // type.
        registry.Function(StringTable.GetString(-74903229), ValueKind.ReadWrite, s => FormatObject((object)s.Height), (s, a) => s.Height = (float)Convert.ChangeType(a.GetValue(), typeof(float)));
        // Hspace and Vspace take ints: "3" becomes 3, while "3.5" throws FormatException.
        registry.Function(StringTable.GetString(-74625723), ValueKind.ReadWrite, s => FormatObject((object)s.Hspace), (s, a) => s.Hspace = (int)Convert.ChangeType(a.GetValue(), typeof(int)));
        // IsMap uses boolean conversion: "true" and "False" both parse, and any nonzero number
        // becomes true.
        registry.Function(StringTable.GetString(-74627230), ValueKind.ReadWrite, s => FormatObject((object)s.IsMap), (s, a) => s.IsMap = (bool)Convert.ChangeType(a.GetValue(), typeof(bool)));
        registry.Function(StringTable.GetString(-74628004), ValueKind.ReadWrite, s => FormatObject(s.LongDesc), (s, a) => s.LongDesc = (string)Convert.ChangeType(a.GetValue(), typeof(string)));
        registry.Function(StringTable.GetString(-74895094), ValueKind.ReadWrite, s => FormatObject(s.Src), (s, a) => s.Src = (string)Convert.ChangeType(a.GetValue(), typeof(string)));
        registry.Function(StringTable.GetString(-74627426), ValueKind.ReadWrite, s => FormatObject(s.UseMap), (s, a) => s.UseMap = (string)Convert.ChangeType(a.GetValue(), typeof(string)));
        registry.Function(StringTable.GetString(-74625693), ValueKind.ReadWrite, s => FormatObject((object)s.Vspace), (s, a) => s.Vspace = (int)Convert.ChangeType(a.GetValue(), typeof(int)));
        registry.Function(StringTable.GetString(-74902733), ValueKind.ReadWrite, s => FormatObject((object)s.Width), (s, a) => s.Width = (float)Convert.ChangeType(a.GetValue(), typeof(float)));
    }
}
