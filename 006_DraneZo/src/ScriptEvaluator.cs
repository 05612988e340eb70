/*
 * Runs a call through esxq inside a ThreadScope and turns the resulting state into a ScriptValue2.
 * After MarkPrepared sets isPrepared, Evaluate rejects further calls, while IsEnabled skips its
 * first check. The finally block calls fkmi.fiuq whether the call returns, throws or falls
 * through.
 */
using System.Collections.Generic;

internal sealed class ScriptEvaluator : BindingResult2, IRequestResolver
{
	internal bool isPrepared;

	internal ScriptValue2 cachedResult;

	internal List<FontResources> fontResources;

	internal List<SessionState3> sessions;

	public override ScriptValue2 Evaluate(ScriptValue2 thisValue, ScriptValue2[] arguments)
	{
		RenderRequest request;
		GraphicsState6 state;
		EvaluationContext2 context;
		ScriptValue2 result;
		// Strict mode is chosen when esxq.ezjp() holds or the priority is High.
		bool isStrict = esxq.ezjp() || esxr == Priority2.High;
		using (ThreadScope scope = new ThreadScope(isStrict, true))
		{
			try
			{
				request = esyh(ScriptValue2.dpwy);
				// A prepared evaluator rejects every call before anything is bound or run.
				if (isPrepared)
				{
					ContextState requestContext = request.Context;
					string message = string.Format(StringDecoder2.GetString(1579486787), esxq.ezjn);
					ThrowHelper2.ThrowNotAllowed(requestContext, message);
				}
				esyg(request, thisValue);
				context = fkmi.fisp ?? new EvaluationContext2(fkmi);
				state = esxq.ezjr(context, this, arguments);
				if (state.mode == ResultKind2.Throw)
				{
					ThrowHelper2.ThrowWrapped(fkmi, state.ggur, state);
				}
				if (context.efcq())
				{
					// A Normal completion is recorded as ScriptValue2.dpwy; Return and other modes
					// record state.ggur.
					fkmi.fiul().gnul(esxq.ezjo.__n5c7ca20e9adcaed8444200b3(), state.mode == ResultKind2.Normal ? ScriptValue2.dpwy : state.ggur);
				}
				if (state.mode == ResultKind2.Return)
				{
					return state.ggur;
				}
			}
			finally
			{
				fkmi.fiuq();
			}
			// Reached for Normal and for any mode other than Return or Throw.
			result = ScriptValue2.dpwy;
		}
		return result;
	}

	internal override bool IsEnabled()
	{
		// Without ewzz(esxs), only a prepared instance passes this check; the host must then
		// exist, must not be a ResourceOperator2, and must be neither ready nor locked.
		if (!BigNumberHelper.ewzz(esxs) && !isPrepared)
		{
			return false;
		}
		IStateHost host = esxq != null ? esxq.ezjo : null;
		return host != null && !(host is ResourceOperator2) && !host.IsReady() && !host.IsLocked();
	}

	private static ArrayObject GetArrayPrototype(ServiceFactory4 factory)
	{
		return factory.CoreContextGetter().bglp();
	}

	private static ScriptObjectMap CreateObjectMap(Context6 context, ContextState state, object tag)
	{
		return new ScriptObjectMap(context);
	}

	internal void MarkPrepared()
	{
		isPrepared = true;
	}

	private sealed class ExpressionHolder
	{
		public AccessorSpec accessor;

		internal ScriptValue2 Compute(object state)
		{
			return CachedNumber.Create(accessor.ezjx().ezkc);
		}
	}
}
