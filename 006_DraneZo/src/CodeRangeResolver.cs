/// <summary>
/// Resolve builds a brush from the source's graphics factory according to the range code, then
/// applies this holder's context to it before returning it. An unset code is 0 and falls back to
/// the default brush.
/// </summary>
sealed class CodeRangeResolver : ContextHolder3
{
   private int rangeCode;


   public BrushValue Resolve(BoundsSource source)
   {
      BrushValue brush = this.CreateBrush(source);

      brush.Apply(this.GetContext());

      return brush;
   }


   private BrushValue CreateBrush(BoundsSource source)
   {
      BrushValue brush = null;

      // Codes 1–999 select slot code-1, so 5 gives slot 4. Codes from 1001 up select item
      // code-1001, so 1003 gives item 2. The codes 1000, 0 and negatives match neither range.
      if (this.GetRangeCode() >= 1 &&  this.GetRangeCode() <= 999)
      {
         brush = this.GetFromSlots(source.GetFactory());
      }
      else if (this.GetRangeCode() >= 1001)
      {
         brush = this.GetFromItems(source.GetFactory());
      }

      if (brush == null)
      {
         // This is also reached for a null factory or a null lookup result, so Resolve never
         // returns null.
         brush = new EvaluatorBase();
      }

      return brush;
   }


   private BrushValue GetFromItems(IGraphicsFactory3 factory)
   {
      if (factory == null)
      {
         return null;
      }

      int index = this.GetRangeCode() - 1001;

      return factory.GetItem(index);
   }

   private BrushValue GetFromSlots(IGraphicsFactory3 factory)
   {
      if (factory == null)
      {
         return null;
      }

      int index = this.GetRangeCode() - 1;

      return factory.GetSlot(index);
   }



   public int GetRangeCode()
   {
      return this.rangeCode;
   }

   public void SetRangeCode(int code)
   {
      this.rangeCode = code;
   }


}
