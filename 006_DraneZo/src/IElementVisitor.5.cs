/// <summary>
/// Visitor contract with 36 void methods, each taking one element of its own type and named Visit
/// plus that type's name. Every implementer must supply all 36 methods, so adding an element type
/// here means changing each implementation. The methods return void, so a visitor has to keep any
/// results in its own state.
/// </summary>
internal interface IElementVisitor
{
	void VisitUve(uve element);

	void VisitHzg(hzg element);

	void VisitNbp(nbp element);

	void VisitLjv(ljv element);

	void VisitYbz(ybz element);

	void VisitEoj(eoj element);

	void VisitUef(uef element);

	void VisitGge(gge element);

	void VisitHfy(hfy element);

	void VisitKof(kof element);

	void VisitPdy(pdy element);

	void VisitOvs(ovs element);

	void VisitOyv(oyv element);

	void VisitBhr(bhr element);

	void VisitKij(kij element);

	void VisitXuz(xuz element);

	void VisitOpb(opb element);

	void VisitSui(sui element);

	void VisitTnr(tnr element);

	void VisitDrn(drn element);

	void VisitDgk(dgk element);

	void VisitNxx(nxx element);

	void VisitPni(pni element);

	void VisitYou(you element);

	void VisitAblv(ablv element);

	void VisitKcl(kcl element);

	void VisitAaza(aaza element);

	void VisitOzb(ozb element);

	void VisitAbar(abar element);

	void VisitZvv(zvv element);

	void VisitXhi(xhi element);

	void VisitPqg(pqg element);

	void VisitWyp(wyp element);

	void VisitKsg(ksg element);

	void VisitRui(rui element);

	void VisitCae(cae element);
}
