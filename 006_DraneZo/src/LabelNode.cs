/*
 * Stores a tag as Base and the initial features as target; the feature override ignores its
 * argument, and SaveBackup copies Base into Backup.
 */
using DraneZo;
using DraneZo.Text;

#pragma warning disable CS1591
#pragma warning disable SA1600

internal sealed class LabelNode : ModelBase
{
	public LabelNode(string tag, ReportElement initialFeatures)
	{
		Base = tag;
		target = initialFeatures;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement feature)
	{
	}

	public override void SaveBackup()
	{
		Backup = Base;
	}
}
