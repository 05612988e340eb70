/// <summary>
/// Generic contract, also implementing ixl, cze and nmt, that maps a T0 into an fxz&lt;T1&gt;.
/// </summary>
interface IMapper<T0, T1> : ixl, cze, nmt
{
    
    fxz<T1> Map(T0 p0);
}
