/// <summary>
/// Abstract scheduler whose Schedule overloads accept delegates of zero to three arguments and
/// return an untyped object. Resolve takes such an object with a string, and Create turns one into
/// a ParseResult2.
/// </summary>
internal abstract class ActionScheduler {
public abstract object Schedule(System.Action p0);
public abstract object Schedule<T>(System.Action<T> p0);
public abstract object Schedule<T1, T2>(System.Action<T1, T2> p0);
public abstract object Schedule<T1, T2, T3>(System.Action<T1, T2, T3> p0);
public abstract object Resolve(object p0, string p1);
public abstract ParseResult2 Create(object p0);
}
