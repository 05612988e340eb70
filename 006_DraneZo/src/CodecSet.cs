/*
 * Gives each thread its own array of five action instances, built lazily by a nested factory.
 * Unsupported evaluation is rejected by throwing an exception that names the concrete runtime
 * type.
 */
using System;
using System.Threading;

[System.Serializable]
internal class CodecSet : ActionBase2
{
    /// <summary>
    /// Because storage is per thread, arrays on different threads never share instances. Repeated
    /// calls on one thread return the same array.
    /// </summary>
    private static System.Threading.ThreadLocal<ActionBase2[]> codecs = new System.Threading.ThreadLocal<ActionBase2[]>(CodecFactory.Instance.CreateCodecs);

    public override ActionBase2[] GetCodecs()
    {
        return CodecSet.codecs.Value;
    }
    public override bool ThrowUnsupported(EvalStack stack)
    {
        throw new System.Exception(StringTable5.Lookup(-845034711) + this.GetType().ToString());
    }
    [System.Serializable]
    private sealed class CodecFactory
    {
        public static readonly CodecFactory Instance = new CodecFactory();
        internal ActionBase2[] CreateCodecs()
        {
            return new ActionBase2[] { new MemoryLimitCheck(), new SchemaCheckRule(), new PropertyRecord(), new OperatorStub4(), new OperatorStub5() };
        }
    }
}
