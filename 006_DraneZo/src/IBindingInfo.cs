/*
 * Exposes a bound value, its source and target types, and scalar style options.
 */
using System;
internal interface IBindingInfo
{
object GetValue();
Type GetSourceType();
Type GetTargetType();
ScalarStyle GetOptions();
}
