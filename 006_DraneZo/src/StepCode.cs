/// <summary>
/// Numbers four steps, from Step0 at zero through Step3 at three.
/// </summary>
internal enum StepCode
{
	Step0,
	Step1,
	Step2,
	Step3
}
