/// <summary>
/// Field set element, exposed under the HTMLFieldSetElement name, that holds a set of elements.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("HTMLFieldSetElement")]
[Provider(ProviderKind.Dom)]
internal sealed class FieldSetElement : SettingsDictionary
{
	private plq elements;
}
