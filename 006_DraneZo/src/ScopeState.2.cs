/// <summary>
/// Parser context holding two tracked scope entries, a scope resolver, a source location and a
/// depth, all exposed through getters only, with a kind name taken from the string table.
/// </summary>
internal sealed class ScopeState : ParserContextBase
{
   private TrackedEntry primaryScope;
   private TrackedEntry secondaryScope;
   private ScopeResolver resolver;
   private SourceLocation location;
   private int depth;

   public TrackedEntry GetPrimaryScope()
   {
      return this.primaryScope;
   }

   public TrackedEntry GetSecondaryScope()
   {
      return this.secondaryScope;
   }

   public ScopeResolver GetResolver()
   {
      return this.resolver;
   }

   public SourceLocation GetLocation()
   {
      return this.location;
   }

   internal override string GetKindName()
   {
      return StringTable2.GetString2(2122076940);
   }

   public int GetDepth()
   {
      return this.depth;
   }
}
