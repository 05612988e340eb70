/// <summary>
/// Hands eejm two jx.zzt values, each with cja.ReadWrite, for the type ork, which the static
/// constructor caches; TargetType returns that cached type and ReflectedType returns ojz.edbk.
/// </summary>
internal sealed class OrkMemberRegistrar : vyj
{
	private static readonly global::System.Type targetType;

	static OrkMemberRegistrar()
	{
		targetType = typeof(ork);
	}

	public override void RegisterMembers()
	{
		eejm(jx.zzt(2130635197), cja.ReadWrite);
		eejm(jx.zzt(2129715021), cja.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type TargetType()
	{
		return OrkMemberRegistrar.targetType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type ReflectedType()
	{
		return global::ojz.edbk;
	}
}
