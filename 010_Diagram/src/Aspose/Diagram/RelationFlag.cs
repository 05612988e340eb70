/*
 * Relation kinds numbered 1 to 11 in sequence, not as bit flags, starting from
 * MembersOfContainerShapes at 1; 0 names no member, and Undefined sits at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum RelationFlag {
        MembersOfContainerShapes = 1,
        MembersOfListShapes,
        AssociatedWithCallouts,
        MemberOfContainers,
        MemberOfList,
        ShapeAssociatedWithCallout,
        LeftBoundaryEdge,
        RightBoundaryEdge,
        TopBoundaryEdge,
        BottomBoundaryEdge,
        ListOverlaps,
        Undefined = int.MinValue,
    }
}
