/// <summary>
/// Hands eejm seven jx.zzt values for pqy, each with cja.ReadWrite, including the two that
/// OrkMemberRegistrar uses. HandleCall casts instance.abem() to pqy and checks the call name
/// against two jx.zzt codes. The first returns ekgb() wrapped by fbla. The second needs at least
/// one argument: it passes that argument's text to ekgc and returns fbkv(). Any other name goes to
/// the base HandleCall.
/// </summary>
internal sealed class PqyMemberHandler : vyj
{
	private static readonly global::System.Type targetType;

	static PqyMemberHandler()
	{
		PqyMemberHandler.targetType = typeof(pqy);
	}

	public override void RegisterMembers()
	{
		eejm(jx.zzt(2129999068), cja.ReadWrite);
		eejm(jx.zzt(2130211473), cja.ReadWrite);
		eejm(jx.zzt(2130355973), cja.ReadWrite);
		eejm(jx.zzt(2130681191), cja.ReadWrite);
		eejm(jx.zzt(2129718154), cja.ReadWrite);
		eejm(jx.zzt(2130635197), cja.ReadWrite);
		eejm(jx.zzt(2129715021), cja.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type TargetType()
	{
		return PqyMemberHandler.targetType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type ReflectedType()
	{
		return global::ojz.edbk;
	}

	protected override aao HandleCall(string name, aao instance, aao[] args)
	{
		pqy target = (pqy)instance.abem();
		if (name == jx.zzt(2129999052))
		{
			return fbla(target.ekgb());
		}
		if (name == jx.zzt(2129999008))
		{
			target.ekgc(args[0].ToString());
			return fbkv();
		}
		return base.HandleCall(name, instance, args);
	}
}
