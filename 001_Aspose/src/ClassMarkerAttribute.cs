/*
 * Empty marker attribute that can be placed once on a class and is inherited by subclasses.
 */
using System;
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
internal sealed class ClassMarkerAttribute : Attribute
{
}
