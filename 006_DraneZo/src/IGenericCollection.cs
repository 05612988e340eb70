/// <summary>
/// Buffer of class-typed items with get/set pairs for a zxk list and a djt queue.
/// </summary>
internal interface IGenericCollection<T0> : IElementBuffer<T0> where T0 : class
{
    zxk<T0> GetList();
    void SetList(zxk<T0> list);
    djt<T0> GetQueue();
    void SetQueue(djt<T0> queue);
}
