/*
 * Groups a fixed set of nineteen built-in argument handlers and exposes them as its children. It
 * cannot itself be processed.
 */
using System;

[Serializable]
internal class BuiltinObjectList : ArgumentHandler
{
    public BuiltinObjectList()
    { }

    protected internal LcgRandom random = new();

    /// <summary>
    /// The array and its handler instances are produced by the factory passed to the per-thread
    /// cache, in this fixed order.
    /// </summary>
    static PerThreadCache<ArgumentHandler[]> builtins = new PerThreadCache<ArgumentHandler[]>(() => new ArgumentHandler[]
    {
        new AddOperation(),
        new DivideOperator(),
        new DivideOperation2(),
        new IntegerModuloSerializer(),
        new MultiplyOperation(),
        new SubtractionOperator(),
        new AbsoluteValueRule(),
        new BuiltinTypeEight(),
        new CeilingNumberSerializer(),
        new BuiltinTypeTen(),
        new RoundedValueConverter(),
        new NumericSerializer(),
        new SquareRootOperation(),
        new AngleSurrogate(),
        new CosineOperation(),
        new SinFunction(),
        new PowerOperation(),
        new LogTypeHandler(),
        new BuiltinTypeNineteen()
    });

    /// <summary>
    /// Children come from the cache instead of being stored on the instance.
    /// </summary>
    public override ArgumentHandler[] GetChildren() => builtins.GetValue();

    public override bool Process(ExecutionContext value)
    {
        // Always throws, with the runtime type name appended to the message, so this object acts
        // only as a container for its children.
        throw new Exception(StringDecoder2.GetString(1580233120) + GetType().ToString());
    }
}
