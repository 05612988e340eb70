/// <summary>
/// References one element of an array by index; reads and writes go through to the shared array.
/// </summary>
internal sealed class ArrayElementValue : PropertyReference
{
/// <summary>
/// Specifies the array that holds the element.
/// </summary>
private System.Array sourceParams;
/// <summary>
/// Specifies the index of the element in <see cref="sourceParams"/>.
/// </summary>
private long paramIx;
/// <summary>
/// Initializes a new <see cref="ArrayElementValue"/> instance. </summary>
public ArrayElementValue() : base(24)
{
}
/// <summary>
/// Gets the array that holds the element. </summary>
public System.Array GetValues()
{
return sourceParams;
}
/// <summary>
/// Sets the array that holds the element. </summary>
public void SetValues(System.Array value)
{
sourceParams = value;
}
/// <summary>
/// Gets the index of the element in <see cref="sourceParams"/>. </summary>
public long GetIndex()
{
return paramIx;
}
/// <summary>
/// Sets the index of the element in <see cref="sourceParams"/>. </summary>
public void SetIndex(long value)
{
paramIx = value;
}
/// <summary>
/// Gets or sets the element of <see cref="sourceParams"/> referenced by this <see cref="ArrayElementValue"/>.
/// </summary>
public override object Element
{
get
{
// The index is not checked here; an out-of-range index fails in the array access.
return sourceParams.GetValue(paramIx);
}
set
{
sourceParams.SetValue(value, paramIx);
}
}
public override ValueBase AssignFrom(ValueBase fs)
{
// The specifier is copied before the type check; only specifier 24 is accepted.
SetSpecifierCharacter(fs.GetNativeSpecifierCharacter());
if (fs.GetSpecifierCharacter() == 24)
{
ArrayElementValue rs = (ArrayElementValue)fs;
SetValues(rs.GetValues());
SetIndex(rs.GetIndex());
SetParamLength(rs.GetParamLength());
}
else
{
throw new System.ArgumentOutOfRangeException();
}
return this;
}
public override ValueBase Clone()
{
ArrayElementValue spec = new ArrayElementValue();
// The clone shares the same array instance, not a copy.
spec.SetValues(sourceParams);
spec.SetIndex(paramIx);
spec.SetParamLength(GetParamLength());
spec.SetSpecifierCharacter(GetNativeSpecifierCharacter());
return spec;
}
public override bool IsEqualTo(PropertyReference fs)
{
// Equality requires the same array instance and index; a reference of another type fails the cast.
ArrayElementValue rs = (ArrayElementValue)fs;
return GetIndex() == rs.GetIndex() && (object)GetValues() == (object)rs.GetValues();
}
}
