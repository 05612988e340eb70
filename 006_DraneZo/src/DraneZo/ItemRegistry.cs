/*
 * Supplies a descriptor provider whose item type is set in the static constructor, and whose
 * registration pass passes six names, each fetched through ResourceLookup, to Register as
 * descriptors.
 */
#pragma warning disable CS0169
using System;
using System.Data;
using System.Text;
namespace DraneZo
{
	internal sealed class ItemRegistry : DescriptorProviderBase
	{
		static ItemRegistry()
		{
			// The type initializer runs before the class is first used, so ItemType sees BoundType
			// here.
			registeredType = typeof(BoundType);
		}
		public override void RegisterItems()
		{
			Register(ResourceLookup.GetString(319357841), RegistrationKind.Descriptor);
			Register(ResourceLookup.GetString(319544711), RegistrationKind.Descriptor);
			Register(ResourceLookup.GetString(319115051), RegistrationKind.Descriptor);
			Register(ResourceLookup.GetString(319516902), RegistrationKind.Descriptor);
			Register(ResourceLookup.GetString(319031021), RegistrationKind.Descriptor);
			Register(ResourceLookup.GetString(319519492), RegistrationKind.Descriptor);
		}
		public override Type ItemType()
		{
			return registeredType;
		}
		protected override Type BaseItemType()
		{
			return ReferenceTypes.DescriptorType;
		}
	}
}
