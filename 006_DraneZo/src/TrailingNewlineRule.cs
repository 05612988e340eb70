/// <summary>
/// Scans the environment text backwards, skipping trailing spaces only; tabs count as other
/// characters. It returns false when the last non-space character is the line feed of a CRLF pair,
/// or when the text is empty or all spaces. Any other final character returns true.
/// </summary>
internal sealed class TrailingNewlineRule : BoolExpression<ScopeContext2>
   {
      public override bool Evaluate222(ScopeContext2 scope)
      {
         string text = scope.GetEnvironment().exgo().ToString();
         for (int index = text.Length - 1; index >= 0; index--)
         {
            if (text[index] != ' ')
            {
               if (text[index] == '\n' && index > 0 && text[index - 1] == '\r')
               {
                  return false;
               }
               return true;
            }
         }
         return false;
      }
   }
