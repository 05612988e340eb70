/// <summary>
/// Visitor contract with thirteen methods, each taking an item of a distinct type and returning
/// object, so callers must cast the results.
/// </summary>
internal interface IObjectVisitor
{
	object ProcessIov(iov item);

	object ProcessTdv(tdv item);

	object ProcessXze(xze item);

	object ProcessIdz(idz item);

	object ProcessEkc(ekc item);

	object ProcessFdy(fdy item);

	object ProcessIxb(ixb item);

	object ProcessWac(wac item);

	object ProcessKop(kop item);

	object ProcessHbb(hbb item);

	object ProcessVwv(vwv item);

	object ProcessAaww(aaww item);

	object ProcessDdl(ddl item);
}
