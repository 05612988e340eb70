/// <summary>
/// Visitor with one method per object kind (boolean, integer, real, string, name, array,
/// dictionary, stream, null, reference, operator, comment and keyword); each method returns an
/// object.
/// </summary>
internal interface IObjectVisitor
{
    object VisitBoolean(vrv p0);
    object VisitInteger(zny p0);
    object VisitReal(qp p0);
    object VisitString(svw p0);
    object VisitName(myy p0);
    object VisitArray(wsv p0);
    object VisitDictionary(ozw p0);
    object VisitStream(rec p0);
    object VisitNull(pju p0);
    object VisitReference(erg p0);
    object VisitOperator(btj p0);
    object VisitComment(erh p0);
    object VisitKeyword(rst p0);
}
