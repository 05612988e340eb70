/*
 * Implements the JavaScript Function constructor: the constructor installs its prototype under the
 * prototype key, and Configure then fills that prototype with constructor, call, apply and native
 * helpers. Construct turns script arguments into a new function whose parameter names come from
 * every argument but the last and whose body is parsed from the last. The accessor methods read or
 * write length and name on a DictionaryObject.
 */
using System;

namespace Aspose.Shared.JavaScript
{
	[Serializable]
	internal sealed class FunctionConstructor : Constructor
	{
		public FunctionConstructor(RuntimeState scope, JObject thisValue)
			: base(scope, thisValue)
		{
			Name = "Function";
			Define(Function.PrototypeKey, (Instance)thisValue, PropertyAttributes.ReadOnly | PropertyAttributes.DontEnum | PropertyAttributes.DontDelete);
		}

		public override void Configure(RuntimeState scope)
		{
			JObject prototype = Prototype;
			prototype.Define("constructor", this, PropertyAttributes.DontEnum);
			prototype.Define(Function.CallName.ToString(), new CallFunction(this), PropertyAttributes.DontEnum);
			prototype.Define(Function.ApplyName.ToString(), new ApplyFunction(this), PropertyAttributes.DontEnum);
			prototype.Define("lastIndexOf", new NativeMethod(scope, null, "lastIndexOf", prototype), PropertyAttributes.DontEnum);
			prototype.Define("indexOf", new NativeMethod(scope, null, "indexOf", prototype), PropertyAttributes.DontEnum);
			prototype.DefineProperty(new NumberValueProperty(scope, prototype, "length"));
			// toString is added to the prototype only when the Ecmascript5 feature is enabled.
			if (scope.CheckFeature(Aspose.Shared.JavaScript.Options.Ecmascript5))
			{
				prototype.Define("toString", new NativeMethod(scope, null, "toString", prototype), PropertyAttributes.DontEnum);
			}
		}

		public Instance get_Length(DictionaryObject instance)
		{
			return GetAssembly().Number.ConstructPrimitive((double)instance.GetLength());
		}

		public Instance set_Length(Instance instance, Instance[] args)
		{
			// Negative lengths raise an Error with "Invalid array length"; otherwise the first
			// argument is returned unchanged.
			int result = (int)args[0].InternalToNumberInteger();
			if (((result < 0) || double.IsNaN((double)result)) || double.IsInfinity((double)result))
			{
				throw new ThrowException((Instance)GetAssembly().Error.Construct("Invalid array length"));
			}
			DictionaryObject target = (DictionaryObject)instance;
			target.SetLength(result);
			return args[0];
		}

		public Instance get_Name(DictionaryObject instance)
		{
			return GetAssembly().String.ConstructPrimitive(instance.Name);
		}

		public Function Construct()
		{
			Function function = new Function(Prototype);
			// The new function gets an object instance built around it as its Value.
			function.Value = GetAssembly().Object.ConstructInstance(function);
			return function;
		}

		public override Instance InternalConstruct(ExecutionState scope, DictionaryObject thisValue, Instance[] args)
		{
			return scope.ReplaceNull(Construct(args, null, scope));
		}

		public override JObject Construct(Instance[] args, Type[] argTypes, ExecutionState scope)
		{
			Function function = Construct();
			function.Formals = new System.Collections.Generic.List<string>();
			// Each argument before the last may hold several comma-separated names, so ("a, b",
			// "c", "return a+b+c") gives formals a, b, c.
			for (int i = 0; i < (args.Length - 1); i++)
			{
				foreach (string s in args[i].ToString().Split(new char[] { ',' }))
				{
					function.Formals.Add(s.Trim());
				}
			}

			// With no arguments, formals stay empty and Code is never assigned.
			if (args.Length >= 1)
			{
				// The body text is parsed with the current configuration's file name.
				Program program = JavaScriptEngine.StringToProgram(args[args.Length - 1].InternalToString().ToString(), scope.GetConfiguration.FileName);
				function.Code = new FunctionCode(program.Code);
			}
			
			return function;
		}

		public Instance Apply(DictionaryObject instance, Instance[] args)
		{
			return ((Instance)instance).InternalToString();
		}
	}
}
