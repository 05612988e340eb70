/// <summary>
/// Graphics DOM element contract with parent, owner, root and nearest-ancestor range links, a tag
/// name and attribute span, geometry and bounding element, a gettable and settable style and state,
/// an IsActive flag, and numbered run and item collections. Length1 to Length12 each return an
/// IntegerOperand, and the numbers alone do not tell them apart.
/// </summary>
interface IGraphicsElement : IOutlineNode, IDomNode, IExtendedNode
{
    IRange2 Parent2();
    IRange2 Owner3();
    void Owner(IRange2 p0);
    string TagName();
    ITextSpan Attributes2();
    IRange2 Root();
    IntegerOperand Length1();
    lqr Geometry();
    BoundingElement BoundingElement();
    IntegerOperand Length2();
    IntegerOperand Length3();
    IntegerOperand Length4();
    IntegerOperand Length5();
    IntegerOperand Length6();
    IntegerOperand Length7();
    IntegerOperand Length8();
    IntegerOperand Length9();
    IntegerOperand Length10();
    IntegerOperand Length11();
    IntegerOperand Length12();
    IRunCollection Runs1();
    IRunCollection Runs2();
    IRunCollection Runs3();
    ani Style();
    void Style(ani p0);
    IDomCollection Items1();
    IRange2 NearestAncestor();
    IDomCollection Items2();
    rpe State();
    void State(rpe p0);
    bool IsActive();
}
