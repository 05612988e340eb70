/*
 * Count holder with get, set and reset, constrained to reference types.
 */
namespace DraneZo
{
    internal interface IResetable<T> where T : class
    {
        int GetCount();
        void SetCount(int count);
        void Reset();
    }
}
