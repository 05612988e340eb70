/// <summary>
/// When called with no arguments, detaches its component host first and then forwards the call to
/// the next dispatcher.
/// </summary>
internal sealed class ChainedStep : ArgumentDispatcher
{
   public ComponentHost Initializer;
   public ArgumentDispatcher Next;
   public ChainedStep(ComponentHost initializer, ArgumentDispatcher next) : base(0, 0)
   {
      Initializer = initializer;
      Next = next;
   }
   public override object CallNone()
   {
      Initializer.Detach();
      Next.CallNone();
      return null;
   }
}
