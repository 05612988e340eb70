using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Cryptography;

internal sealed partial class dje_qNHKB2DGA72KG8Z6QZUQ8C55DAW8TK3JRRZXN6TUEX5AGV42W8HSA_ejd {
	/// <summary>
	/// Builds the table that maps each instruction's integer code, as returned by abyv, to an aakk
	/// entry. Each entry pairs the instruction object from the supplied set with the aall delegate
	/// that handles it. The caller can then look up a code once and get both the instruction and
	/// its routine. A fresh dictionary is built on every call, so callers that dispatch often
	/// should keep the result. If operators is null, the first member access throws
	/// NullReferenceException before anything is added.
	/// </summary>
	private static Dictionary<int, aakk> gwnj(dn operators)
	{
		// The initial capacity of 256 is above the 205 entries added below, so the table never has
		// to resize while it is filled. Adding entries past 256 still works, but the dictionary
		// will grow and rehash once.
		Dictionary<int, aakk> dictionary = new Dictionary<int, aakk>(256);
		// Keys must be unique. Dictionary.Add throws ArgumentException if two instructions return
		// the same abyv code, and the whole build then fails with no table returned. When adding
		// an instruction, check that its code differs from every code already here. The order of
		// the Add calls does not affect lookups, only which duplicate would be reported first.
		dictionary.Add(operators.abma.abyv(), new aakk(operators.abma, new aall(gwob)));
		dictionary.Add(operators.absm.abyv(), new aakk(operators.absm, new aall(gwpi)));
		dictionary.Add(operators.absx.abyv(), new aakk(operators.absx, new aall(gwmx)));
		dictionary.Add(operators.abrb.abyv(), new aakk(operators.abrb, new aall(gwxc)));
		dictionary.Add(operators.abri.abyv(), new aakk(operators.abri, new aall(gwmt)));
		dictionary.Add(operators.abns.abyv(), new aakk(operators.abns, new aall(gwqw)));
		dictionary.Add(operators.abpo.abyv(), new aakk(operators.abpo, new aall(gwuq)));
		dictionary.Add(operators.abpr.abyv(), new aakk(operators.abpr, new aall(gwln)));
		dictionary.Add(operators.abnb.abyv(), new aakk(operators.abnb, new aall(gwxe)));
		dictionary.Add(operators.absa.abyv(), new aakk(operators.absa, new aall(gwlg)));
		dictionary.Add(operators.abrt.abyv(), new aakk(operators.abrt, new aall(gwlj)));
		dictionary.Add(operators.abno.abyv(), new aakk(operators.abno, new aall(gwpr)));
		dictionary.Add(operators.abnk.abyv(), new aakk(operators.abnk, new aall(gwmp)));
		dictionary.Add(operators.abnj.abyv(), new aakk(operators.abnj, new aall(gwon)));
		dictionary.Add(operators.abni.abyv(), new aakk(operators.abni, new aall(gwwx)));
		dictionary.Add(operators.abla.abyv(), new aakk(operators.abla, new aall(gwxm)));
		dictionary.Add(operators.abkx.abyv(), new aakk(operators.abkx, new aall(gwkn)));
		dictionary.Add(operators.ably.abyv(), new aakk(operators.ably, new aall(gwup)));
		dictionary.Add(operators.abrx.abyv(), new aakk(operators.abrx, new aall(gwtm)));
		dictionary.Add(operators.abqa.abyv(), new aakk(operators.abqa, new aall(gwwc)));
		dictionary.Add(operators.abqk.abyv(), new aakk(operators.abqk, new aall(gwlh)));
		dictionary.Add(operators.abrv.abyv(), new aakk(operators.abrv, new aall(gwtz)));
		dictionary.Add(operators.abqz.abyv(), new aakk(operators.abqz, new aall(gwss)));
		dictionary.Add(operators.abmk.abyv(), new aakk(operators.abmk, new aall(gwta)));
		dictionary.Add(operators.abpg.abyv(), new aakk(operators.abpg, new aall(gwrm)));
		dictionary.Add(operators.abml.abyv(), new aakk(operators.abml, new aall(gwpx)));
		dictionary.Add(operators.abmz.abyv(), new aakk(operators.abmz, new aall(gwps)));
		dictionary.Add(operators.abms.abyv(), new aakk(operators.abms, new aall(gwne)));
		dictionary.Add(operators.abnz.abyv(), new aakk(operators.abnz, new aall(gwkj)));
		dictionary.Add(operators.abrr.abyv(), new aakk(operators.abrr, new aall(gwug)));
		dictionary.Add(operators.absh.abyv(), new aakk(operators.absh, new aall(gwsl)));
		dictionary.Add(operators.abnw.abyv(), new aakk(operators.abnw, new aall(gwtd)));
		dictionary.Add(operators.ablw.abyv(), new aakk(operators.ablw, new aall(gwqo)));
		dictionary.Add(operators.abpk.abyv(), new aakk(operators.abpk, new aall(gwxh)));
		dictionary.Add(operators.abna.abyv(), new aakk(operators.abna, new aall(gwwd)));
		dictionary.Add(operators.abng.abyv(), new aakk(operators.abng, new aall(gwse)));
		dictionary.Add(operators.absl.abyv(), new aakk(operators.absl, new aall(gwmq)));
		dictionary.Add(operators.abnx.abyv(), new aakk(operators.abnx, new aall(gwqh)));
		dictionary.Add(operators.absf.abyv(), new aakk(operators.absf, new aall(gwoh)));
		dictionary.Add(operators.abqt.abyv(), new aakk(operators.abqt, new aall(gwrd)));
		dictionary.Add(operators.abqp.abyv(), new aakk(operators.abqp, new aall(gwmo)));
		dictionary.Add(operators.abmb.abyv(), new aakk(operators.abmb, new aall(gwuc)));
		dictionary.Add(operators.abpz.abyv(), new aakk(operators.abpz, new aall(gwka)));
		dictionary.Add(operators.abqj.abyv(), new aakk(operators.abqj, new aall(gwsj)));
		dictionary.Add(operators.abps.abyv(), new aakk(operators.abps, new aall(gwwz)));
		dictionary.Add(operators.abof.abyv(), new aakk(operators.abof, new aall(gwvs)));
		dictionary.Add(operators.abqm.abyv(), new aakk(operators.abqm, new aall(gwtx)));
		dictionary.Add(operators.abta.abyv(), new aakk(operators.abta, new aall(gwqe)));
		dictionary.Add(operators.aboi.abyv(), new aakk(operators.aboi, new aall(gwle)));
		dictionary.Add(operators.absn.abyv(), new aakk(operators.absn, new aall(gwnx)));
		dictionary.Add(operators.abql.abyv(), new aakk(operators.abql, new aall(gwpt)));
		dictionary.Add(operators.ablo.abyv(), new aakk(operators.ablo, new aall(gwvh)));
		dictionary.Add(operators.abot.abyv(), new aakk(operators.abot, new aall(gwwg)));
		dictionary.Add(operators.absg.abyv(), new aakk(operators.absg, new aall(gwpz)));
		dictionary.Add(operators.ablu.abyv(), new aakk(operators.ablu, new aall(gwql)));
		dictionary.Add(operators.abrm.abyv(), new aakk(operators.abrm, new aall(gwtp)));
		dictionary.Add(operators.abpd.abyv(), new aakk(operators.abpd, new aall(gwqn)));
		dictionary.Add(operators.aboy.abyv(), new aakk(operators.aboy, new aall(gwrk)));
		dictionary.Add(operators.abtb.abyv(), new aakk(operators.abtb, new aall(gwst)));
		dictionary.Add(operators.able.abyv(), new aakk(operators.able, new aall(gwsa)));
		dictionary.Add(operators.abqd.abyv(), new aakk(operators.abqd, new aall(gwnv)));
		dictionary.Add(operators.abqv.abyv(), new aakk(operators.abqv, new aall(gwww)));
		dictionary.Add(operators.abmg.abyv(), new aakk(operators.abmg, new aall(gwke)));
		dictionary.Add(operators.ablc.abyv(), new aakk(operators.ablc, new aall(gwvx)));
		dictionary.Add(operators.abrj.abyv(), new aakk(operators.abrj, new aall(gwmi)));
		dictionary.Add(operators.abqr.abyv(), new aakk(operators.abqr, new aall(gwrh)));
		dictionary.Add(operators.abry.abyv(), new aakk(operators.abry, new aall(gwoq)));
		dictionary.Add(operators.absv.abyv(), new aakk(operators.absv, new aall(gwwh)));
		dictionary.Add(operators.aboa.abyv(), new aakk(operators.aboa, new aall(gwko)));
		dictionary.Add(operators.abok.abyv(), new aakk(operators.abok, new aall(gwpm)));
		dictionary.Add(operators.absz.abyv(), new aakk(operators.absz, new aall(gwng)));
		dictionary.Add(operators.abpu.abyv(), new aakk(operators.abpu, new aall(gwwe)));
		dictionary.Add(operators.abnd.abyv(), new aakk(operators.abnd, new aall(gwky)));
		dictionary.Add(operators.abod.abyv(), new aakk(operators.abod, new aall(gwrb)));
		dictionary.Add(operators.abop.abyv(), new aakk(operators.abop, new aall(gwtv)));
		dictionary.Add(operators.abky.abyv(), new aakk(operators.abky, new aall(gwov)));
		dictionary.Add(operators.abnu.abyv(), new aakk(operators.abnu, new aall(gwtf)));
		dictionary.Add(operators.abov.abyv(), new aakk(operators.abov, new aall(gwkh)));
		dictionary.Add(operators.abpc.abyv(), new aakk(operators.abpc, new aall(gwti)));
		dictionary.Add(operators.abtd.abyv(), new aakk(operators.abtd, new aall(gwoc)));
		dictionary.Add(operators.absw.abyv(), new aakk(operators.absw, new aall(gwlx)));
		dictionary.Add(operators.ablk.abyv(), new aakk(operators.ablk, new aall(gwkc)));
		dictionary.Add(operators.abqu.abyv(), new aakk(operators.abqu, new aall(gwlo)));
		dictionary.Add(operators.absc.abyv(), new aakk(operators.absc, new aall(gwls)));
		dictionary.Add(operators.abnv.abyv(), new aakk(operators.abnv, new aall(gwnm)));
		dictionary.Add(operators.ablm.abyv(), new aakk(operators.ablm, new aall(gwmc)));
		dictionary.Add(operators.abqb.abyv(), new aakk(operators.abqb, new aall(gwsg)));
		dictionary.Add(operators.abqf.abyv(), new aakk(operators.abqf, new aall(gwuz)));
		dictionary.Add(operators.abmf.abyv(), new aakk(operators.abmf, new aall(gwpc)));
		dictionary.Add(operators.abqx.abyv(), new aakk(operators.abqx, new aall(gwre)));
		dictionary.Add(operators.abrp.abyv(), new aakk(operators.abrp, new aall(gwrg)));
		dictionary.Add(operators.abmm.abyv(), new aakk(operators.abmm, new aall(gwrf)));
		dictionary.Add(operators.absp.abyv(), new aakk(operators.absp, new aall(gwkm)));
		dictionary.Add(operators.abst.abyv(), new aakk(operators.abst, new aall(gwwq)));
		dictionary.Add(operators.abou.abyv(), new aakk(operators.abou, new aall(gwwb)));
		dictionary.Add(operators.abrf.abyv(), new aakk(operators.abrf, new aall(gwny)));
		dictionary.Add(operators.absu.abyv(), new aakk(operators.absu, new aall(gwoi)));
		dictionary.Add(operators.ablh.abyv(), new aakk(operators.ablh, new aall(gwtk)));
		dictionary.Add(operators.abmn.abyv(), new aakk(operators.abmn, new aall(gwqm)));
		dictionary.Add(operators.abmw.abyv(), new aakk(operators.abmw, new aall(gwkx)));
		dictionary.Add(operators.abre.abyv(), new aakk(operators.abre, new aall(gwxk)));
		dictionary.Add(operators.abqh.abyv(), new aakk(operators.abqh, new aall(gwpb)));
		dictionary.Add(operators.abrd.abyv(), new aakk(operators.abrd, new aall(gwte)));
		dictionary.Add(operators.ablg.abyv(), new aakk(operators.ablg, new aall(gwkk)));
		dictionary.Add(operators.abso.abyv(), new aakk(operators.abso, new aall(gwol)));
		dictionary.Add(operators.ablf.abyv(), new aakk(operators.ablf, new aall(gwpa)));
		dictionary.Add(operators.abln.abyv(), new aakk(operators.abln, new aall(gwvd)));
		dictionary.Add(operators.ablp.abyv(), new aakk(operators.ablp, new aall(gwkr)));
		dictionary.Add(operators.abru.abyv(), new aakk(operators.abru, new aall(gwpf)));
		dictionary.Add(operators.abrq.abyv(), new aakk(operators.abrq, new aall(gwkd)));
		dictionary.Add(operators.abmv.abyv(), new aakk(operators.abmv, new aall(gwra)));
		dictionary.Add(operators.abrz.abyv(), new aakk(operators.abrz, new aall(gwwi)));
		dictionary.Add(operators.abnf.abyv(), new aakk(operators.abnf, new aall(gwus)));
		dictionary.Add(operators.aboq.abyv(), new aakk(operators.aboq, new aall(gwjz)));
		dictionary.Add(operators.aboe.abyv(), new aakk(operators.aboe, new aall(gwnd)));
		dictionary.Add(operators.absd.abyv(), new aakk(operators.absd, new aall(gwtr)));
		dictionary.Add(operators.abmi.abyv(), new aakk(operators.abmi, new aall(gwmm)));
		dictionary.Add(operators.ablv.abyv(), new aakk(operators.ablv, new aall(gwma)));
		dictionary.Add(operators.abob.abyv(), new aakk(operators.abob, new aall(gwru)));
		dictionary.Add(operators.ablz.abyv(), new aakk(operators.ablz, new aall(gwkf)));
		dictionary.Add(operators.abmp.abyv(), new aakk(operators.abmp, new aall(gwoj)));
		dictionary.Add(operators.abpv.abyv(), new aakk(operators.abpv, new aall(gwkg)));
		dictionary.Add(operators.abrn.abyv(), new aakk(operators.abrn, new aall(gwwm)));
		dictionary.Add(operators.abpq.abyv(), new aakk(operators.abpq, new aall(gwnr)));
		dictionary.Add(operators.ablb.abyv(), new aakk(operators.ablb, new aall(gwry)));
		dictionary.Add(operators.abog.abyv(), new aakk(operators.abog, new aall(gwok)));
		dictionary.Add(operators.aboc.abyv(), new aakk(operators.aboc, new aall(gwsp)));
		dictionary.Add(operators.abrh.abyv(), new aakk(operators.abrh, new aall(gwvj)));
		dictionary.Add(operators.absb.abyv(), new aakk(operators.absb, new aall(gwqy)));
		dictionary.Add(operators.aboh.abyv(), new aakk(operators.aboh, new aall(gwtj)));
		dictionary.Add(operators.abqg.abyv(), new aakk(operators.abqg, new aall(gwwy)));
		dictionary.Add(operators.abnt.abyv(), new aakk(operators.abnt, new aall(gwqk)));
		dictionary.Add(operators.abls.abyv(), new aakk(operators.abls, new aall(gwkq)));
		dictionary.Add(operators.abon.abyv(), new aakk(operators.abon, new aall(gwvz)));
		dictionary.Add(operators.abpm.abyv(), new aakk(operators.abpm, new aall(gwlr)));
		dictionary.Add(operators.absq.abyv(), new aakk(operators.absq, new aall(gwuj)));
		dictionary.Add(operators.abpn.abyv(), new aakk(operators.abpn, new aall(gwrx)));
		dictionary.Add(operators.abrw.abyv(), new aakk(operators.abrw, new aall(gwwj)));
		dictionary.Add(operators.abpl.abyv(), new aakk(operators.abpl, new aall(gwwr)));
		// This entry is keyed by the code of abny, but the aakk it stores is built from abml.
		// abml's own code is also added earlier with a different handler. A lookup by abny's code
		// therefore returns an entry whose instruction field is abml, paired with gwsm. Keep this
		// in mind before relying on the stored instruction to match the key.
		dictionary.Add(operators.abny.abyv(), new aakk(operators.abml, new aall(gwsm)));
		dictionary.Add(operators.abmr.abyv(), new aakk(operators.abmr, new aall(gwnk)));
		dictionary.Add(operators.abnq.abyv(), new aakk(operators.abnq, new aall(gwrc)));
		dictionary.Add(operators.abmh.abyv(), new aakk(operators.abmh, new aall(gwrs)));
		dictionary.Add(operators.absr.abyv(), new aakk(operators.absr, new aall(gwsf)));
		dictionary.Add(operators.abrg.abyv(), new aakk(operators.abrg, new aall(gwsv)));
		dictionary.Add(operators.abmy.abyv(), new aakk(operators.abmy, new aall(gwoy)));
		dictionary.Add(operators.abqc.abyv(), new aakk(operators.abqc, new aall(gwvy)));
		dictionary.Add(operators.abnl.abyv(), new aakk(operators.abnl, new aall(gwks)));
		dictionary.Add(operators.abom.abyv(), new aakk(operators.abom, new aall(gwjy)));
		dictionary.Add(operators.abpt.abyv(), new aakk(operators.abpt, new aall(gwld)));
		dictionary.Add(operators.absi.abyv(), new aakk(operators.absi, new aall(gwva)));
		dictionary.Add(operators.abkw.abyv(), new aakk(operators.abkw, new aall(gwnl)));
		dictionary.Add(operators.abqy.abyv(), new aakk(operators.abqy, new aall(gwvr)));
		dictionary.Add(operators.abnm.abyv(), new aakk(operators.abnm, new aall(gwmj)));
		dictionary.Add(operators.abmc.abyv(), new aakk(operators.abmc, new aall(gwxd)));
		dictionary.Add(operators.abnh.abyv(), new aakk(operators.abnh, new aall(gwtc)));
		dictionary.Add(operators.abol.abyv(), new aakk(operators.abol, new aall(gwmy)));
		dictionary.Add(operators.ablj.abyv(), new aakk(operators.ablj, new aall(gwsw)));
		dictionary.Add(operators.ablx.abyv(), new aakk(operators.ablx, new aall(gwlm)));
		dictionary.Add(operators.abme.abyv(), new aakk(operators.abme, new aall(gwnb)));
		dictionary.Add(operators.abmu.abyv(), new aakk(operators.abmu, new aall(gwpl)));
		dictionary.Add(operators.abos.abyv(), new aakk(operators.abos, new aall(gwlq)));
		dictionary.Add(operators.abqo.abyv(), new aakk(operators.abqo, new aall(gwrj)));
		dictionary.Add(operators.absj.abyv(), new aakk(operators.absj, new aall(gwvm)));
		dictionary.Add(operators.abpa.abyv(), new aakk(operators.abpa, new aall(gwmd)));
		dictionary.Add(operators.abpw.abyv(), new aakk(operators.abpw, new aall(gwwk)));
		dictionary.Add(operators.abow.abyv(), new aakk(operators.abow, new aall(gwuk)));
		dictionary.Add(operators.ablr.abyv(), new aakk(operators.ablr, new aall(gwlf)));
		dictionary.Add(operators.abpj.abyv(), new aakk(operators.abpj, new aall(gwuh)));
		dictionary.Add(operators.abpe.abyv(), new aakk(operators.abpe, new aall(gwly)));
		dictionary.Add(operators.abse.abyv(), new aakk(operators.abse, new aall(gwlw)));
		dictionary.Add(operators.abqq.abyv(), new aakk(operators.abqq, new aall(gwnn)));
		dictionary.Add(operators.absy.abyv(), new aakk(operators.absy, new aall(gwkz)));
		dictionary.Add(operators.abor.abyv(), new aakk(operators.abor, new aall(gwqf)));
		dictionary.Add(operators.abqn.abyv(), new aakk(operators.abqn, new aall(gwsr)));
		dictionary.Add(operators.abph.abyv(), new aakk(operators.abph, new aall(gwxi)));
		dictionary.Add(operators.abld.abyv(), new aakk(operators.abld, new aall(gwuf)));
		dictionary.Add(operators.abll.abyv(), new aakk(operators.abll, new aall(gwqb)));
		dictionary.Add(operators.abqs.abyv(), new aakk(operators.abqs, new aall(gwll)));
		dictionary.Add(operators.abne.abyv(), new aakk(operators.abne, new aall(gwvv)));
		dictionary.Add(operators.abpx.abyv(), new aakk(operators.abpx, new aall(gwqg)));
		dictionary.Add(operators.absk.abyv(), new aakk(operators.absk, new aall(gwso)));
		dictionary.Add(operators.abpb.abyv(), new aakk(operators.abpb, new aall(gwro)));
		dictionary.Add(operators.abmj.abyv(), new aakk(operators.abmj, new aall(gwri)));
		dictionary.Add(operators.abpi.abyv(), new aakk(operators.abpi, new aall(gwtu)));
		dictionary.Add(operators.aboz.abyv(), new aakk(operators.aboz, new aall(gwrq)));
		dictionary.Add(operators.abpp.abyv(), new aakk(operators.abpp, new aall(gwqa)));
		dictionary.Add(operators.abra.abyv(), new aakk(operators.abra, new aall(gwth)));
		dictionary.Add(operators.abrk.abyv(), new aakk(operators.abrk, new aall(gwlc)));
		dictionary.Add(operators.abmx.abyv(), new aakk(operators.abmx, new aall(gwwt)));
		dictionary.Add(operators.abkz.abyv(), new aakk(operators.abkz, new aall(gwvn)));
		dictionary.Add(operators.aboo.abyv(), new aakk(operators.aboo, new aall(gwow)));
		dictionary.Add(operators.abli.abyv(), new aakk(operators.abli, new aall(gwsd)));
		dictionary.Add(operators.abpf.abyv(), new aakk(operators.abpf, new aall(gwqp)));
		dictionary.Add(operators.abro.abyv(), new aakk(operators.abro, new aall(gwuu)));
		dictionary.Add(operators.aboj.abyv(), new aakk(operators.aboj, new aall(gwvo)));
		dictionary.Add(operators.abmd.abyv(), new aakk(operators.abmd, new aall(gwqq)));
		dictionary.Add(operators.abqw.abyv(), new aakk(operators.abqw, new aall(gwkv)));
		dictionary.Add(operators.ablt.abyv(), new aakk(operators.ablt, new aall(gwrw)));
		dictionary.Add(operators.abmo.abyv(), new aakk(operators.abmo, new aall(gwnq)));
		dictionary.Add(operators.abpy.abyv(), new aakk(operators.abpy, new aall(gwpd)));
		dictionary.Add(operators.abox.abyv(), new aakk(operators.abox, new aall(gwub)));
		dictionary.Add(operators.abrl.abyv(), new aakk(operators.abrl, new aall(gwxq)));
		dictionary.Add(operators.abnc.abyv(), new aakk(operators.abnc, new aall(gwwu)));
		// Each key is computed from the same instruction object that is stored in its entry,
		// except in the one case noted above. Code that reads an entry can use either the key or
		// the stored instruction to identify what it is handling.
		dictionary.Add(operators.abss.abyv(), new aakk(operators.abss, new aall(gwmb)));
		// The returned dictionary is not shared or frozen here, so a caller may add or replace
		// handlers after it is built.
		return dictionary;
	}
}
