/*
 * Holds the mutable state of one template rendering pass: an output builder, a token array, group
 * and node lists, and counters for token position, nesting and group position. The constructor
 * snapshots the incoming tokens, and CreateTokenStream rebuilds a stream over that snapshot.
 */
#pragma warning disable 1591
internal sealed partial class TemplateRenderer
{
  internal partial struct RenderContext
  {
    internal partial struct RenderState
    {
      /// <summary>
      /// As a struct constructor it must assign every field, which is why each one is initialised
      /// explicitly here.
      /// </summary>
      public RenderState(System.Text.StringBuilder var_sb, TokenStream<TokenItem> var_items, System.Collections.Generic.Dictionary<string, string> var_localNames)
      {
        output = var_sb; appendHandler = null; flushHandler = null; outputLength = 0;
        currentName = string.Empty; groups = new ListStore<TokenGroup>();
        tokenIndex = 0; nestingLevel = 0; groupIndex = 0; nodes = new ListStore<TemplateNode>();
        // The append and flush handlers are set only when a builder is supplied; without one both
        // stay null.
        if (var_sb != null) { appendHandler = RenderContext.Append; flushHandler = RenderContext.Flush; }
        // The tokens are copied into an array, so later reads do not consume the caller's stream.
        tokens = var_items.ToArray(); localNames = var_localNames;
      }
      public TokenStream<TokenItem> CreateTokenStream() { return new TokenStream<TokenItem>(tokens); }
      private void SetTokens(TokenStream<TokenItem> var_items) { tokens = var_items.ToArray(); }
      /// <summary>
      /// Nesting counts as active only while the level is above zero.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
      public bool IsNested() { return nestingLevel > 0; }
    }
  }
}
