/// <summary>
/// Three implicitly numbered states: Pending is 0, Fulfilled is 1, Rejected is 2.
/// </summary>
internal enum PromiseState{Pending,Fulfilled,Rejected}
