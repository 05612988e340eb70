/// <summary>
/// Repository over a reference type T0 that returns an instance and tests membership.
/// </summary>
internal interface IRepository<T0> where T0 : class {
T0 Get();
bool Contains(T0 p0);
}
