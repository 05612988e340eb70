/// <summary>
/// YAML event that marks the end of a document and records whether that end was implicit; it passes
/// its two marks to EventBase, reports order -1, identifies itself as DocumentEnd and dispatches
/// itself to a visitor's Visit.
/// </summary>
internal sealed class DocumentEndEvent : EventBase
{
   private bool isImplicit;

   public DocumentEndEvent(bool isImplicit, Mark filterData, Mark data)
   : base(filterData, data)
   {
      this.SetImplicit(isImplicit);
   }

   public override int GetOrder()
   {
      return -1;
   }

   internal override YamlEventKind GetEventType()
   {
      return YamlEventKind.DocumentEnd;
   }

   public bool GetImplicit()
   {
      return this.isImplicit;
   }

   private void SetImplicit(bool isImplicit)
   {
      this.isImplicit = isImplicit;
   }

   public override string ToString()
   {
      return StringTable2.GetString2(2121057434) + this.GetImplicit().ToString() + StringTable2.GetString2(2122303913);
   }

   public override void Accept(IOperatorVisitor fls)
   {
      fls.Visit(this);
   }
}
