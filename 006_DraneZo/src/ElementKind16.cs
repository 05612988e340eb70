/*
 * Exposes an image filter primitive element to script. The constructor builds one attribute object
 * per attribute, each bound to this element: a reference string, x, y, width and height lengths, a
 * result name and an aspect-ratio setting. Each public property then returns its attribute's
 * animated value. AnimatedValueConverter serializes a wrapped value from its animated value when
 * the format context reports animation, and from its base value otherwise.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGFEImageElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class ElementKind16 : SvgElement, IAnimatedElement, ISvgPrimitiveAttributes
{
   /// <summary>
   /// Every attribute object is created here and, being readonly, is never replaced, so each
   /// property always reads the same object. x and y pass the same second lookup string, and width
   /// and height share a different one.
   /// </summary>
   internal ElementKind16(ElementContext2 context, DocumentContext document) : base(context, document)
   {
      href = new AttributeValue3(this, StringTable5.Lookup(-844710528), null, StringTable5.Lookup(-844916108));
      x = new AnimatedLength2(this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844703343));
      y = new AnimatedLength2(this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844703343));
      width = new AnimatedLength2(this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844745428));
      height = new AnimatedLength2(this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844745428));
      result = new AttributeValue3(this, StringTable5.Lookup(-845014896));
      preserveAspectRatio = new AspectRatioAttribute(this);
   }

   private readonly AttributeValue3 href;

   public AnimatedString Href
   {
      get
      {
         return href.GetAnimatedValue();
      }
   }

   private readonly AnimatedLength2 x;

   public LengthValue4 X
   {
      get
      {
         return x.GetAnimatedValue();
      }
   }

   private readonly AnimatedLength2 y;

   public LengthValue4 Y
   {
      get
      {
         return y.GetAnimatedValue();
      }
   }

   private readonly AnimatedLength2 width;

   public LengthValue4 Width
   {
      get
      {
         return width.GetAnimatedValue();
      }
   }

   private readonly AnimatedLength2 height;

   public LengthValue4 Height
   {
      get
      {
         return height.GetAnimatedValue();
      }
   }

   private readonly AttributeValue3 result;

   public AnimatedString Result
   {
      get
      {
         return result.GetAnimatedValue();
      }
   }

   private readonly AspectRatioAttribute preserveAspectRatio;

   [DomName("preserveAspectRatio")]
   public AspectRatio PreserveAspectRatio
   {
      get
      {
         return preserveAspectRatio.GetAnimatedValue();
      }
   }
}

internal sealed class AnimatedValueConverter : TypedSerializerBase<WrappedValue>
{
   /// <summary>
   /// Returns the attribute value.
   /// </summary>
   /// <param name="instance">An instance to retrieve a value.</param>
   /// <param name="context">A context.</param>
   /// <returns>Returns the attribute value.</returns>
   public override string GetValue(WrappedValue instance, FormatProvider context)
   {
      // The context, not the instance, decides which of the two stored values is written; the
      // chosen value is formatted as a StateValue.
      return ConverterRegistry.FormatValue<StateValue>(context.IsAnimated() ? (instance.AnimVal) : (instance.BaseVal));
   }
}
