/*
 * Maps an integer to an exk by finding which range in a fixed, ascending list of half-open ranges
 * contains it. It then hands the value to the aawa instantiation chosen for that range. Each
 * branch calls gvyn() on aawa<T> and then gvym with the original value, not an offset within the
 * range. Values at or above the last bound give null.
 */
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Web.UI;
using SelneNo;

internal sealed class RangeResolver
{
	/// <summary>
	/// Tests run from top to bottom, and the first bound that the value is below wins. Each branch
	/// therefore covers the previous bound inclusive up to its own bound exclusive, and the bounds
	/// must stay strictly increasing or later branches become unreachable. For example, 300 fails
	/// value &lt; 262, passes value &lt; 365 and goes to aawa&lt;vmp&gt;, while 365 itself fails
	/// that test and goes to aawa&lt;ivz&gt;.
	/// </summary>
	internal exk Resolve(int value)
	{
		// No lower bound is checked, so zero and every negative value land in this first range
		// along with 1 to 261.
		if (value < 262) return aawa<cfx>.gvyn().gvym(value);
		if (value < 365) return aawa<vmp>.gvyn().gvym(value);
		if (value < 484) return aawa<ivz>.gvyn().gvym(value);
		if (value < 592) return aawa<ccp>.gvyn().gvym(value);
		if (value < 936) return aawa<shq>.gvyn().gvym(value);
		if (value < 1068) return aawa<bxt>.gvyn().gvym(value);
		if (value < 1215) return aawa<trp>.gvyn().gvym(value);
		if (value < 1315) return aawa<dxx>.gvyn().gvym(value);
		if (value < 1569) return aawa<cko>.gvyn().gvym(value);
		if (value < 2430) return aawa<wud>.gvyn().gvym(value);
		if (value < 2769) return aawa<wle>.gvyn().gvym(value);
		if (value < 3146) return aawa<yjy>.gvyn().gvym(value);
		if (value < 3558) return aawa<aadi>.gvyn().gvym(value);
		if (value < 3980) return aawa<aee>.gvyn().gvym(value);
		if (value < 4808) return aawa<vaa>.gvyn().gvym(value);
		if (value < 6465) return aawa<rtf>.gvyn().gvym(value);
		if (value < 7494) return aawa<yuj>.gvyn().gvym(value);
		if (value < 7693) return aawa<jdi>.gvyn().gvym(value);
		if (value < 7793) return aawa<nr>.gvyn().gvym(value);
		if (value < 7898) return aawa<ysv>.gvyn().gvym(value);
		if (value < 8047) return aawa<nwt>.gvyn().gvym(value);
		if (value < 8153) return aawa<nrm>.gvyn().gvym(value);
		if (value < 8332) return aawa<qzw>.gvyn().gvym(value);
		if (value < 8525) return aawa<hun>.gvyn().gvym(value);
		if (value < 9316) return aawa<fcv>.gvyn().gvym(value);
		if (value < 9435) return aawa<vti>.gvyn().gvym(value);
		if (value < 11085) return aawa<myg>.gvyn().gvym(value);
		if (value < 11400) return aawa<aaaa>.gvyn().gvym(value);
		if (value < 11513) return aawa<vth>.gvyn().gvym(value);
		if (value < 12081) return aawa<zyd>.gvyn().gvym(value);
		if (value < 12181) return aawa<ihm>.gvyn().gvym(value);
		if (value < 12589) return aawa<oyj>.gvyn().gvym(value);
		if (value < 12692) return aawa<aast>.gvyn().gvym(value);
		if (value < 12888) return aawa<til>.gvyn().gvym(value);
		if (value < 12988) return aawa<qdk>.gvyn().gvym(value);
		if (value < 13088) return aawa<urf>.gvyn().gvym(value);
		if (value < 13188) return aawa<urg>.gvyn().gvym(value);
		if (value < 13288) return aawa<icz>.gvyn().gvym(value);
		// This branch spans 13288 through 42619, which is 29332 values and far wider than the
		// ranges of about a hundred values just before it.
		if (value < 42620) return aawa<wg>.gvyn().gvym(value);
		if (value < 42844) return aawa<ojl>.gvyn().gvym(value);
		if (value < 43216) return aawa<bjw>.gvyn().gvym(value);
		if (value < 43927) return aawa<eky>.gvyn().gvym(value);
		if (value < 63790) return aawa<xel>.gvyn().gvym(value);
		if (value < 63890) return aawa<nof>.gvyn().gvym(value);
		if (value < 63990) return aawa<aaji>.gvyn().gvym(value);
		if (value < 64096) return aawa<jfo>.gvyn().gvym(value);
		if (value < 64197) return aawa<wrn>.gvyn().gvym(value);
		if (value < 64388) return aawa<vjj>.gvyn().gvym(value);
		if (value < 64575) return aawa<imx>.gvyn().gvym(value);
		if (value < 64675) return aawa<ida>.gvyn().gvym(value);
		if (value < 64775) return aawa<rnf>.gvyn().gvym(value);
		if (value < 64907) return aawa<nvi>.gvyn().gvym(value);
		if (value < 65082) return aawa<icw>.gvyn().gvym(value);
		if (value < 65275) return aawa<rvv>.gvyn().gvym(value);
		if (value < 65377) return aawa<ibj>.gvyn().gvym(value);
		if (value < 65479) return aawa<aapf>.gvyn().gvym(value);
		if (value < 66564) return aawa<dnl>.gvyn().gvym(value);
		if (value < 67644) return aawa<exj>.gvyn().gvym(value);
		if (value < 68758) return aawa<ztt>.gvyn().gvym(value);
		if (value < 70413) return aawa<uci>.gvyn().gvym(value);
		if (value < 71914) return aawa<os>.gvyn().gvym(value);
		if (value < 119136) return aawa<oyk>.gvyn().gvym(value);
		if (value < 119885) return aawa<mej>.gvyn().gvym(value);
		if (value < 119988) return aawa<nq>.gvyn().gvym(value);
		if (value < 120089) return aawa<xzi>.gvyn().gvym(value);
		if (value < 120191) return aawa<bwo>.gvyn().gvym(value);
		if (value < 120291) return aawa<ofb>.gvyn().gvym(value);
		if (value < 120391) return aawa<ufg>.gvyn().gvym(value);
		if (value < 120492) return aawa<yjz>.gvyn().gvym(value);
		if (value < 120594) return aawa<iea>.gvyn().gvym(value);
		if (value < 120695) return aawa<dlf>.gvyn().gvym(value);
		if (value < 120799) return aawa<aant>.gvyn().gvym(value);
		if (value < 125278) return aawa<aed>.gvyn().gvym(value);
		if (value < 126573) return aawa<qfu>.gvyn().gvym(value);
		if (value < 127240) return aawa<cfw>.gvyn().gvym(value);
		if (value < 127509) return aawa<zaq>.gvyn().gvym(value);
		if (value < 128536) return aawa<hqd>.gvyn().gvym(value);
		// This branch covers 128536 through 194589, and each of the next five branches takes only
		// about a hundred values before the final wide range.
		if (value < 194590) return aawa<tro>.gvyn().gvym(value);
		if (value < 194694) return aawa<iop>.gvyn().gvym(value);
		if (value < 194796) return aawa<bwu>.gvyn().gvym(value);
		if (value < 194898) return aawa<usz>.gvyn().gvym(value);
		if (value < 194999) return aawa<nuy>.gvyn().gvym(value);
		if (value < 195100) return aawa<qka>.gvyn().gvym(value);
		// The values 195100 through 1114111 all go to aawa<wbh>, and because the chain is linear,
		// a value here has been tested against all 84 bounds.
		if (value < 1114112) return aawa<wbh>.gvyn().gvym(value);
		// Values of 1114112 or more return null, so callers must handle a null result.
		return null;
	}
}
