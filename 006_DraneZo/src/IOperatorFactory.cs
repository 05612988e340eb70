/// <summary>
/// Creates iof operators in an shq context from four source types: rsy, ykb, kuu and ppp. Each
/// source type has one overload taking a name and one taking an IStreamProvider, and the compiler
/// chooses between them from the argument types.
/// </summary>
internal interface IOperatorFactory
{
    iof CreateOperator(shq context, rsy source, string name);
    iof CreateOperator(shq context, rsy source, IStreamProvider provider);
    iof CreateOperator(shq context, ykb source, string name);
    iof CreateOperator(shq context, ykb source, IStreamProvider provider);
    iof CreateOperator(shq context, kuu source, string name);
    iof CreateOperator(shq context, kuu source, IStreamProvider provider);
    iof CreateOperator(shq context, ppp source, string name);
    iof CreateOperator(shq context, ppp source, IStreamProvider provider);
}
