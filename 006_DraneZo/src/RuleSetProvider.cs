/*
 * Supplies a fixed array of sixteen action instances, built by a ThreadLocal factory the first
 * time each thread asks. Each thread gets its own instances, and repeated GetInstances calls on
 * one thread return the same array. ThrowNotSupported always throws, naming the runtime type.
 */
using System;

[Serializable]
internal class RuleSetProvider : ActionBase2
{
    static System.Threading.ThreadLocal<ActionBase2[]> parameters = new System.Threading.ThreadLocal<ActionBase2[]>(() => new ActionBase2[]
    {
        new IndexOperation(),
        new lbh(),
        new lzt(),
        new ResultEmitter(),
        new knm(),
        new NullGuardSerializer(),
        new SwapOperation(),
        new SerializableCallRule(),
        new zpb(),
        new lbi(),
        new ExistenceCheckSerializer(),
        new ParameterTypeBinder(),
        new zck(),
        new vak(),
        new StackPushNode(),
        new NoOpFunction(),
    });

    public override ActionBase2[] GetInstances()
    {
        return parameters.Value;
    }

    public override bool ThrowNotSupported(EvalStack state)
    {
        throw new Exception("This state should never be in use. Type: " + this.GetType());
    }
}
