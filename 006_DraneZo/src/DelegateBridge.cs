/*
 * Wraps one- and two-argument Action delegates as script-callable handlers built against the owner
 * bridge's fmhf; on dispatch a handler converts script values with ToObject, invokes the delegate
 * and returns gkd.caze.
 */
using System;

internal sealed partial class DelegateBridge : dej
{
	private sealed partial class DelegateFactory : gbt
	{
		/// <summary>
		/// Keeps the bridge so every handler and field lookup reuses its fmhf.
		/// </summary>
		public DelegateFactory(DelegateBridge owner)
		{
			fmhi = owner;
		}

		public override object CreateHandler<T>(Action<T> action)
		{
			return new ActionHandler1<T>(action, fmhi.fmhf);
		}

		public override object CreateHandler<T1, T2>(Action<T1, T2> action)
		{
			return new ActionHandler2<T1, T2>(action, fmhi.fmhf);
		}

		public override object ResolveInvocation(object o, string name)
		{
			// Reads the named field from o through the object returned by ckbm().GetField, which
			// is cast to grx first.
			return ((grx)fmhi.fmhf.ckbm().GetField(name)).GetValue(o);
		}

		public xea WrapValue(qmj value)
		{
			return new vdn(value);
		}

		public override xea WrapValue(object value)
		{
			// Requires a qmj; any other non-null type throws InvalidCastException.
			return WrapValue((qmj)value);
		}

		internal sealed partial class ActionHandler2<T0, T1> : iw
		{
			public ActionHandler2(Action<T0, T1> action, iby owner)
				: base(owner, LocalizedStrings.zdm(1905645793), null, null, false)
			{
				fmhk = action;
				aies(owner.ckbq().dbjg());
			}

			public override gkd Dispatch(gkd self, gkd[] args)
			{
				// Extra script arguments are ignored; a missing one stays null and is passed as the
				// parameter type's default value.
				int num = System.Math.Min(2, args.Length);
				object[] array = new object[2];
				for (int i = 0; i < num; i++)
				{
					array[i] = args[i].ToObject();
				}
				// A non-null argument of the wrong type throws InvalidCastException here, before
				// the delegate runs.
				fmhk(array[0] == null ? default(T0) : (T0)array[0], array[1] == null ? default(T1) : (T1)array[1]);
				return gkd.caze;
			}
		}

		internal sealed partial class ActionHandler1<T0> : iw
		{
			public ActionHandler1(Action<T0> action, iby owner)
				: base(owner, LocalizedStrings.zdm(1905645793), null, null, false)
			{
				fmhl = action;
				aies(owner.ckbq().dbjg());
			}

			public override gkd Dispatch(gkd self, gkd[] args)
			{
				// Arguments past the first are ignored; with none, the delegate receives
				// default(T0).
				int num = System.Math.Min(1, args.Length);
				object[] array = new object[1];
				for (int i = 0; i < num; i++)
				{
					array[i] = args[i].ToObject();
				}
				fmhl(array[0] == null ? default(T0) : (T0)array[0]);
				return gkd.caze;
			}
		}
	}
}
