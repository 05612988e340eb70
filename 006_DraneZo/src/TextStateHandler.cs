/*
 * Exposes getters and setters of a crm text state under encoded operator names. The static
 * constructor caches typeof(crm), RegisterOperators registers four names, and DispatchOperator
 * maps each call name onto a crm method.
 */
using System;

internal sealed partial class TextStateHandler : mfn
{
	static TextStateHandler()
	{
		fqzb = typeof(crm);
	}

	public override void RegisterOperators()
	{
		fylw(tiy.fcyj(-202461025), gkq.Method);
		fylw(tiy.fcyj(-201636800), gkq.Method);
		fylw(tiy.fcyj(-202186476), gkq.Method);
		fylw(tiy.fcyj(-201438284), gkq.Method);
	}

	public override Type __n2f9119e34cabac83f4c28049()
	{
		return fqzb;
	}

	protected override Type GetBaseType()
	{
		return zdy.gjse;
	}

	/// <summary>
	/// The target must wrap a crm, or the cast throws. The name is hashed with fee.bpoc and then
	/// compared as a full string, so a hash collision cannot select the wrong branch.
	/// </summary>
	protected override xkf DispatchOperator(string operatorName, xkf target, xkf[] arguments)
	{
		crm state = (crm)target.__na922606879a6086607c19822();
		uint hash = fee.bpoc(operatorName);
		if (hash == 1465882933u && operatorName == tiy.fcyj(-202461041))
		{
			// Getters return at once through amrc. Two name pairs both reach axeo and axep.
			return amrc(state.axeo());
		}
		else if (hash == 1457600882u && operatorName == tiy.fcyj(-202460871))
		{
			// Setters read arguments[0] as a string, so they need at least one argument. They then
			// fall through to base.DispatchOperator.
			state.axet(arguments[0].ToString());
		}
		else if (hash == 3584675115u && operatorName == tiy.fcyj(-202460969))
		{
			return amrc(state.axeq());
		}
		else if (hash == 1004589009u && operatorName == tiy.fcyj(-202460933))
		{
			state.axep(arguments[0].ToString());
		}
		else if (hash == 3118792910u && operatorName == tiy.fcyj(-202460981))
		{
			return amrc(state.axes());
		}
		else if (hash == 2435123967u && operatorName == tiy.fcyj(-202460967))
		{
			state.axer(arguments[0].ToString());
		}
		else if (hash == 3844420137u && operatorName == tiy.fcyj(-201921299))
		{
			return amrc(state.axeo());
		}
		else if (hash == 2288413965u && operatorName == tiy.fcyj(-201921315))
		{
			state.axep(arguments[0].ToString());
		}
		else
		{
			// Any name that matches none of the branches raises clv.
			throw new clv(tiy.fcyj(-202460905));
		}
		// Only the setter branches reach this call after updating the state.
		return base.DispatchOperator(operatorName, target, arguments);
	}
}
