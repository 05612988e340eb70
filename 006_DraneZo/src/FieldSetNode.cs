using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("HTMLFieldSetElement")]
[ComPolicy(CompatibilityMode.Standard)]
internal sealed class FieldSetNode : ISink
{
    private FormElementList elements;
}
