/*
 * Abstract binder whose public Bind attaches to a ScriptHostBase. Subclasses implement protected
 * Subscribe overloads that register an action under a string name, with zero to three typed
 * arguments.
 */
namespace DraneZo
{
	internal abstract class EventBinder
	{
		public abstract void Bind(ScriptHostBase p0);

		protected abstract void Subscribe(ScriptHostBase p0, string p1, System.Action p2);

		protected abstract void Subscribe<T1>(ScriptHostBase p0, string p1, System.Action<T1> p2);

		protected abstract void Subscribe<T1, T2>(ScriptHostBase p0, string p1, System.Action<T1, T2> p2);

		protected abstract void Subscribe<T1, T2, T3>(ScriptHostBase p0, string p1, System.Action<T1, T2, T3> p2);
	}
}
