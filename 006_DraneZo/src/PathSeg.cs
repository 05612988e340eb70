/*
 * Abstract scripting base for SVG path segments, exposed under the SVGPathSeg tag with a numeric
 * type code and its letter. Both values are set once in the constructor through private setters
 * and cannot change afterwards. The As methods form a typed-access table: each base version throws
 * InvalidCastException, so a call returns a value only where a derived type overrides that method.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSeg")]
[Scope(ElementKind.Svg)]
internal abstract class PathSeg : FlaggedDisposable
{
    private ushort pathSegType;

    private string pathSegTypeAsLetter;

    /// <summary>
    /// Stores the code and the letter as given; nothing here checks that they agree.
    /// </summary>
    internal PathSeg(ushort type, string typeAsLetter)
    {
        PathSegType = type;
        PathSegTypeAsLetter = typeAsLetter;
    }

    [Tag("pathSegType")]
    public ushort PathSegType
    {
        get
        {
            return pathSegType;
        }
        private set
        {
            pathSegType = value;
        }
    }

    [Tag("pathSegTypeAsLetter")]
    public string PathSegTypeAsLetter
    {
        get
        {
            return pathSegTypeAsLetter;
        }
        private set
        {
            pathSegTypeAsLetter = value;
        }
    }

    /// <summary>
    /// An As method that is not overridden fails with InvalidCastException rather than returning
    /// null, so a caller must pick the one that matches the segment.
    /// </summary>
    internal virtual MoveToAbsSegment AsClosePath()
    {
        throw new InvalidCastException();
    }

    internal virtual RelativeMoveToSegment AsMoveToAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual VerticalLinetoSegment AsMoveToRel()
    {
        throw new InvalidCastException();
    }

    internal virtual VerticalLineToRel AsLineToAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual FloatPoint3 AsLineToRel()
    {
        throw new InvalidCastException();
    }

    internal virtual Angle AsCurveToCubicAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual SVGPathSegLinetoHorizontalAbs AsCurveToCubicRel()
    {
        throw new InvalidCastException();
    }

    internal virtual SvgPathSegLinetoHorizontalRel AsCurveToQuadraticAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual CurvetoQuadraticSmoothRelSegment AsCurveToQuadraticRel()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegCurvetoQuadraticSmoothAbs AsArcAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual QuadraticRelSegment AsArcRel()
    {
        throw new InvalidCastException();
    }

    internal virtual CurvetoQuadraticAbsSegment AsLineToHorizontalAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual CubicSmoothRelSegment AsLineToHorizontalRel()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegCubicSmoothAbs AsLineToVerticalAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual CurvetoCubicRelSegment AsLineToVerticalRel()
    {
        throw new InvalidCastException();
    }

    internal virtual PathSegCurvetoCubicAbs AsCurveToCubicSmoothAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual ClosePathSegment AsCurveToCubicSmoothRel()
    {
        throw new InvalidCastException();
    }

    internal virtual SvgPathSegArcRel AsCurveToQuadraticSmoothAbs()
    {
        throw new InvalidCastException();
    }

    internal virtual ArcAbsPathSegment AsCurveToQuadraticSmoothRel()
    {
        throw new InvalidCastException();
    }
}
