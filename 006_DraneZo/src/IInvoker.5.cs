/// <summary>
/// Takes an object, a MethodInfo and an object array, and returns an object.
/// </summary>
internal interface IInvoker
{
    object Invoke(
		object p0,
		System.Reflection.MethodInfo p1,
		object[] p2);
}
