/// <summary>
/// Builds its content through PdfObjectFactory.gcwr, either from the node collection taken from a
/// node's serial data or from a collection given directly, passes the result to ecco and lets gcwr
/// fill the inherited eccl field; Kind reports jht.Solver.
/// </summary>
internal sealed class MatrixSolver : prj
{
    public MatrixSolver(ISerialNode node, IMathKernel kernel, IStyleList styles, IMatrixSource source, double[] values)
    {
        this.ecco(PdfObjectFactory.gcwr(node.GetSerialData().__n751fb32b7ea51f12fb7610df(), kernel, styles, source, values, out this.eccl));
    }

    public MatrixSolver(INodeCollection nodes, IMathKernel kernel, IStyleList styles, IMatrixSource source, double[] values)
    {
        this.ecco(PdfObjectFactory.gcwr(nodes, kernel, styles, source, values, out this.eccl));
    }

    internal override jht Kind()
    {
        return jht.Solver;
    }
}
