/// <summary>
/// Pairs an ErrorCode with a text string, both fixed at construction and exposed through getters.
/// The constructor stores either value unchecked, including null.
/// </summary>
internal sealed class SourceReference2
   {
      private readonly string text;

      private readonly ErrorCode source;

      public SourceReference2(ErrorCode rect, string contents)
      {
         source = rect;
         text = contents;
      }

      public string GetText()
      {
         return this.text;
      }

      public ErrorCode GetSource()
      {
         return this.source;
      }
   }
