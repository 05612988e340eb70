/// <summary>
/// Ordered phase values: None is zero, followed by Step1 through Step8 as 1 to 8.
/// </summary>
internal enum Phase
{
	None,
	Step1,
	Step2,
	Step3,
	Step4,
	Step5,
	Step6,
	Step7,
	Step8
}
