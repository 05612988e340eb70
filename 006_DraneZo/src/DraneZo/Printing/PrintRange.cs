/*
 * Lists print ranges with explicit values that do not follow declared order.
 */
namespace DraneZo.Printing
{
    public enum PrintRange
    {
        AllPages = 0,
        SomePages = 2,
        Selection = 1,
        CurrentPage = 4194304
    }
}
