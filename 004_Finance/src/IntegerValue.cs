internal sealed class IntegerValue : FieldReference
{
private int value;
public IntegerValue() : base(23)
{
}
/// <summary>
/// Gets the value. </summary>
public int GetValue()
{
return value;
}
/// <summary>
/// Sets the value. </summary>
public void SetValue(int length)
{
value = length;
}
/// <summary>
/// Copies the value from another instance. </summary>
public override ValueBase AssignFrom(ValueBase fs)
{
SetSpecifierCharacter(fs.GetNativeSpecifierCharacter());
// The specifier is taken from the source first, so the type check reads the copied value; any
// source whose specifier is not 23 throws ArgumentOutOfRangeException.
if (fs.GetSpecifierCharacter() == 23)
{
SetValue(((IntegerValue)fs).GetValue());
}
else
{
throw new System.ArgumentOutOfRangeException();
}
return this;
}
/// <summary>
/// Clones the <see cref="IntegerValue"/> object.
/// </summary>
public override ValueBase Clone()
{
IntegerValue spec = new IntegerValue();
spec.SetValue(value);
// The clone keeps the native specifier, not the possibly copied one.
spec.SetSpecifierCharacter(GetNativeSpecifierCharacter());
return spec;
}
}
