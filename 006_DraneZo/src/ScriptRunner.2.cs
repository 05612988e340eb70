/*
 * Builds a result value, from askz when it is set or from a default otherwise, and stores it
 * through aslc. Then, when aslb is non-empty, it gets a script from jmr.cfqi and runs it on that
 * result.
 */
using System;

internal class ScriptRunner : svh
{
	public override void Run()
	{
		Value result;
		if (askz != null)
		{
			result = eodk().__n3c53aeb16de44fca5e04e288(askz.GetType()).attc(askz);
		}
		else
		{
			result = eodk().__n3eb4cea6b9dfbfa5285cb0f4().ctig();
		}
		aslc(result);
		if (string.IsNullOrEmpty(aslb))
		{
			return;
		}
		// Any exception while getting or running the script is discarded, and the stored result
		// stays in place.
		try
		{
			baz script = jmr.cfqi(aslb, false);
			if (script != null)
			{
				script.__n2b1034a530e19b257e646383(new sdy((svf)(object)result, eodk()));
			}
		}
		catch (Exception)
		{
		}
	}
}
