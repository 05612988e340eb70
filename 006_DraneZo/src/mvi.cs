/*
 * mvj is a do-nothing mvi: its five-argument method ignores all input, and its scope check always
 * returns false.
 */
using System;

internal abstract partial class mvi
{
  internal sealed class mvj : mvi
  {
    public override void __n772e07d3572d0409f61648e0(
      xft scope,
      kqk level,
      Exception exception,
      string message,
      params object[] args)
    {
    }

    public override bool __nf2a1f3f55c70a69b21a59bf6(xft scope) => false;
  }
}
