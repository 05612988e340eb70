internal sealed partial class PermissionSet : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
    public sealed partial class SecurityRole : AttributedEntry {
        /// <summary>
        /// Primary comes straight from the constructor with true, while Extended is built with
        /// false and gets its attributes from CreateExtended. Static fields initialize in textual
        /// order within this part, so Primary is created first.
        /// </summary>
        public static PermissionSet.SecurityRole Primary = new PermissionSet.SecurityRole(StringResolver.Get(-1442506625), true);
        public static PermissionSet.SecurityRole Extended = CreateExtended();

        /// <summary>
        /// Adds seven key/value text attributes in a single AddAttributes call, each key and value
        /// taken from its own resolver id, and only then calls Complete. The Extended field is
        /// assigned after this returns, so it never holds an incomplete role.
        /// </summary>
        private static PermissionSet.SecurityRole CreateExtended() {
            PermissionSet.SecurityRole role = new PermissionSet.SecurityRole(StringResolver.Get(-1442502533), false);
            role.AddAttributes(new AttributeItem[] {
                new AttributeEntry(StringResolver.Get(-1442506669), new AttributeValueText(StringResolver.Get(-1442506317))),
                new AttributeEntry(StringResolver.Get(-1442506354), new AttributeValueText(StringResolver.Get(-1442506266))),
                new AttributeEntry(StringResolver.Get(-1442506435), new AttributeValueText(StringResolver.Get(-1442506491))),
                new AttributeEntry(StringResolver.Get(-1442506424), new AttributeValueText(StringResolver.Get(-1442511216))),
                new AttributeEntry(StringResolver.Get(-1442511145), new AttributeValueText(StringResolver.Get(-1442511298))),
                new AttributeEntry(StringResolver.Get(-1442511260), new AttributeValueText(StringResolver.Get(-1442511290))),
                new AttributeEntry(StringResolver.Get(-1442510969), new AttributeValueText(StringResolver.Get(-1442510871)))
            });
            role.Complete();
            return role;
        }
    }
}
