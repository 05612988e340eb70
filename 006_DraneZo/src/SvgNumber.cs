/// <summary>
/// Represents the SVG Number.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Scriptable]
[Tag("SVGNumber")]
[Scope((ElementKind)3)]
internal sealed class SvgNumber : FlaggedDisposable
{       // the number

float number;
/// <summary>
/// Constructor
/// </summary>
internal SvgNumber(float value)
{
number = value;
}
public override string ToString()
{
return SerializerRegistry.Serialize<SvgNumber>(this);
}

#region internal methods

/// <summary>
/// The clone copies only the number.
/// </summary>
internal override object CreateInstance()
{
return new SvgNumber(number);
}
#endregion


/// <summary>
/// Gets or sets the number.
/// </summary>
/// <value>
/// The value.
/// </value>
[Tag("value")]
public float Value
{
get
{
return number;
}
set
{

// Shared instances are read-only, so setting the value on one throws.
if (IsShared())
ThrowHelper.ThrowError7();
// Goes through SetProperty so that observers see the change.
ObservableModel.ObservableExtensions.SetProperty(this, ref number, value, "EXPORTED");
}
}
}
