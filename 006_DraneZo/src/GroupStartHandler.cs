/*
 * Opens a group by pushing state kind 21 and registering a new StringBuilder with the pool. If
 * ezir is true, the builder is added to ezin; otherwise it goes into the last list of ezio.
 * EndGroup pops that state again.
 */
using System.Text;

internal sealed class GroupStartHandler : CommandBase5
{
	public override bool BeginGroup(Element6 element, EmitContext context)
	{
		context.PushState((GroupKind)21);
		if (context.GetOptions().ezir())
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			context.GetOptions().ezin.Add(stringBuilder);
			context.GetPool().amps(stringBuilder);
		}
		else
		{
			System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder();
			context.GetOptions().ezio[context.GetOptions().ezio.Count - 1].Add(stringBuilder2);
			context.GetPool().amps(stringBuilder2);
		}
		return false;
	}

	public override bool EndGroup(Element6 element, EmitContext context)
	{
		(context).PopAndRelease();
		return false;
	}
}
