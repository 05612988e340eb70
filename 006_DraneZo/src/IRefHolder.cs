/// <summary>
/// Capacity buffer that also gets and sets a first box and a second slot.
/// </summary>
internal interface IRefHolder<T0> : ICapacityBuffer<T0> where T0 : class
{
    IBox<T0> GetFirst();
    void SetFirst(IBox<T0> first);
    IRefSlot<T0> GetSecond();
    void SetSecond(IRefSlot<T0> second);
}
