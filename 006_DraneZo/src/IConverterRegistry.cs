/// <summary>
/// Converts wyo, ije and vkh sources to bwr, visits nodes, expressions and statements, and yields
/// an ibo from GetResult.
/// </summary>
internal interface IConverterRegistry
{
    bwr Convert(wyo source);
    bwr Convert(ije source);
    bwr Convert(vkh source);
    zmb CreateWriter(ljx target);
    qph VisitNode(vdl node);
    hap VisitExpression(ReaderBase expression);
    wzj VisitStatement(aajr statement);
    ibo GetResult();
}
