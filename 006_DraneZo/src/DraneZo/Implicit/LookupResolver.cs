/*
 * Wraps one inner node and evaluates it in one of four ways, chosen by its type: a class
 * declaration through a method emitter, a function declaration through an empty-result handler, an
 * assignment expression, or any other node as a plain expression. Emit relies on Initialize having
 * set one of the four fields, and stores the result in the current data value under
 * "topSelectted".
 */
using DraneZo.Vector;

namespace DraneZo.Implicit
{
	internal sealed class LookupResolver : WrapperBase<InnerWrapper>
	{
		private vis methodEmitter;

		private EmptyResultHandler emptyResultHandler;

		private ExpressionBase assignmentExpression;

		private ExpressionBase fallbackExpression;

		protected override void Initialize(EvaluationContext2 context)
		{
			ClassDeclarationNode classDeclaration = null;
			FunctionDeclarationNode functionDeclaration = null;
			Assignment assignment = null;
			classDeclaration = (auzy.GetInner() as ClassDeclarationNode);
			functionDeclaration = (auzy.GetInner() as FunctionDeclarationNode);
			assignment = (auzy.GetInner() as Assignment);
			// The checks run class, then function, then assignment. Any other inner node is cast
			// to ListBackedPropertyHost, so it must be one.
			if (classDeclaration != null)
			{
				// A class without a name is emitted under the name "pane".
				methodEmitter = new vis(classDeclaration.Name()?.blsm() ?? "pane", classDeclaration.BaseList(), classDeclaration.__n5c7ca20e9adcaed8444200b3());
			}
			else if (functionDeclaration != null)
			{
				emptyResultHandler = new EmptyResultHandler(functionDeclaration);
			}
			else if (assignment != null)
			{
				assignmentExpression = otp.efjv(assignment);
			}
			else
			{
				fallbackExpression = ExpressionBase.gsjs((ListBackedPropertyHost)auzy.GetInner());
			}
		}

		protected override GraphicsState6 Emit(EvaluationContext2 context)
		{
			DataValueBase dataValue = context.efcm.fiub().fhll;
			ScriptValue2 value;
			if (methodEmitter != null)
			{
				value = methodEmitter.EmitMethod(context, dataValue);
				string targetName = methodEmitter.TargetName;
				// The class result is also bound under its own target name, in addition to the
				// fixed name bound below.
				if (targetName != null)
				{
					dataValue.AssignName((CachedString)targetName, false);
					dataValue.Bind((CachedString)targetName, value);
				}
			}
			else if (emptyResultHandler != null)
			{
				value = emptyResultHandler.Generate(context).GetRegion();
			}
			else if (assignmentExpression != null)
			{
				value = assignmentExpression.__nae9f593968630850d909212d(context);
			}
			else
			{
				value = fallbackExpression.__nae9f593968630850d909212d(context);
			}
			// A binding result whose name holder is null, whose name is null, or whose name is
			// blank is named "pane" before being stored.
			if (value is BindingResult2 bindingResult && (bindingResult.esxo == null || bindingResult.esxo.bcek == null || string.IsNullOrWhiteSpace(bindingResult.esxo.bcek.ToString())))
			{
				bindingResult.esyb((ScriptValue2)"pane", null, false);
			}
			dataValue.Bind((CachedString)"topSelectted", value);
			return GraphicsState6.GetDefault();
		}

		private static void BindValue(string columnName, ScriptValue2 value, DataValueBase target)
		{
			if (target != null)
			{
				target.Bind((CachedString)columnName, value);
			}
			else
			{
				ThrowHelper2.ThrowNotImplemented(null);
			}
		}
	}
}
