/*
 * Abstract base for script-visible path segments: it stores a numeric segment type and its letter
 * form, exposed to script as pathSegType and pathSegTypeAsLetter, and offers one AsKind conversion
 * per segment kind. Every conversion here throws InvalidCastException, so a call succeeds only
 * when a derived class overrides the matching method.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("SVGPathSeg")]
[ComInterfaceType(ComponentPriority.High)]
internal abstract class SvgPathSeg : ScriptObjectBase
{
    /// <summary>
    /// Both values are fixed here, since their setters are private.
    /// </summary>
    internal SvgPathSeg(ushort pathSegType, string pathSegTypeAsLetter)
    {
        PathSegType = pathSegType;
        PathSegTypeAsLetter = pathSegTypeAsLetter;
    }

    [ScriptName("pathSegType")]
    public ushort PathSegType { get; private set; }

    [ScriptName("pathSegTypeAsLetter")]
    public string PathSegTypeAsLetter { get; private set; }

    /// <summary>
    /// Throwing rather than returning null means a wrong conversion fails at the call instead of
    /// later.
    /// </summary>
    internal virtual PathSegKind01 AsKind01()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind02 AsKind02()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind03 AsKind03()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind04 AsKind04()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind05 AsKind05()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind06 AsKind06()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind07 AsKind07()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind08 AsKind08()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind09 AsKind09()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind10 AsKind10()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind11 AsKind11()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind12 AsKind12()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind13 AsKind13()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind14 AsKind14()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind15 AsKind15()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind16 AsKind16()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind17 AsKind17()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind18 AsKind18()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegKind19 AsKind19()
    {
        throw new InvalidCastException();
    }
}
