/// <summary>
/// Supplies its format name by decoding a fixed numeric identifier through StringDecoder2.
/// </summary>
internal sealed class ElementNameProvider2 : ValueExpression
{

   protected override string GetFormatName()
   {
      return global::StringDecoder2.GetString(1580725964);
   }


}
