/*
 * COM-visible contract exposing a read-only ElementCollection through its Elements property.
 */
using DraneZo;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


#pragma warning disable 1591

[ComVisible(true), ComInterfaceKind(VersionLevel.Level1)]
internal interface IHasElements
{
    ElementCollection Elements{ get;}
}

#pragma warning restore 1591
