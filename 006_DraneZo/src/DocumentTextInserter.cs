internal partial class DocumentTextInserter
{
	private float offset;

	public void InsertContent(xk source, jor target, bool flag)
	{
		// Empty source content inserts nothing, so the target is left untouched.
		if (source.ahdu().Length == 0)
		{
			return;
		}
		target.crpd().ecwj().aqxh(source.ahdu());
		phz element;
		exlr(source, target, flag, out element);
		// The final flag is true only when the target's format is DocX.
		target.crpd().ecwh().cjnc(element, target.crpd().ecwj().aqxb(), target.crpd().ecvp().dxlc() == Aspose.Doc.wordcore.DocFormat.DocX);
	}
}
