/// <summary>
/// Generic factory whose single method returns an ICursor over T0.
/// </summary>
internal interface IFactory2<T0> {ICursor<T0> Create();
}
