/*
 * A step whose Apply always throws with the runtime type in its message. GetSteps returns a
 * per-thread array, created on first use on each thread by the nested factory, that holds a single
 * ThrowingHandler.
 */
using System;

[Serializable]
internal class StepRegistry : ActionBase2
{
	private static System.Threading.ThreadLocal<ActionBase2[]> _steps = new System.Threading.ThreadLocal<ActionBase2[]>(DefaultStepsFactory.Instance.CreateDefaultSteps);


	public override ActionBase2[] GetSteps()
	{
		return _steps.Value;
	}


	public override bool Apply(EvalStack output)
	{
		throw new System.Exception("Ошибка в сборке программы: '" + (GetType() == null ? null : GetType().ToString()));
	}

	[Serializable]
	private sealed class DefaultStepsFactory
	{
		public static readonly DefaultStepsFactory Instance = new DefaultStepsFactory();
		internal ActionBase2[] CreateDefaultSteps()
		{
			return new ActionBase2[] { new ThrowingHandler() };
		}
	}
}
