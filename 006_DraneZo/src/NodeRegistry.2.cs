/*
 * Gives each thread its own array of ten ActionBase2 instances, which the nested factory builds
 * the first time GetInstances is called on that thread. Matches is not supported and always
 * throws, with the runtime type appended to a looked-up message.
 */
using System;
using System.Threading;

[Serializable]
internal class NodeRegistry : ActionBase2
{
    /// <summary>
    /// Because the array is per thread, no thread sees another's instances. Repeated calls on the
    /// same thread return the same array, so any change made to it stays visible on that thread.
    /// </summary>
    private static ThreadLocal<ActionBase2[]> instances = new ThreadLocal<ActionBase2[]>(new Func<ActionBase2[]>(InstanceFactory.Instance.CreateDefaults));

    public override ActionBase2[] GetInstances()
    {
        return instances.Value;
    }

    public override bool Matches(EvalStack stack)
    {
        string message = StringTable5.Lookup(-845034711);
        throw new Exception(message + GetType());
    }

    [Serializable]
    private sealed class InstanceFactory
    {
        public static readonly InstanceFactory Instance = new InstanceFactory();

        internal ActionBase2[] CreateDefaults()
        {
            return new ActionBase2[]
            {
                new ValueCaptureFilter(),
                new TextNode3(),
                new ClosePathAction(),
                new TableNode2(),
                new ListNode2(),
                new GroupNode(),
                new DuplicateOperator(),
                new FormulaNode(),
                new TruthRule(),
                new FootnoteNode()
            };
        }
    }
}
