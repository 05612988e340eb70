/*
 * Handler entered in a dictionary under one looked-up key; its first override calls bhcl() and
 * bhcm() members, passing true, and returns paramName unchanged, while Abort passes false and
 * returns null.
 */
using System.Collections.Generic;

internal sealed class RegisteredHandler : HandlerBase
{
	internal override string __neff7f08fac17a0edf04e36b9(string originalValue, string paramName)
	{
		bhcl().__n48c8efa964a63ebc49198246(true);
		bhcm().__n741314a57b9e4d1d9f4983dc();
		bhcl().__n9245c9d037df87ec4918f132();
		return paramName;
	}

	internal override string Abort(string tagName)
	{
		bhcl().__n7fe7c41f2a4e8d44944a59ce();
		bhcl().__n48c8efa964a63ebc49198246(false);
		return null;
	}

	internal override void Register(Dictionary<string, HandlerBase> dict)
	{
		dict.Add(StringTable5.Lookup(-844726724), this);
	}
}
