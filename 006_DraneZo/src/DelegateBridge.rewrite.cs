/*
 * Turns .NET Action delegates with zero to three parameters into script-callable function objects
 * tied to the bridge's bfha context. Each wrapper's InvokeFunction unwraps as many script
 * arguments as the delegate takes, casts them to the parameter types and returns Value.fxtt.
 * DelegateBinder also resolves a named binding from a prototype obtained through that same
 * context, and wraps callbacks or ize values as mrg results.
 */
using System;

internal sealed partial class DelegateBridge : awg
{
	#region Nested Types

	#region Class: DelegateBinder
	private sealed class DelegateBinder : njd
	{
		#region Instance Fields
		private readonly DelegateBridge bridge;
		#endregion
		#region Constructors & Destructors
		public DelegateBinder(DelegateBridge paramBridge)
		{
			bridge = paramBridge;
		}
		#endregion
		#region Instance Methods
		/// <summary>
		/// The four overloads differ only in arity; each passes bridge.bfha, so every wrapper is
		/// built against the bridge's current context.
		/// </summary>
		public override object __nafb4e4fe6c1b62e57bc8caab(Action paramAction)
		{
			return new ActionWrapper(paramAction, bridge.bfha);
		}

		public override object __nafb4e4fe6c1b62e57bc8caab<T>(Action<T> paramAction)
		{
			return new ActionOneArgWrapper<T>(paramAction, bridge.bfha);
		}

		public override object __nafb4e4fe6c1b62e57bc8caab<T1, T2>(Action<T1, T2> paramAction)
		{
			return new ActionTwoArgWrapper<T1, T2>(paramAction, bridge.bfha);
		}

		public override object __nafb4e4fe6c1b62e57bc8caab<T1, T2, T3>(Action<T1, T2, T3> paramAction)
		{
			return new ActionThreeArgWrapper<T1, T2, T3>(paramAction, bridge.bfha);
		}

		public override object ResolveBinding(object paramTarget, string paramName)
		{
			// The name is boxed as a StringValue2 and looked up on the prototype. The hard cast to
			// htq throws InvalidCastException if the entry has another type, and a null entry
			// fails when invoked with the target.
			dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd prototype = bridge.bfha.bdxq().bpps();
			htq binding = (htq)prototype.fxug(new StringValue2(paramName));
			return binding.__n05ccef9f0407376545883ac6(paramTarget);
		}

		public mrg WrapDelegate(tpg paramCallback)
		{
			return new egy(paramCallback);
		}

		public override mrg WrapObject(object paramValue)
		{
			// The direct cast means any value that is not an ize throws InvalidCastException
			// before conversion starts.
			return __n8d74166e55e0d14daed4ebc8((ize)paramValue);
		}
		#endregion

		#region Nested Types

		#region Class: ActionTwoArgWrapper
		/// <summary>
		/// Like its one- and three-argument siblings, it copies arguments into a fixed-size object
		/// array, so calls are tolerant of missing or extra script arguments.
		/// </summary>
		internal sealed class ActionTwoArgWrapper<T0, T1> : GeneratorObject
		{
			#region Instance Fields
			private readonly Action<T0, T1> action;
			#endregion
			#region Constructors & Destructors
			public ActionTwoArgWrapper(Action<T0, T1> paramAction, Context paramContext)
				: base(paramContext, paramContext.bdxq(), new StringValue2(StringTable.foup(619366985)))
			{
				action = paramAction;
				// All four wrappers make the same call after storing the delegate, so they are set
				// up on the same path from the context.
				hkxq(paramContext.bdxq().bppq().dwjg().cvsv());
			}
			#endregion
			#region Instance Methods
			/// <summary>
			/// Missing script arguments stay null and are passed as the parameter type's default
			/// value, so a reference type receives null.
			/// </summary>
			public override Value InvokeFunction(Value paramThis, Value[] paramArguments)
			{
				// Arguments beyond the delegate's arity are ignored, and fewer are allowed. For
				// example, three script arguments give count 2 and the third is dropped; one
				// argument gives count 1 and values[1] stays null.
				int count = Math.Min(2, paramArguments.Length);
				object[] values = new object[2];
				for (int index = 0; index < count; index++)
				{
					values[index] = paramArguments[index].__n035f7b72d1f199bb70d0ec2e();
				}
				// A non-null value is cast straight to the parameter type, so it must already be
				// that type or a subtype: a boxed double will not unbox to an int and throws
				// InvalidCastException.
				action(values[0] == null ? default(T0) : (T0)values[0], values[1] == null ? default(T1) : (T1)values[1]);
				return Value.fxtt;
			}
			#endregion
		}
		#endregion

		#region Class: ActionWrapper
		internal sealed class ActionWrapper : GeneratorObject
		{
			#region Instance Fields
			private readonly Action action;
			#endregion
			#region Constructors & Destructors
			public ActionWrapper(Action paramAction, Context paramContext)
				: base(paramContext, paramContext.bdxq(), new StringValue2(StringTable.foup(619366985)))
			{
				action = paramAction;
				hkxq(paramContext.bdxq().bppq().dwjg().cvsv());
			}
			#endregion
			#region Instance Methods
			/// <summary>
			/// The receiver and every argument are ignored; the delegate takes no input.
			/// </summary>
			public override Value InvokeFunction(Value paramThis, Value[] paramArguments)
			{
				action();
				return Value.fxtt;
			}
			#endregion
		}
		#endregion

		#region Class: ActionOneArgWrapper
		internal sealed class ActionOneArgWrapper<T0> : GeneratorObject
		{
			#region Instance Fields
			private readonly Action<T0> action;
			#endregion
			#region Constructors & Destructors
			public ActionOneArgWrapper(Action<T0> paramAction, Context paramContext)
				: base(paramContext, paramContext.bdxq(), new StringValue2(StringTable.foup(619366985)))
			{
				action = paramAction;
				hkxq(paramContext.bdxq().bppq().dwjg().cvsv());
			}
			#endregion
			#region Instance Methods
			public override Value InvokeFunction(Value paramThis, Value[] paramArguments)
			{
				int count = Math.Min(1, paramArguments.Length);
				object[] values = new object[1];
				for (int index = 0; index < count; index++)
				{
					values[index] = paramArguments[index].__n035f7b72d1f199bb70d0ec2e();
				}
				action(values[0] == null ? default(T0) : (T0)values[0]);
				return Value.fxtt;
			}
			#endregion
		}
		#endregion

		#region Class: ActionThreeArgWrapper
		internal sealed class ActionThreeArgWrapper<T0, T1, T2> : GeneratorObject
		{
			#region Instance Fields
			private readonly Action<T0, T1, T2> action;
			#endregion
			#region Constructors & Destructors
			public ActionThreeArgWrapper(Action<T0, T1, T2> paramAction, Context paramContext)
				: base(paramContext, paramContext.bdxq(), new StringValue2(StringTable.foup(619366985)))
			{
				action = paramAction;
				hkxq(paramContext.bdxq().bppq().dwjg().cvsv());
			}
			#endregion
			#region Instance Methods
			public override Value InvokeFunction(Value paramThis, Value[] paramArguments)
			{
				int count = Math.Min(3, paramArguments.Length);
				object[] values = new object[3];
				for (int index = 0; index < count; index++)
				{
					values[index] = paramArguments[index].__n035f7b72d1f199bb70d0ec2e();
				}
				action(values[0] == null ? default(T0) : (T0)values[0], values[1] == null ? default(T1) : (T1)values[1],
					values[2] == null ? default(T2) : (T2)values[2]);
				return Value.fxtt;
			}
			#endregion
		}
		#endregion

		#endregion
	}
	#endregion

	#endregion
}
