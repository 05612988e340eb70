using System;
/// <summary>
/// Delegate receiving an instance and the new Type it changes to.
/// </summary>
internal delegate void TypeChangedHandler(object instance, Type newClass);
