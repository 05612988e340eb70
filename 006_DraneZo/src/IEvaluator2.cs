/// <summary>
/// Evaluates an ixz with arguments, or executes with another evaluator and a set of settings.
/// </summary>
internal interface IEvaluator2
{
	object Evaluate(ixz p0, object[] p1);

	object Execute(IEvaluator2 p0, float p1, int p2, float p3, string p4, string p5, string p6, float p7, bool p8);
}
