using System;
/// <summary>
/// Reports an integer tag and the .NET Type of its value.
/// </summary>
internal interface ITypedValue
{
  int GetTag();

  Type GetValueType();
}
