/// <summary>
/// Visitor with thirty-six void Visit overloads, one per item type, the last taking LabeledValue.
/// C# picks the overload from the argument's static type at compile time. A caller that holds an
/// item under a base type therefore cannot reach the matching overload without dispatching on the
/// item first.
/// </summary>
internal interface Visitor
{
	void Visit(syr item);

	void Visit(hie item);

	void Visit(nlh item);

	void Visit(cst item);

	void Visit(chu item);

	void Visit(abum item);

	void Visit(xmm item);

	void Visit(uef item);

	void Visit(fgy item);

	void Visit(lra item);

	void Visit(csn item);

	void Visit(abaf item);

	void Visit(sio item);

	void Visit(vq item);

	void Visit(okv item);

	void Visit(jjh item);

	void Visit(wyb item);

	void Visit(gjw item);

	void Visit(kro item);

	void Visit(hde item);

	void Visit(abjq item);

	void Visit(abgl item);

	void Visit(tud item);

	void Visit(bda item);

	void Visit(xpl item);

	void Visit(cyg item);

	void Visit(tfm item);

	void Visit(zx item);

	void Visit(uzw item);

	void Visit(nzo item);

	void Visit(fvf item);

	void Visit(jqs item);

	void Visit(abpn item);

	void Visit(jyu item);

	void Visit(imv item);

	void Visit(LabeledValue item);
}
