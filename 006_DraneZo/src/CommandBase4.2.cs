/*
 * Acts as a container action: its Flatten returns a fixed set of sixteen child actions, while
 * calling Apply on the container itself always throws an exception whose text ends with the
 * runtime type name. The children come from ItemFactory through a ThreadLocal, so each thread
 * builds its own array on first use, and later calls on that thread return that same array.
 */
using System;
using System.Threading;

[Serializable]
internal class CommandBase4 : ActionBase2
{
    [Serializable]
    private sealed class ItemFactory
    {
        public static readonly ItemFactory Instance = new ItemFactory();

        internal ActionBase2[] CreateItems()
        {
            return new ActionBase2[] {
                new IdentityTransformAction(), new IdentityTransformCommand(), new TypeRegistrationHelper(), new MatrixTransformOperation2(),
                new DictionaryCodec(), new MatrixTransformOperation(), new DecimalCodec(), new GuidCodec(),
                new RotationCommand(), new MatrixTransformAction(), new MatrixTransformFormatter(), new ByteArrayCodec(),
                new TransformPointOperator(), new InverseMatrixOperator(), new TransformStep(), new MatrixTransformWriter(),
            };
        }
    }

    /// <summary>
    /// Because the array is per thread, its actions are not shared across threads, but all callers
    /// on one thread see, and can change, the same instances.
    /// </summary>
    private static ThreadLocal<ActionBase2[]> items = new ThreadLocal<ActionBase2[]>(ItemFactory.Instance.CreateItems);

    public override ActionBase2[] Flatten()
    {
        return items.Value;
    }

    public override bool Apply(EvalStack stack)
    {
        string message = StringTable5.Lookup(-845034711);
        Type type = GetType();
        string typeName = type != null ? type.ToString() : null;
        throw new Exception(message + typeName);
    }
}
