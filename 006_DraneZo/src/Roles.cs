internal abstract partial class Roles : EntityBase
{
	public sealed partial class AdminRole : RoleBase, lrw, AttributeItem, ISerializable
	{
		/// <summary>
		/// Static instances here and below are created once at type initialisation from resolver
		/// keys and shared by reference.
		/// </summary>
		public static readonly AdminRole Owner = new AdminRole(StringResolver.biuy(-1442507861));

		public static readonly AdminRole Administrator = new AdminRole(StringResolver.biuy(-1442507882));
	}

	public sealed partial class UserRole : RoleBase, lrw, AttributeItem, ISerializable
	{
		public static readonly UserRole Restricted = new UserRole(StringResolver.biuy(-1442508177));

		public static readonly UserRole Standard = new UserRole(StringResolver.biuy(-1442508221));
	}

	public sealed partial class GuestRole : AttributeEntry, lrw, AttributeItem, ISerializable
	{
		/// <summary>
		/// GuestRole.Anonymous is the role passed to the Public policy, and GuestRole.Visitor the
		/// one passed to the Editor policy.
		/// </summary>
		public static readonly GuestRole Visitor = new GuestRole(StringResolver.biuy(-1442508272));

		public static readonly GuestRole Anonymous = new GuestRole(StringResolver.biuy(-1442508281));
	}

	public sealed partial class ApiRole : AttributeEntry, lrw, AttributeItem, ISerializable
	{
		public static readonly ApiRole Read = new ApiRole(StringResolver.biuy(-1442508627));

		public static readonly ApiRole Write = new ApiRole(StringResolver.biuy(-1442508650));
	}

	public sealed partial class RolePolicy : AttributedEntry, lrz, ArgumentSource, ISerializable
	{
		/// <summary>
		/// Nine names, resolved when RolePolicy is first initialised and kept in a fixed-order
		/// array.
		/// </summary>
		private static readonly string[] RoleNames = new string[9]
		{
			StringResolver.biuy(-1442508226),
			StringResolver.biuy(-1442507897),
			StringResolver.biuy(-1442507784),
			StringResolver.biuy(-1442507824),
			StringResolver.biuy(-1442507825),
			StringResolver.biuy(-1442507990),
			StringResolver.biuy(-1442508023),
			StringResolver.biuy(-1442507850),
			StringResolver.biuy(-1442508169)
		};

		/// <summary>
		/// Default and Custom are built from a name alone. They get no roles and skip the cwxb step
		/// applied to the other three policies.
		/// </summary>
		public static readonly RolePolicy Default = new RolePolicy(StringResolver.biuy(-1442173350));

		/// <summary>
		/// Each preset passes one role to the constructor, then calls cwxb and casts its result
		/// back to RolePolicy. Reading MemberRole.Member here runs MemberRole's static
		/// initialisation first.
		/// </summary>
		public static readonly RolePolicy Reader = (RolePolicy)new RolePolicy(StringResolver.biuy(-1442507907), new lrw[] { MemberRole.Member }).cwxb();

		public static readonly RolePolicy Public = (RolePolicy)new RolePolicy(StringResolver.biuy(-1442507924), new lrw[] { GuestRole.Anonymous }).cwxb();

		public static readonly RolePolicy Editor = (RolePolicy)new RolePolicy(StringResolver.biuy(-1442507967), new lrw[] { GuestRole.Visitor }).cwxb();

		public static readonly RolePolicy Custom = new RolePolicy(StringResolver.biuy(-1442508621));

		/// <summary>
		/// The lrw array is assigned to AttributeItem[] through array covariance, without copying,
		/// before being passed to cwxa. Returning this lets calls be chained.
		/// </summary>
		public RolePolicy WithRoles(lrw[] roles)
		{
			AttributeItem[] items = roles;
			cwxa(items);
			return this;
		}

		/// <summary>
		/// Returns a new instance built by the constructor that takes a RolePolicy.
		/// </summary>
		public RolePolicy Copy()
		{
			return new RolePolicy(this);
		}
	}

	public sealed partial class SessionRole : AttributeEntry, lrw, AttributeItem, ISerializable
	{
		/// <summary>
		/// Uses the same two resolver keys as OperatorRole.Operator and OperatorRole.Supervisor.
		/// Because the type differs, the instances of the two classes are separate objects.
		/// </summary>
		public static readonly SessionRole Operator = new SessionRole(StringResolver.biuy(-1442508569));

		public static readonly SessionRole Supervisor = new SessionRole(StringResolver.biuy(-1441864525));
	}

	public sealed partial class ReportRole : AttributeEntry, lrw, AttributeItem, ISerializable
	{
		public static readonly ReportRole Viewer = new ReportRole(StringResolver.biuy(-1442508665));

		public static readonly ReportRole Exporter = new ReportRole(StringResolver.biuy(-1442508556));
	}

	public sealed partial class MemberRole : AttributeEntry, lrw, AttributeItem, ISerializable
	{
		/// <summary>
		/// MemberRole.Member is the role given to the Reader policy.
		/// </summary>
		public static readonly MemberRole Guest = new MemberRole(StringResolver.biuy(-1442507314));

		public static readonly MemberRole Member = new MemberRole(StringResolver.biuy(-1442507458));
	}

	public sealed partial class OperatorRole : AttributeEntry, lrw, AttributeItem, ISerializable
	{
		public static readonly OperatorRole Operator = new OperatorRole(StringResolver.biuy(-1442508569));

		public static readonly OperatorRole Supervisor = new OperatorRole(StringResolver.biuy(-1441864525));
	}
}
