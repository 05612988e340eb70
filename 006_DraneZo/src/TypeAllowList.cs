/*
 * Command that sets the inherited coxn array to hold only TextSegment6. Its evaluation override
 * calls PeekAsArrayRef on the stack, discards the result and always returns true.
 */
using System;

[Serializable]
internal sealed class TypeAllowList : Command2
{
    private bool initialized;

    public TypeAllowList()
    {
      if (this.initialized)
        return;
      this.InitializeTypes();
      this.initialized = true;
    }

    public override string __n172f7ab4e214864383e712b5() => StringTable5.Lookup(-844726744);

    private void InitializeTypes()
    {
      this.coxn = new System.Type[1]
      {
        typeof (TextSegment6)
      };
    }

    public override bool __n56812aa709e5b4c034f15e89(EvalStack stack)
    {
      stack.PeekAsArrayRef();
      return true;
    }
}
