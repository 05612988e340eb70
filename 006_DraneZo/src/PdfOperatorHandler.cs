/// <summary>
/// Abstract handler whose subclasses process a PDF BDC marked-content operator.
/// </summary>
internal abstract class PdfOperatorHandler
{
    internal abstract void Handle(DraneZo.Operators.BDC op);
}
