/*
 * Empty marker attribute, allowed once per target and inherited.
 */
using System;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
internal sealed class MarkerAttribute2 : System.Attribute
{
    public MarkerAttribute2()
    {

    }
}
