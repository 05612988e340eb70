/// <summary>
/// Pairs a target with the public method of that name on its runtime type, looked up once by
/// reflection in the constructor.
/// </summary>
internal sealed class MethodInvoker
{
	private System.Reflection.MethodInfo method;

	private object target;
	[ConditionalWrite(true)]
	internal MethodInvoker(object target, string methodName)
	{
		this.target = target;
		this.method = this.target.GetType().GetMethod(methodName);
	}
	internal System.Reflection.MethodInfo GetMethod2()
	{
		return method;
	}
	internal object GetTarget()
	{
		return target;
	}
}
