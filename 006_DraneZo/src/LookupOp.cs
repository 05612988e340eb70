/*
 * Resolves a method from a method key during evaluation. The key comes from the constructor or is
 * popped from the context, and a found method is both cached and pushed as the result. A key given
 * to the constructor is used for one execution only, because it is cleared afterwards.
 */
using System;

[Serializable]
internal sealed class LookupOp : ReflectionOperation
{
  private MethodKey methodKey;
  /// <summary>
  /// This flag is still false when each constructor runs, so the parameter-type setup always
  /// happens in the parameterless and key-taking constructors.
  /// </summary>
  private bool initialized = false;

  public LookupOp()
  {
    if (!this.initialized)
    {
      this.InitializeParameterTypes();
      this.initialized = true;
    }
  }

  /// <summary>
  /// The serialization constructor sets neither the parameter types nor a method key.
  /// </summary>
  public LookupOp(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
  {
  }

  public LookupOp(MethodKey key)
  {
    if (!this.initialized)
    {
      this.InitializeParameterTypes();
      this.initialized = true;
    }
    this.methodKey = key;
  }

  private void InitializeParameterTypes() => this.ParameterTypes = new Type[1]{ typeof (MethodKey) };

  public override string GetKeyName() => StringTable.GetString(1671177340);

  /// <summary>
  /// Returns true on both paths; a failed resolution is reported through the context's error value
  /// instead.
  /// </summary>
  public override bool ExecuteLookup(IEvaluationContext context)
  {
    // With no stored key, the key is taken from the context's stack, so it must already have been
    // pushed.
    if (this.methodKey == null)
      this.methodKey = context.PopMethodKey();
    ResolvedMethod resolvedMethod = ReflectionOperation.ResolveMethod(context, this.methodKey);
    if (resolvedMethod == null)
    {
      ResultValue.SetError(context, new NotFoundError());
    }
    else
    {
      // The method is cached only when resolution succeeds.
      LookupOp.RegisterMethod(context.GetRuntime().GetMethodCache(), this.methodKey, resolvedMethod);
      context.Push((ResultValue) resolvedMethod);
    }
    // Clearing the key makes every later execution pop a fresh key from the context.
    this.methodKey = (MethodKey) null;
    return true;
  }
}
