/// <summary>
/// Models a script-visible SVG marker element that keeps one lazily created animated-property
/// object for each marker attribute. Each getter builds its backing object on first access, passing
/// this element and usually an attribute name decoded by StringDecoder2, then returns that object's
/// typed value. OrientType and OrientAngle share one pair object, so whichever is read first
/// creates it, and both read halves of the same tuple. SetOrientToAuto and SetOrientToAngle write
/// base values through those two properties, so they also create the pair if needed.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
[global::Scriptable]
[global::Tag("SVGMarkerElement")]
[global::Scope(global::ElementKind.Svg)]
internal sealed class SvgMarkerElement : SvgElement, ISvgStylable
{
   private RectAnimator viewBox;
   private AspectRatioParser preserveAspectRatio;
   private AnimatedLength refX;
   private AnimatedLength refY;
   private UnitTypeCodeTable markerUnits;
   private AnimatedLength markerWidth;
   private AnimatedLength markerHeight;
   private PairValueUpdater orient;

   public global::MappingState ViewBox
   {
      get
      {
         // The object is created once and cached, so later reads return typed values from the same
         // backing object.
         if(this.viewBox == null)
            this.viewBox = new RectAnimator((global::SvgElement)this, global::StringDecoder2.GetString(1580391376));
         return this.viewBox.GetTypedValue();
      }

   }
   public global::AnimatedPreserveAspectRatio PreserveAspectRatio
   {
      get
      {
         // Only the element is passed here, with no decoded attribute name, as with markerUnits
         // and orient.
         if(this.preserveAspectRatio == null)
            this.preserveAspectRatio = new AspectRatioParser(this);
         return this.preserveAspectRatio.GetTypedValue();
      }

   }
   [global::Tag("refX")]
   public LengthBinder RefX
   {
      get
      {
         if(this.refX == null)
            this.refX = new AnimatedLength((global::SvgElement)this, global::StringDecoder2.GetString(1580391264));
         return this.refX.GetTypedValue();
      }

   }
   [global::Tag("refY")]
   public LengthBinder RefY
   {
      get
      {
         if(this.refY == null)
            this.refY = new AnimatedLength((global::SvgElement)this, global::StringDecoder2.GetString(1580391285));
         return this.refY.GetTypedValue();
      }

   }
   [global::Tag("markerUnits")]
   public BlendMode5 MarkerUnits
   {
      get
      {
         if(this.markerUnits == null)
            this.markerUnits = new UnitTypeCodeTable(this);
         return this.markerUnits.GetTypedValue();
      }

   }
   [global::Tag("markerWidth")]
   public LengthBinder MarkerWidth
   {
      get
      {
         // Unlike refX and refY, width and height pass a second decoded string to the constructor,
         // and it is the same identifier for both.
         if(this.markerWidth == null)
            this.markerWidth = new AnimatedLength((global::SvgElement)this, global::StringDecoder2.GetString(1580391192), global::StringDecoder2.GetString(1580717390));
         return this.markerWidth.GetTypedValue();
      }

   }
   [global::Tag("markerHeight")]
   public LengthBinder MarkerHeight
   {
      get
      {
         if(this.markerHeight == null)
            this.markerHeight = new AnimatedLength((global::SvgElement)this, global::StringDecoder2.GetString(1580391210), global::StringDecoder2.GetString(1580717390));
         return this.markerHeight.GetTypedValue();
      }

   }
   [global::Tag("orientType")]
   public global::BlendMode5 OrientType
   {
      get
      {
         // This null check repeats the one in OrientAngle, so either getter can create the shared
         // pair.
         if(this.orient == null)
            this.orient = new global::PairValueUpdater(this);
         return this.orient.GetTypedValue().Item1;
      }

   }
   [global::Tag("orientAngle")]
   public global::SVGAnimatedAngle OrientAngle
   {
      get
      {
         if(this.orient == null)
            this.orient = new global::PairValueUpdater(this);
         return this.orient.GetTypedValue().Item2;
      }

   }
   [global::Tag("setOrientToAuto")]
   public  void SetOrientToAuto()
   {
      // Writes base value 1 to the orient type through the OrientType getter.
      this.OrientType.BaseVal = 1;
   }


   [global::Tag("setOrientToAngle")]
   public  void SetOrientToAngle(global::SvgAngle angle)
   {
      // Sets only the angle's base value; OrientType is not assigned here.
      this.OrientAngle.BaseVal = angle;
   }


}
