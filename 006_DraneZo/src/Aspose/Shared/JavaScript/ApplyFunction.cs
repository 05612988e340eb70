using System;
namespace Aspose.Shared.JavaScript
{
	/// <summary>
	/// Represents a function that allows to call the provided function
	/// with the specified arguments.
	/// </summary>
	[Serializable]
	internal sealed class ApplyFunction : Function
	{
		#region Constructors
		public ApplyFunction(FunctionConstructor constructor)
			: base(constructor.InnerPrototype)
		{
            // The value 2 is stored as a read-only property when the function is created.
            DefineProperty(
               vju.dkbk(-257759327), new Int32Instance(2),
               PropertyAttributes.ReadOnly);
		}
		#endregion

		#region Public methods
		public override Instance Invoke(ExecutionContext caller,
			DictionaryObject thisArg,
			Instance[] args)
		{
			// Ensure we call the invoke method for the function
			Function func = thisArg as Function;
			// The receiver of apply must itself be a function to call.
			if (func == null)
			{
				throw new ArgumentException(vju.dkbk(-257587568));
			}
			DictionaryObject invokeThisArg;
			// If no receiver argument is given, the caller's this object is used. A receiver that
			// is not a DictionaryObject becomes null.
			if (args.Length >= 1)
			{
				invokeThisArg = args[0]  as DictionaryObject;
			}
			else
			{
				invokeThisArg = caller.ThisObject as DictionaryObject;
			}

			// PDF CORE: Adapter to avoid exceptions if the Null value was given in place of
			// the arguments array.
			Instance[] invokeArgs;
			// A missing argument array or Null means the function is called with no arguments; any
			// other non-array value throws a type error.
			if (args.Length >= 2 && args[1] != Null.Value)
			{
                JObject argArr = args[1] as JObject;
                if (argArr == null)
                {
                    throw new PdfTypeErrorException(
                        caller.ThisObject.TypeCode.GetName(vju.dkbk(-257587550)));
                }

				// Pack the parameters from the specified array
				invokeArgs = new Instance[argArr.Length];
				for (int i = 0; i < argArr.Length; i++)
				{
					// Elements are read by their string index names "0", "1", and so on up to
					// Length.
					invokeArgs[i] = argArr.Item(i.ToString());
				}
			}
			else
			{
				// No parameters
				invokeArgs = Instance.EmptyArray;
			}
			// The result of the called function is returned.
			return caller.Invoke(func, invokeThisArg, invokeArgs);
		}
		#endregion
	}
}
