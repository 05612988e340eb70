/*
 * Base for the segments of a path definition. Each instance carries a numeric type code and a type
 * letter; both are set once by the constructor and have private setters, so they cannot change
 * afterwards. The As... methods provide typed access to a specific segment kind. Here every one
 * throws InvalidCastException, so a subclass overrides only the conversion that matches its own
 * kind, and asking a segment for any other kind throws.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents pathsegs in a "d" path definition (moveto, curveto, etc.).
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("SVGPathSeg")]
[Priority(PriorityLevel.Normal)]
internal abstract class PathPoint : ICloneableValue
{
   /// <summary>
   /// Stores the code and letter exactly as given, with no check that the two agree.
   /// </summary>
   internal PathPoint(ushort pathSegType, string pathSegTypeAsLetter)
   {
      PathSegType = pathSegType;
      PathSegTypeAsLetter = pathSegTypeAsLetter;
   }

   private ushort m_PathSegType;

   /// <summary>
   /// Returns the type of the <see cref="PathPoint"/> object.
   /// </summary>
   [DomName("pathSegType")]
   public ushort PathSegType
   {
      get
      {
         return m_PathSegType;
      }

      private set
      {
         m_PathSegType = value;
      }
   }

   private string m_PathSegTypeAsLetter;

   /// <summary>
   /// Returns the text of the <see cref="PathPoint"/> object.
   /// </summary>
   [DomName("pathSegTypeAsLetter")]
   public string PathSegTypeAsLetter
   {
      get
      {
         return m_PathSegTypeAsLetter;
      }

      private set
      {
         m_PathSegTypeAsLetter = value;
      }
   }

   /// <summary>
   /// Default behaviour for each of the conversion methods below: throw unless a subclass overrides
   /// it. Callers must therefore know a segment's kind, for example from PathSegType, before
   /// converting, or be ready to catch the exception.
   /// </summary>
   internal virtual AbsolutePoint AsPathSegClosePath()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegMovetoAbs AsPathSegMovetoAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual ContainerNode3 AsPathSegMovetoRel()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegLinetoAbs AsPathSegLinetoAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual RelativePoint AsPathSegLinetoRel()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegCurvetoCubicAbs AsPathSegCurvetoCubicAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegCurvetoCubicRel AsPathSegCurvetoCubicRel()
   {
      throw new InvalidCastException();
   }

   internal virtual SvgHorizontalLineRelSegment AsPathSegCurvetoQuadraticAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual QuadraticSmoothRelSegment AsPathSegCurvetoQuadraticRel()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegArcAbs AsPathSegArcAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegArcRel AsPathSegArcRel()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegLinetoHorizontalAbs AsPathSegLinetoHorizontalAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegLinetoHorizontalRel AsPathSegLinetoHorizontalRel()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegmentData AsPathSegLinetoVerticalAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegLinetoVerticalRel AsPathSegLinetoVerticalRel()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegCurvetoCubicSmoothAbs AsPathSegCurvetoCubicSmoothAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual SvgPathSegClosePath AsPathSegCurvetoCubicSmoothRel()
   {
      throw new InvalidCastException();
   }

   internal virtual PathSegCurvetoQuadraticSmoothAbs AsPathSegCurvetoQuadraticSmoothAbs()
   {
      throw new InvalidCastException();
   }

   internal virtual SvgArcAbsSegment AsPathSegCurvetoQuadraticSmoothRel()
   {
      throw new InvalidCastException();
   }
}
