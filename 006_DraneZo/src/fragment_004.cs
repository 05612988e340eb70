/*
 * Three evaluators act on a Candidate and return true. The first passes the candidate to usn.fjef
 * with a new ojv. The second takes the sine of an argument given in degrees. The third wraps a
 * non-negative vaa value in an ics, or reports an ala through usn.fjef when the value is negative.
 */
using System;

[Serializable]
internal sealed class DefaultExecutor : jje
{
	public override string GetName()
	{
		return StringTable3.evnc(561110126);
	}

	public override bool Execute(Candidate candidate)
	{
		usn.fjef(candidate, new ojv());
		return true;
	}
}

[Serializable]
internal sealed class SineFunction : dql
{
	private bool initialized;

	public SineFunction()
	{
		if (!initialized)
		{
			InitializeArgumentTypes();
			initialized = true;
		}
	}

	public override string GetName()
	{
		return StringTable3.evnc(561453300);
	}

	private void InitializeArgumentTypes()
	{
		// A single argument of type fil is declared, and Evaluate reads one numeric value from the
		// candidate.
		gnpw = new Type[1] { typeof(fil) };
	}

	public override bool Evaluate(Candidate candidate)
	{
		// Degrees are converted to radians first: 90 becomes π/2, and the result is 1.
		double result = Math.Sin(candidate.__n313600c29918599f336a6ade().__n282b444af8b0ddd26bd2142a() * (Math.PI / 180.0));
		candidate.__nb523f9b7cccc74662ac2b7ac(result);
		return true;
	}
}

[Serializable]
internal sealed class SafeIndexFunction : kqm
{
	private bool initialized;

	public SafeIndexFunction()
	{
		if (!initialized)
		{
			InitializeArgumentTypes();
			initialized = true;
		}
	}

	private void InitializeArgumentTypes()
	{
		gnpw = new Type[1] { typeof(vaa) };
	}

	public override string GetName()
	{
		return StringTable3.evnc(561087560);
	}

	public override bool Evaluate(Candidate candidate)
	{
		vaa argument = candidate.__n5b138f564e4aedbc6ae21ddb();
		// Zero counts as valid, and only values below zero take the ala path.
		if (argument.__nf2113523b40eccdab8f7ec1d() < 0)
		{
			usn.fjef(candidate, new ala());
		}
		else
		{
			candidate.__nb523f9b7cccc74662ac2b7ac(new ics(argument.__nf2113523b40eccdab8f7ec1d(), candidate.__n064a5b862972179b13945ab0()));
		}
		return true;
	}
}
