/// <summary>
/// Contract that resolves Tokens from a scope with a member or an object; the ref variant lets an
/// implementation read the token passed in.
/// </summary>
internal interface ITypeResolver4
{
	bool TryResolve(sat scope, wum member, out Token result);

	bool TryResolveRef(sat scope, wum member, ref Token result);

	bool TryResolveObject(sat scope, object value, out Token result);

	bool IsResolved(Token token);
}
