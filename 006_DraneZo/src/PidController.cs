/// <summary>
/// Steps an output value toward a target by a clamped rate, reading the current input on each step.
/// Initialize sets the starting output, rate and target from settings and must run before Update.
/// Callers then set the input and call Update repeatedly, which returns the new output.
/// </summary>
internal sealed class PidController
{
	private bool firstStep;

	private double previousOutput;

	private double previousInput;

	private double target;

	private bool hasRange;

	private double rate;

	private double output;

	private double input;

	internal bool HasRange()
	{
		return hasRange;
	}

	private void SetHasRange(bool value)
	{
		hasRange = value;
	}

	internal double GetRate()
	{
		return rate;
	}

	private void SetRate(double f)
	{
		rate = f;
	}

	internal double GetOutput()
	{
		return output;
	}

	internal void SetOutput(double f)
	{
		output = f;
	}

	internal double GetInput()
	{
		return input;
	}

	internal void SetInput(double f)
	{
		input = f;
	}

	public double Update()
	{
		double num;
		if (firstStep)
		{
			// The first step moves by the fixed starting rate, downward when the input already
			// exceeds the target.
			num = GetInput() > target ? (0.0 - GetRate()) : GetRate();
			firstStep = false;
		}
		else if (GetInput() != previousInput)
		{
			// Later steps use a secant estimate: target 40, previous input 30, input 35, previous
			// output 50 and output 60 give (5 / -5) * (-10) = 10.
			num = (float)((target - GetInput()) / (previousInput - GetInput()) * (previousOutput - GetOutput()));
		}
		else
		{
			num = 0.0;
		}
		SetRate(MathHelpers.ClampToDouble(num, -30.0, 30.0));
		previousOutput = GetOutput();
		previousInput = GetInput();
		// The rate is clamped to ±30 and the output to 0–100.
		SetOutput(MathHelpers.ClampToDouble(GetOutput() + GetRate(), 0.0, 100.0));
		return GetOutput();
	}

	public bool Initialize(RenderSettings9 settings)
	{
		ulong num = (ulong)settings.gpum;
		bool flag = num != 0;
		float limit = settings.gpul;
		firstStep = true;
		SetRate(10.0);
		previousOutput = settings.gpuh;
		SetOutput(settings.gpuh);
		// The target is gpum when nonzero, otherwise gpul if positive, otherwise 40.
		target = (flag ? ((double)num) : ((!(limit > 0.0f)) ? 40.0 : ((double)limit)));
		previousInput = 0.0;
		SetInput(0.0);
		SetHasRange(flag);
		return flag;
	}
}
