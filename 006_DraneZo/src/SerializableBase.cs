/*
 * Supplies each thread with its own fixed set of three action instances, and makes
 * ThrowUnsupported fail with the runtime type name appended to a message.
 */
using System;
using System.Threading;

[Serializable]
internal class SerializableBase : ActionBase2
{
  /// <summary>
  /// ThreadLocal runs the factory once on each thread's first access, so no two threads share these
  /// instances.
  /// </summary>
  private static ThreadLocal<ActionBase2[]> instances = new ThreadLocal<ActionBase2[]>(new Func<ActionBase2[]>(SerializableBase.InstanceFactory.Instance.CreateInstances));

  public override ActionBase2[] GetInstances() => SerializableBase.instances.Value;

  public override bool ThrowUnsupported(EvalStack stack)
  {
    string str = StringTable5.Lookup(-845034711);
    Type type = this.GetType();
    string typeName = type != null ? type.ToString() : (string) null;
    throw new Exception(str + typeName);
  }

  [Serializable]
  private sealed class InstanceFactory
  {
    public static readonly InstanceFactory Instance = new InstanceFactory();

    internal ActionBase2[] CreateInstances()
    {
      return new ActionBase2[3]
      {
        (ActionBase2) new TypeListSerializer(),
        (ActionBase2) new lkv(),
        (ActionBase2) new vig()
      };
    }
  }
}
