/// <summary>
/// Repository limited to reference types, with an item getter and setter.
/// </summary>
internal interface IRepository<T0> : IRetryable<T0> where T0 : class
{
    jqu<T0> GetItems();

    void SetItems(jqu<T0> items);
}
