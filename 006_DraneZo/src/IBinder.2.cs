/*
 * Binding contract that yields attribute holders for a type and target, either all at once or one
 * by name.
 */
using System.Collections.Generic;
using System;

internal interface IBinder
{
    System.Collections.Generic.IEnumerable<IAttributeHolder> BindAll(System.Type type, object target);
    IAttributeHolder BindOne(System.Type type, object target, string name, bool required);
}
