/// <summary>
/// Turns a host exception into a script-side WrappedException2 and always reports success.
/// Exceptions that carry a message become an error built from a realm intrinsic constructor, chosen
/// by exception subtype. DomException instances are wrapped as nodes by a resolver read from the
/// realm's global object. Anything else is first converted by ThrowHelper.CreateUnspecified and
/// then wrapped the same way.
/// </summary>
internal sealed class ExceptionErrorMapper : ErrorHandler
{
	public bool TryMapException(Context6 context, System.Exception exception, out WrappedException2 result)
	{
		ElementRenderer2 errorType;
		if (exception is MessageCarryingException)
		{
			// The general error constructor is the fallback; the chain below replaces it with the
			// first subtype that matches. Only the message text is passed on.
			errorType = context.GetRealm().GetIntrinsics().GetErrorConstructor();
			if (exception is OperationError)
			{
				errorType = context.GetRealm().GetIntrinsics().GetOperationErrorConstructor();
			}
			else if (exception is ValidationError2)
			{
				errorType = context.GetRealm().GetIntrinsics().GetValidationErrorConstructor();
			}
			else if (exception is StateError)
			{
				errorType = context.GetRealm().GetIntrinsics().GetStateErrorConstructor();
			}
			else if (exception is NotFoundError)
			{
				errorType = context.GetRealm().GetIntrinsics().GetNotFoundErrorConstructor();
			}
			else if (exception is ArgumentFailure)
			{
				errorType = context.GetRealm().GetIntrinsics().GetArgumentErrorConstructor();
			}
			result = new WrappedException2(errorType, exception.Message);
			return true;
		}
		// This global lookup runs only for exceptions outside the MessageCarryingException branch.
		IResolverWrapper wrapper = (IResolverWrapper)(object)context.GetRealm().GetGlobal().GetProperty((ScriptValue2)StringDecoder2.GetString(1580459961));
		if (exception is DomException)
		{
			result = new WrappedException2((ScriptValue2)wrapper.CreateNode(exception));
			return true;
		}
		result = new WrappedException2((ScriptValue2)wrapper.CreateNode(ThrowHelper.CreateUnspecified(exception)));
		return true;
	}
}
