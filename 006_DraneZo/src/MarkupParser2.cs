/*
 * Reads an XML-like markup syntax on top of the inherited parser: ParseElement and
 * IsStartOfElement hand control to this class when bodm accepts a StringDecoder2 string, and
 * otherwise defer to the base. Scanning works directly on bocm's buffer fvxb. It uses fvxd as the
 * read index, fvxe as a count raised at each line break, and fvxf as the index where the current
 * line begins. NextToken and ReadText snapshot bocf before each read and bocg after it, and when
 * boco is non-null they append one entry per token. PeekToken and IsNext look ahead without
 * committing. Quoted values have character references replaced through DecodeEntity and EntityMap.
 */
using System.Collections.Generic;
using System.Globalization;

internal sealed partial class MarkupParser2 : Compiler2
{
	/// <summary>
	/// Maps reference names to their replacement text for DecodeEntity, which consults it only for
	/// names that are neither decimal nor hex forms. The InvariantCulture comparer is
	/// case-sensitive, so a name matches only when its casing equals the key's exactly. The
	/// collection initializer calls Add for each pair, so a repeated key would throw while the
	/// static field is initialized.
	/// </summary>
	private static readonly Dictionary<string, string> EntityMap = new Dictionary<string, string>(System.StringComparer.InvariantCulture)
	{
		{ StringDecoder2.GetString(1580309083), StringDecoder2.GetString(1580700880) },
		{ StringDecoder2.GetString(1580310587), StringDecoder2.GetString(1580707030) },
		{ StringDecoder2.GetString(1580208567), StringDecoder2.GetString(1580704890) },
		{ StringDecoder2.GetString(1580317667), StringDecoder2.GetString(1580706472) },
		{ StringDecoder2.GetString(1580307772), StringDecoder2.GetString(1580691305) },
		{ StringDecoder2.GetString(1580303406), StringDecoder2.GetString(1580633911) },
		{ StringDecoder2.GetString(1580565652), StringDecoder2.GetString(1580634050) },
		{ StringDecoder2.GetString(1580308925), StringDecoder2.GetString(1580634088) },
		{ StringDecoder2.GetString(1580316243), StringDecoder2.GetString(1580634097) },
		{ StringDecoder2.GetString(1580566351), StringDecoder2.GetString(1580634013) },
		{ StringDecoder2.GetString(1580312628), StringDecoder2.GetString(1580634026) },
		{ StringDecoder2.GetString(1580716306), StringDecoder2.GetString(1580634033) },
		{ StringDecoder2.GetString(1580332166), StringDecoder2.GetString(1580633693) },
		{ StringDecoder2.GetString(1580454527), StringDecoder2.GetString(1580633704) },
		{ StringDecoder2.GetString(1580310380), StringDecoder2.GetString(1580633719) },
		{ StringDecoder2.GetString(1580302391), StringDecoder2.GetString(1580633629) },
		{ StringDecoder2.GetString(1580571987), StringDecoder2.GetString(1580633641) },
		{ StringDecoder2.GetString(1580327815), StringDecoder2.GetString(1580945858) },
		{ StringDecoder2.GetString(1580328100), StringDecoder2.GetString(1580633801) },
		{ StringDecoder2.GetString(1580304394), StringDecoder2.GetString(1580633812) },
		{ StringDecoder2.GetString(1580381897), StringDecoder2.GetString(1580633824) },
		{ StringDecoder2.GetString(1580308956), StringDecoder2.GetString(1580633737) },
		{ StringDecoder2.GetString(1580330731), StringDecoder2.GetString(1580633748) },
		{ StringDecoder2.GetString(1580330736), StringDecoder2.GetString(1580633763) },
		{ StringDecoder2.GetString(1580566058), StringDecoder2.GetString(1580632393) },
		{ StringDecoder2.GetString(1580305276), StringDecoder2.GetString(1580632407) },
		{ StringDecoder2.GetString(1580310089), StringDecoder2.GetString(1580632418) },
		{ StringDecoder2.GetString(1580534977), StringDecoder2.GetString(1580632331) },
		{ StringDecoder2.GetString(1580313186), StringDecoder2.GetString(1580632337) },
		{ StringDecoder2.GetString(1580330690), StringDecoder2.GetString(1580632380) },
		{ StringDecoder2.GetString(1580310389), StringDecoder2.GetString(1580632523) },
		{ StringDecoder2.GetString(1580309141), StringDecoder2.GetString(1580632529) },
		{ StringDecoder2.GetString(1580318422), StringDecoder2.GetString(1580632574) },
		{ StringDecoder2.GetString(1580318271), StringDecoder2.GetString(1580632455) },
		{ StringDecoder2.GetString(1580318385), StringDecoder2.GetString(1580632492) },
		{ StringDecoder2.GetString(1580303979), StringDecoder2.GetString(1580632501) },
		{ StringDecoder2.GetString(1580565336), StringDecoder2.GetString(1580632177) },
		{ StringDecoder2.GetString(1580564651), StringDecoder2.GetString(1580632094) },
		{ StringDecoder2.GetString(1580365925), StringDecoder2.GetString(1580632100) },
		{ StringDecoder2.GetString(1580565347), StringDecoder2.GetString(1580632269) },
		{ StringDecoder2.GetString(1580365984), StringDecoder2.GetString(1580632280) },
		{ StringDecoder2.GetString(1580565359), StringDecoder2.GetString(1580632294) },
		{ StringDecoder2.GetString(1580366227), StringDecoder2.GetString(1580632204) },
		{ StringDecoder2.GetString(1580366423), StringDecoder2.GetString(1580632213) },
		{ StringDecoder2.GetString(1580565300), StringDecoder2.GetString(1580632226) },
		{ StringDecoder2.GetString(1580565255), StringDecoder2.GetString(1580632907) },
		{ StringDecoder2.GetString(1580351503), StringDecoder2.GetString(1580632913) },
		{ StringDecoder2.GetString(1580352277), StringDecoder2.GetString(1580632956) },
		{ StringDecoder2.GetString(1580565496), StringDecoder2.GetString(1580632837) },
		{ StringDecoder2.GetString(1580565451), StringDecoder2.GetString(1580632850) },
		{ StringDecoder2.GetString(1580354571), StringDecoder2.GetString(1580632888) },
		{ StringDecoder2.GetString(1580355363), StringDecoder2.GetString(1580633031) },
		{ StringDecoder2.GetString(1580640798), StringDecoder2.GetString(1580633043) },
		{ StringDecoder2.GetString(1580565391), StringDecoder2.GetString(1580633080) },
		{ StringDecoder2.GetString(1580565427), StringDecoder2.GetString(1580632961) },
		{ StringDecoder2.GetString(1580565378), StringDecoder2.GetString(1580633006) },
		{ StringDecoder2.GetString(1580356418), StringDecoder2.GetString(1580633012) },
		{ StringDecoder2.GetString(1580565062), StringDecoder2.GetString(1580632669) },
		{ StringDecoder2.GetString(1580356172), StringDecoder2.GetString(1580632680) },
		{ StringDecoder2.GetString(1580665729), StringDecoder2.GetString(1580632131) },
		{ StringDecoder2.GetString(1580564751), StringDecoder2.GetString(1580632689) },
		{ StringDecoder2.GetString(1580565017), StringDecoder2.GetString(1580632606) },
		{ StringDecoder2.GetString(1580565096), StringDecoder2.GetString(1580632615) },
		{ StringDecoder2.GetString(1580311890), StringDecoder2.GetString(1580632781) },
		{ StringDecoder2.GetString(1580312384), StringDecoder2.GetString(1580632792) },
		{ StringDecoder2.GetString(1580565036), StringDecoder2.GetString(1580632801) },
		{ StringDecoder2.GetString(1580358617), StringDecoder2.GetString(1580632719) },
		{ StringDecoder2.GetString(1580328964), StringDecoder2.GetString(1580632725) },
		{ StringDecoder2.GetString(1580565239), StringDecoder2.GetString(1580632738) },
		{ StringDecoder2.GetString(1580565190), StringDecoder2.GetString(1580635467) },
		{ StringDecoder2.GetString(1580310923), StringDecoder2.GetString(1580635473) },
		{ StringDecoder2.GetString(1580565150), StringDecoder2.GetString(1580635518) },
		{ StringDecoder2.GetString(1580311250), StringDecoder2.GetString(1580635397) },
		{ StringDecoder2.GetString(1580565130), StringDecoder2.GetString(1580635411) },
		{ StringDecoder2.GetString(1580310970), StringDecoder2.GetString(1580635449) },
		{ StringDecoder2.GetString(1580313490), StringDecoder2.GetString(1580635590) },
		{ StringDecoder2.GetString(1580567891), StringDecoder2.GetString(1580635631) },
		{ StringDecoder2.GetString(1580565154), StringDecoder2.GetString(1580635636) },
		{ StringDecoder2.GetString(1580315337), StringDecoder2.GetString(1580635522) },
		{ StringDecoder2.GetString(1580318547), StringDecoder2.GetString(1580635561) },
		{ StringDecoder2.GetString(1580567831), StringDecoder2.GetString(1580635574) },
		{ StringDecoder2.GetString(1580567910), StringDecoder2.GetString(1580635231) },
		{ StringDecoder2.GetString(1580303486), StringDecoder2.GetString(1580635237) },
		{ StringDecoder2.GetString(1580304015), StringDecoder2.GetString(1580635248) },
		{ StringDecoder2.GetString(1580564708), StringDecoder2.GetString(1580635164) },
		{ StringDecoder2.GetString(1580567850), StringDecoder2.GetString(1580635173) },
		{ StringDecoder2.GetString(1580568046), StringDecoder2.GetString(1580635186) },
		{ StringDecoder2.GetString(1580567865), StringDecoder2.GetString(1580635355) },
		{ StringDecoder2.GetString(1580309783), StringDecoder2.GetString(1580635361) },
		{ StringDecoder2.GetString(1580568061), StringDecoder2.GetString(1580635278) },
		{ StringDecoder2.GetString(1580310424), StringDecoder2.GetString(1580635285) },
		{ StringDecoder2.GetString(1580564605), StringDecoder2.GetString(1580632168) },
		{ StringDecoder2.GetString(1580564938), StringDecoder2.GetString(1580635298) },
		{ StringDecoder2.GetString(1580567988), StringDecoder2.GetString(1580635979) },
		{ StringDecoder2.GetString(1580567943), StringDecoder2.GetString(1580635984) },
		{ StringDecoder2.GetString(1580332454), StringDecoder2.GetString(1580636030) },
		{ StringDecoder2.GetString(1580332653), StringDecoder2.GetString(1580635909) },
		{ StringDecoder2.GetString(1580567627), StringDecoder2.GetString(1580635922) },
		{ StringDecoder2.GetString(1580564503), StringDecoder2.GetString(1580635960) },
		{ StringDecoder2.GetString(1580331689), StringDecoder2.GetString(1580636103) },
		{ StringDecoder2.GetString(1579573482), StringDecoder2.GetString(1580637988) },
		{ StringDecoder2.GetString(1579573502), StringDecoder2.GetString(1580638157) },
		{ StringDecoder2.GetString(1580565077), StringDecoder2.GetString(1580638165) },
		{ StringDecoder2.GetString(1580568048), StringDecoder2.GetString(1580638205) },
		{ StringDecoder2.GetString(1579573490), StringDecoder2.GetString(1580638091) },
		{ StringDecoder2.GetString(1579573383), StringDecoder2.GetString(1580638097) },
		{ StringDecoder2.GetString(1579573400), StringDecoder2.GetString(1580638143) },
		{ StringDecoder2.GetString(1580566217), StringDecoder2.GetString(1580637764) },
		{ StringDecoder2.GetString(1580593946), StringDecoder2.GetString(1580634286) },
		{ StringDecoder2.GetString(1580593966), StringDecoder2.GetString(1580634292) },
		{ StringDecoder2.GetString(1580594129), StringDecoder2.GetString(1580634973) },
		{ StringDecoder2.GetString(1580593973), StringDecoder2.GetString(1580634986) },
		{ StringDecoder2.GetString(1580594121), StringDecoder2.GetString(1580634893) },
		{ StringDecoder2.GetString(1580593727), StringDecoder2.GetString(1580634907) },
		{ StringDecoder2.GetString(1580594149), StringDecoder2.GetString(1580634918) },
		{ StringDecoder2.GetString(1580593729), StringDecoder2.GetString(1580635087) },
		{ StringDecoder2.GetString(1580594175), StringDecoder2.GetString(1580635093) },
		{ StringDecoder2.GetString(1580594055), StringDecoder2.GetString(1580635106) },
		{ StringDecoder2.GetString(1580594075), StringDecoder2.GetString(1580635018) },
		{ StringDecoder2.GetString(1580594094), StringDecoder2.GetString(1580635030) },
		{ StringDecoder2.GetString(1580594081), StringDecoder2.GetString(1580635042) },
		{ StringDecoder2.GetString(1580593682), StringDecoder2.GetString(1580634702) },
		{ StringDecoder2.GetString(1580594104), StringDecoder2.GetString(1580634705) },
		{ StringDecoder2.GetString(1580593742), StringDecoder2.GetString(1580634749) },
		{ StringDecoder2.GetString(1580593749), StringDecoder2.GetString(1580634632) },
		{ StringDecoder2.GetString(1580593775), StringDecoder2.GetString(1580634641) },
		{ StringDecoder2.GetString(1580593763), StringDecoder2.GetString(1580634684) },
		{ StringDecoder2.GetString(1580593781), StringDecoder2.GetString(1580634823) },
		{ StringDecoder2.GetString(1580594143), StringDecoder2.GetString(1580634834) },
		{ StringDecoder2.GetString(1580593955), StringDecoder2.GetString(1580634873) },
		{ StringDecoder2.GetString(1580593701), StringDecoder2.GetString(1580634756) },
		{ StringDecoder2.GetString(1580593694), StringDecoder2.GetString(1580634797) },
		{ StringDecoder2.GetString(1580593916), StringDecoder2.GetString(1580634810) },
		{ StringDecoder2.GetString(1580593904), StringDecoder2.GetString(1580637504) },
		{ StringDecoder2.GetString(1580593839), StringDecoder2.GetString(1580637545) },
		{ StringDecoder2.GetString(1580593797), StringDecoder2.GetString(1580637558) },
		{ StringDecoder2.GetString(1580593817), StringDecoder2.GetString(1580637465) },
		{ StringDecoder2.GetString(1580596713), StringDecoder2.GetString(1580637479) },
		{ StringDecoder2.GetString(1580593827), StringDecoder2.GetString(1580637490) },
		{ StringDecoder2.GetString(1580596595), StringDecoder2.GetString(1580637659) },
		{ StringDecoder2.GetString(1580593845), StringDecoder2.GetString(1580637665) },
		{ StringDecoder2.GetString(1580596547), StringDecoder2.GetString(1580637582) },
		{ StringDecoder2.GetString(1580596567), StringDecoder2.GetString(1580637590) },
		{ StringDecoder2.GetString(1580564892), StringDecoder2.GetString(1580637602) },
		{ StringDecoder2.GetString(1580596586), StringDecoder2.GetString(1580637262) },
		{ StringDecoder2.GetString(1580596700), StringDecoder2.GetString(1580637274) },
		{ StringDecoder2.GetString(1580596605), StringDecoder2.GetString(1580637309) },
		{ StringDecoder2.GetString(1580608891), StringDecoder2.GetString(1580637193) },
		{ StringDecoder2.GetString(1580596487), StringDecoder2.GetString(1580637204) },
		{ StringDecoder2.GetString(1579573421), StringDecoder2.GetString(1580637244) },
		{ StringDecoder2.GetString(1580596505), StringDecoder2.GetString(1580637381) },
		{ StringDecoder2.GetString(1580596525), StringDecoder2.GetString(1580637392) },
		{ StringDecoder2.GetString(1580596519), StringDecoder2.GetString(1580637435) },
		{ StringDecoder2.GetString(1580659227), StringDecoder2.GetString(1580637318) },
		{ StringDecoder2.GetString(1580647822), StringDecoder2.GetString(1580637357) },
		{ StringDecoder2.GetString(1580596695), StringDecoder2.GetString(1580637368) },
		{ StringDecoder2.GetString(1580596680), StringDecoder2.GetString(1580638017) },
		{ StringDecoder2.GetString(1579573408), StringDecoder2.GetString(1580638059) },
		{ StringDecoder2.GetString(1579573425), StringDecoder2.GetString(1580638064) },
		{ StringDecoder2.GetString(1579574085), StringDecoder2.GetString(1580637983) },
		{ StringDecoder2.GetString(1579574111), StringDecoder2.GetString(1580637778) },
		{ StringDecoder2.GetString(1579574096), StringDecoder2.GetString(1580637816) },
		{ StringDecoder2.GetString(1579574117), StringDecoder2.GetString(1580637696) },
		{ StringDecoder2.GetString(1579574136), StringDecoder2.GetString(1580637742) },
		{ StringDecoder2.GetString(1579574029), StringDecoder2.GetString(1580637749) },
		{ StringDecoder2.GetString(1579574023), StringDecoder2.GetString(1580637888) },
		{ StringDecoder2.GetString(1579574041), StringDecoder2.GetString(1580637935) },
		{ StringDecoder2.GetString(1579574035), StringDecoder2.GetString(1580637940) },
		{ StringDecoder2.GetString(1579574055), StringDecoder2.GetString(1580637853) },
		{ StringDecoder2.GetString(1579574075), StringDecoder2.GetString(1580637866) },
		{ StringDecoder2.GetString(1579574223), StringDecoder2.GetString(1580637875) },
		{ StringDecoder2.GetString(1579574211), StringDecoder2.GetString(1580636504) },
		{ StringDecoder2.GetString(1579574231), StringDecoder2.GetString(1580636513) },
		{ StringDecoder2.GetString(1579574251), StringDecoder2.GetString(1580636430) },
		{ StringDecoder2.GetString(1579574271), StringDecoder2.GetString(1580636439) },
		{ StringDecoder2.GetString(1580566490), StringDecoder2.GetString(1580636479) },
		{ StringDecoder2.GetString(1579574259), StringDecoder2.GetString(1580636615) },
		{ StringDecoder2.GetString(1579574150), StringDecoder2.GetString(1580636653) },
		{ StringDecoder2.GetString(1579574171), StringDecoder2.GetString(1580636661) },
		{ StringDecoder2.GetString(1579574190), StringDecoder2.GetString(1580636573) },
		{ StringDecoder2.GetString(1579574205), StringDecoder2.GetString(1580636586) },
		{ StringDecoder2.GetString(1579574193), StringDecoder2.GetString(1580636595) },
		{ StringDecoder2.GetString(1579573829), StringDecoder2.GetString(1580636251) },
		{ StringDecoder2.GetString(1579573848), StringDecoder2.GetString(1580636259) },
		{ StringDecoder2.GetString(1579573871), StringDecoder2.GetString(1580636168) },
		{ StringDecoder2.GetString(1579573859), StringDecoder2.GetString(1579573879) },
		{ StringDecoder2.GetString(1580583386), StringDecoder2.GetString(1580636182) },
		{ StringDecoder2.GetString(1580688911), StringDecoder2.GetString(1579573774) },
		{ StringDecoder2.GetString(1579573761), StringDecoder2.GetString(1579573780) },
		{ StringDecoder2.GetString(1580340973), StringDecoder2.GetString(1579573807) },
		{ StringDecoder2.GetString(1579573798), StringDecoder2.GetString(1580636223) },
		{ StringDecoder2.GetString(1579573818), StringDecoder2.GetString(1579573960) },
		{ StringDecoder2.GetString(1579573955), StringDecoder2.GetString(1580636357) },
		{ StringDecoder2.GetString(1579573972), StringDecoder2.GetString(1580636371) },
		{ StringDecoder2.GetString(1579573993), StringDecoder2.GetString(1580636409) },
		{ StringDecoder2.GetString(1579573986), StringDecoder2.GetString(1580636295) },
		{ StringDecoder2.GetString(1579574007), StringDecoder2.GetString(1580636333) },
		{ StringDecoder2.GetString(1579573896), StringDecoder2.GetString(1580636346) },
		{ StringDecoder2.GetString(1579573916), StringDecoder2.GetString(1579573905) },
		{ StringDecoder2.GetString(1579573928), StringDecoder2.GetString(1579573949) },
		{ StringDecoder2.GetString(1579573940), StringDecoder2.GetString(1579576649) },
		{ StringDecoder2.GetString(1579576640), StringDecoder2.GetString(1579576661) },
		{ StringDecoder2.GetString(1579576684), StringDecoder2.GetString(1579576673) },
		{ StringDecoder2.GetString(1580584695), StringDecoder2.GetString(1580636140) },
		{ StringDecoder2.GetString(1580465573), StringDecoder2.GetString(1580636154) },
		{ StringDecoder2.GetString(1579576696), StringDecoder2.GetString(1580636035) },
		{ StringDecoder2.GetString(1580380775), StringDecoder2.GetString(1580636072) },
		{ StringDecoder2.GetString(1580584641), StringDecoder2.GetString(1580636081) },
		{ StringDecoder2.GetString(1579576588), StringDecoder2.GetString(1580635743) },
		{ StringDecoder2.GetString(1579576577), StringDecoder2.GetString(1580635748) },
		{ StringDecoder2.GetString(1579576597), StringDecoder2.GetString(1580635760) },
		{ StringDecoder2.GetString(1579576620), StringDecoder2.GetString(1580635678) },
		{ StringDecoder2.GetString(1579576609), StringDecoder2.GetString(1580635685) },
		{ StringDecoder2.GetString(1580564688), StringDecoder2.GetString(1580635698) },
		{ StringDecoder2.GetString(1579576635), StringDecoder2.GetString(1580635866) },
		{ StringDecoder2.GetString(1579576782), StringDecoder2.GetString(1580635875) },
		{ StringDecoder2.GetString(1580594981), StringDecoder2.GetString(1580635785) },
		{ StringDecoder2.GetString(1579576770), StringDecoder2.GetString(1580635798) },
		{ StringDecoder2.GetString(1580646624), StringDecoder2.GetString(1580635837) },
		{ StringDecoder2.GetString(1580571975), StringDecoder2.GetString(1580634440) },
		{ StringDecoder2.GetString(1580631674), StringDecoder2.GetString(1580634452) },
		{ StringDecoder2.GetString(1580917616), StringDecoder2.GetString(1580634467) },
		{ StringDecoder2.GetString(1580277442), StringDecoder2.GetString(1580634382) },
		{ StringDecoder2.GetString(1581184166), StringDecoder2.GetString(1580634389) },
		{ StringDecoder2.GetString(1579576790), StringDecoder2.GetString(1580634429) },
		{ StringDecoder2.GetString(1579576805), StringDecoder2.GetString(1580634568) },
		{ StringDecoder2.GetString(1579576831), StringDecoder2.GetString(1580634582) },
		{ StringDecoder2.GetString(1579576816), StringDecoder2.GetString(1580634623) },
		{ StringDecoder2.GetString(1580631999), StringDecoder2.GetString(1580634507) },
		{ StringDecoder2.GetString(1579576708), StringDecoder2.GetString(1580634512) },
		{ StringDecoder2.GetString(1580226004), StringDecoder2.GetString(1580634556) },
		{ StringDecoder2.GetString(1580224108), StringDecoder2.GetString(1580634184) },
		{ StringDecoder2.GetString(1580666349), StringDecoder2.GetString(1580634199) },
		{ StringDecoder2.GetString(1580375636), StringDecoder2.GetString(1580634210) },
		{ StringDecoder2.GetString(1579576728), StringDecoder2.GetString(1580634120) },
		{ StringDecoder2.GetString(1579576749), StringDecoder2.GetString(1580634134) },
		{ StringDecoder2.GetString(1579576742), StringDecoder2.GetString(1580634172) },
		{ StringDecoder2.GetString(1579576763), StringDecoder2.GetString(1580634309) },
		{ StringDecoder2.GetString(1579576399), StringDecoder2.GetString(1580634349) },
		{ StringDecoder2.GetString(1579576386), StringDecoder2.GetString(1580634363) },
		{ StringDecoder2.GetString(1579576407), StringDecoder2.GetString(1580634241) },
		{ StringDecoder2.GetString(1579576424), StringDecoder2.GetString(1579576444) },
		{ StringDecoder2.GetString(1579576439), StringDecoder2.GetString(1579576331) },
		{ StringDecoder2.GetString(1579576322), StringDecoder2.GetString(1579576337) },
		{ StringDecoder2.GetString(1579576360), StringDecoder2.GetString(1579576383) },
		{ StringDecoder2.GetString(1580651628), StringDecoder2.GetString(1580636993) },
		{ StringDecoder2.GetString(1579576374), StringDecoder2.GetString(1580637033) },
		{ StringDecoder2.GetString(1579576517), StringDecoder2.GetString(1580637046) },
		{ StringDecoder2.GetString(1580275948), StringDecoder2.GetString(1580636958) },
		{ StringDecoder2.GetString(1579576537), StringDecoder2.GetString(1580636967) },
		{ StringDecoder2.GetString(1580674059), StringDecoder2.GetString(1579576557) },
		{ StringDecoder2.GetString(1579576548), StringDecoder2.GetString(1579576569) }
	};

	/// <summary>
	/// When bodm accepts the StringDecoder2 string, the element is parsed by
	/// ParseElementFromLookahead, which rewinds to bocf first. Any other input goes to the base
	/// implementation.
	/// </summary>
	protected override ListBackedPropertyHost ParseElement()
	{
		if (bodm(StringDecoder2.GetString(1580706448)))
		{
			return ParseElementFromLookahead();
		}
		return base.ParseElement();
	}

	/// <summary>
	/// Uses the same bodm test as ParseElement, so any input this class would parse as an element
	/// is also reported as an element start; otherwise the base decides.
	/// </summary>
	protected override bool IsStartOfElement()
	{
		if (bodm(StringDecoder2.GetString(1580706448)))
		{
			return true;
		}
		return base.IsStartOfElement();
	}

	/// <summary>
	/// Moves the cursor back to the snapshot bocf taken before the last token was read. Setting
	/// fvxf to X minus grle makes fvxd minus fvxf equal grle again, so GetPosition reports the same
	/// offset within the line that the snapshot held. For X = 20 and grle = 4, fvxf becomes 16 and
	/// the offset is 4.
	/// </summary>
	private void ResetToTokenStart()
	{
		bocm.fvxd = bocf.X;
		bocm.fvxe = bocf.Y;
		bocm.fvxf = bocf.X - bocf.grle;
	}

	/// <summary>
	/// Passes false to the inherited bodd; ParseElementFromLookahead calls it once the element has
	/// been parsed.
	/// </summary>
	private void AdvanceToken()
	{
		bodd(false);
	}

	/// <summary>
	/// Re-reads the token that starts at bocf and reports it through Expect if it is not the
	/// punctuator given by the StringDecoder2 string.
	/// </summary>
	private void RewindAndExpectClose()
	{
		ResetToTokenStart();
		Expect(StringDecoder2.GetString(1580711058));
		// Expect's NextToken has just appended an entry for the re-read token; removing the last
		// entry leaves boco without a record of this re-read.
		if (boco != null)
		{
			boco.RemoveAt(boco.Count - 1);
		}
	}

	/// <summary>
	/// Runs bocz first, the same step NextToken takes before snapshotting bocf, and then reports
	/// the cursor; GetPosition reports it without that step.
	/// </summary>
	private Coordinate3 MarkPosition()
	{
		bocz();
		return new Coordinate3(bocm.fvxd, bocm.fvxe, bocm.fvxd - bocm.fvxf);
	}

	private Coordinate3 GetPosition()
	{
		// The third value is the offset from the start of the current line. With fvxf = 10 and
		// fvxd = 14 it is 4, and the first character after a line break, where ReadText sets fvxf
		// to fvxd, gets 0.
		return new Coordinate3(bocm.fvxd, bocm.fvxe, bocm.fvxd - bocm.fvxf);
	}

	/// <summary>
	/// Called by ReadToken after it has consumed a '&amp;' inside a quoted value. It scans until a
	/// ';', the terminator, an invalid character or the end of input. It returns the replacement
	/// only for a well-formed reference; every other case returns the collected text unchanged, so
	/// malformed or unknown references stay in the value literally.
	/// </summary>
	private string DecodeEntity(char terminator)
	{
		// The Length cases below count this starting text together with the characters appended
		// after it.
		string text = StringDecoder2.GetString(1580707030);
		bool valid = true;
		bool isDecimal = false;
		bool isHex = false;
		bool terminated = false;
		// The loop stops right after a ';' is appended, after a character fails validation (that
		// character is still consumed and kept in text), or at end of input.
		while (!bocm.fvxu() && valid && !terminated)
		{
			char current = bocm.fvxb[bocm.fvxd];
			// The terminator is not consumed, so ReadToken's own loop still reads it and closes
			// the string.
			if (current == terminator)
			{
				break;
			}
			// The ';' is appended and consumed before the loop exits, so it is the last character
			// of text whenever terminated is true, which the Substring below relies on.
			terminated = current == ';';
			text += current.ToString();
			bocm.fvxd++;
			if (terminated)
			{
				continue;
			}
			// Position decides a character's role. At length 2 a '#' selects the numeric form; at
			// length 3 after '#', a lowercase 'x' switches to hex and anything else must be a
			// decimal digit. A name without '#' is never checked, so any characters up to ';' or
			// the terminator are collected.
			switch (text.Length)
			{
				case 2:
					isDecimal = current == '#';
					continue;
				case 3:
					if (!isDecimal)
					{
						continue;
					}
					isHex = current == 'x';
					// A character that is neither 'x' nor a digit sets valid to false and ends the
					// scan, leaving that character in text.
					valid = isHex || CharClassifier2.IsDecimalDigit(current);
					// Clearing isDecimal when 'x' is seen leaves at most one of the two flags set,
					// which the branches below depend on.
					isDecimal = isDecimal && !isHex;
					continue;
			}
			// Every later character must fit the chosen base. The hex branch accepts only hex
			// digits here, so the parse below only sees valid hex input.
			valid = valid && (!isDecimal || CharClassifier2.IsDecimalDigit(current));
			valid = valid && (!isHex || System.Uri.IsHexDigit(current));
		}
		// Only a reference that ended in ';' with no invalid character is replaced. name drops
		// text's first character and the trailing ';', so a numeric name still starts with '#' and
		// a hex name with '#x'.
		if (valid && terminated && text.Length > 2)
		{
			string name = text.Substring(1, text.Length - 2);
			// Requiring more than one character skips a bare '#'. Such a name falls to the else
			// branch, where the isDecimal test blocks the lookup, and text is returned as read.
			// The 1 passed to djvl equals the length of the '#' prefix.
			if (isDecimal && name.Length > 1)
			{
				// NumberStyles.None accepts digits only, with no sign or whitespace, and the int
				// is cast to a single char, so 65 becomes 'A'.
				text = ((char)int.Parse(StringHelper.dpnu(lcu.djvl(name, 1)), NumberStyles.None, CultureInfo.InvariantCulture)).ToString();
			}
			else if (isHex && name.Length > 2)
			{
				// The 2 passed to djvl matches the '#x' prefix, and the length test above leaves a
				// name of just '#x' unreplaced. AllowHexSpecifier reads digits without a 0x
				// prefix, so 41 parses to 65.
				text = ((char)int.Parse(StringHelper.dpnu(lcu.djvl(name, 2)), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture)).ToString();
			}
			else
			{
				string replacement;
				// Names are looked up only for the non-numeric form; a name absent from EntityMap
				// leaves text as read.
				if (!isDecimal && !isHex && EntityMap.TryGetValue(name, out replacement))
				{
					text = replacement;
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Reads one token at fvxd, chosen by its first character, and leaves fvxd just past it. Each
	/// branch passes fvxe and fvxf so the token carries the line state at the time of the read. A
	/// character that no branch accepts is handed to bocm.fvzb.
	/// </summary>
	private Token4 ReadToken()
	{
		char first = bocm.fvxb[bocm.fvxd];
		// Each of these seven characters forms a one-character token. Its start is fvxd - 1
		// because the post-increment on the next line has already moved past it.
		if (first == '<' || first == '>' || first == '/' || first == ':' || first == '=' || first == '{' || first == '}')
		{
			char punctuator = bocm.fvxb[bocm.fvxd++];
			return Token4.CreateIdentifier(punctuator.ToString(), bocm.fvxd - 1, bocm.fvxd, bocm.fvxe, bocm.fvxf);
		}
		// A quoted value ends only at the same quote character that opened it, so the other quote
		// kind may appear inside. There is no backslash escape, and a value with no closing quote
		// reads to the end of input.
		if (first == '"' || first == '\'')
		{
			int start = bocm.fvxd;
			char quote = bocm.fvxb[bocm.fvxd++];
			string value = string.Empty;
			while (!bocm.fvxu())
			{
				char current = bocm.fvxb[bocm.fvxd++];
				if (current == quote)
				{
					break;
				}
				// References are decoded while reading, with the quote as terminator, so a
				// reference cut off by the closing quote is kept as literal text and the quote
				// still ends the value.
				if (current == '&')
				{
					value += DecodeEntity(quote);
				}
				else
				{
					value += current.ToString();
				}
			}
			// start points at the opening quote and fvxd is past the closing one, so the span
			// covers both quotes while value holds neither.
			return Token4.CreateString(value, default(QuoteKind), start, bocm.fvxd, bocm.fvxe, bocm.fvxf);
		}
		if (first == '.')
		{
			// Reads two characters ahead. A position past the end of the buffer reads as '\0', so
			// a '.' near the end forms a single-dot token.
			char second = bocm.fvxd + 1 < bocm.fvxb.Length ? bocm.fvxb[bocm.fvxd + 1] : '\0';
			char third = bocm.fvxd + 2 < bocm.fvxb.Length ? bocm.fvxb[bocm.fvxd + 2] : '\0';
			string text = second == '.' && third == '.' ? StringDecoder2.GetString(1581071795) : StringDecoder2.GetString(1580704052);
			int start = bocm.fvxd;
			// Advancing by the chosen string's length keeps the end offset in step with whichever
			// text was picked.
			bocm.fvxd += text.Length;
			return Token4.CreateIdentifier(text, start, bocm.fvxd, bocm.fvxe, bocm.fvxf);
		}
		// The template token has equal start and end, and fvxd is not advanced, so the backtick
		// itself stays in the buffer.
		if (first == '`')
		{
			return Token4.CreateTemplate(null, string.Empty, false, false, ' ', bocm.fvxd, bocm.fvxd, bocm.fvxe, bocm.fvxf);
		}
		// A name's first character must pass IsRegularChar, and a backslash is rejected both there
		// and in the loop below.
		if (CharClassifier2.IsRegularChar(first) && first != '\\')
		{
			int start = bocm.fvxd;
			bocm.fvxd++;
			while (!bocm.fvxu())
			{
				char current = bocm.fvxb[bocm.fvxd];
				// The '-' test is separate from IsDelimiterChar, so a hyphen continues a name
				// whatever that classifier says about it.
				if ((CharClassifier2.IsDelimiterChar(current) && current != '\\') || current == '-')
				{
					bocm.fvxd++;
				}
				else
				{
					break;
				}
			}
			// The characters from start to fvxd pass through dpnr and then dpnx, which also
			// receives fvxj by reference, before CreateLabel builds the token.
			return LuxFactory.CreateLabel(StringHelper.dpnx(StringHelper.dpnr(bocm.fvxb, start, bocm.fvxd), ref bocm.fvxj), start, bocm.fvxd, bocm.fvxe, bocm.fvxf);
		}
		return bocm.fvzb();
	}

	/// <summary>
	/// Builds the entry appended to boco. When GetAttributeKind returns a non-default kind, the
	/// entry comes from bodb with that kind wrapped in an ExtensionPackage; otherwise it comes from
	/// bodc.
	/// </summary>
	private NamedValue6 CreateTokenEntry(Token4 token)
	{
		TokenKind kind = LuxFactory.GetAttributeKind(token);
		if (kind != default(TokenKind))
		{
			return bodb(token.dnsy, token.End, new ExtensionPackage(kind, boda(token)));
		}
		return bodc(token);
	}

	/// <summary>
	/// Commits to one token. bocf is taken after bocz and just before ReadToken, which is the point
	/// ResetToTokenStart rewinds to, and the entry appended here is the one RewindAndExpectClose
	/// removes again.
	/// </summary>
	private Token4 NextToken()
	{
		bocz();
		bocf = bocm.fvzc();
		Token4 token = ReadToken();
		// bocg is taken after the read, so bocf and bocg bracket the token just returned.
		bocg = bocm.fvzc();
		if (boco != null)
		{
			boco.Add(CreateTokenEntry(token));
		}
		return token;
	}

	/// <summary>
	/// Reads markup text up to the next '{' or '&lt;', which stays unread, or to the end of input.
	/// Unlike quoted values, no references are decoded here. Unlike NextToken, no bocz step runs
	/// first, so the text starts exactly at the cursor.
	/// </summary>
	private Token4 ReadText()
	{
		bocf = bocm.fvzc();
		int start = bocm.fvxd;
		string text = string.Empty;
		while (!bocm.fvxu())
		{
			char current = bocm.fvxb[bocm.fvxd];
			if (current == '{' || current == '<')
			{
				break;
			}
			bocm.fvxd++;
			text += current.ToString();
			if (CharClassifier2.IsNewLine(current))
			{
				bocm.fvxe++;
				// A CR LF pair counts as one line break. The character after the CR is read only
				// when input remains.
				if (current == '\r' && !bocm.fvxu() && bocm.fvxb[bocm.fvxd] == '\n')
				{
					// The LF is skipped without being appended, so text holds only the CR for that
					// pair.
					bocm.fvxd++;
				}
				// Moving fvxf to the index after the break makes GetPosition offsets on the new
				// line start at 0.
				bocm.fvxf = bocm.fvxd;
			}
		}
		bocg = bocm.fvzc();
		Token4 token = LuxFactory.CreateIdentifier(text, start, bocm.fvxd, bocm.fvxe, bocm.fvxf);
		// Empty text is still returned as a token with equal start and end, but it adds no entry
		// to boco.
		if (text.Length > 0 && boco != null)
		{
			boco.Add(CreateTokenEntry(token));
		}
		return token;
	}

	/// <summary>
	/// Looks ahead without committing: the state saved by fvxs is handed back to fvxt after the
	/// read, and bocf, bocg and boco are untouched, so repeated peeks see the same token. fvyb runs
	/// before the read where NextToken runs bocz.
	/// </summary>
	private Token4 PeekToken()
	{
		ValueSlot state = bocm.fvxs();
		bocm.fvyb();
		Token4 token = ReadToken();
		bocm.fvxt(state);
		return token;
	}

	/// <summary>
	/// Consumes the next token and reports it through the inherited boiu when it is not a
	/// punctuator or carries a different string value. The boco entry is appended before this
	/// check. A punctuator with a null value passes here, whereas IsNext rejects it.
	/// </summary>
	private void Expect(string expected)
	{
		Token4 token = NextToken();
		string value = token.GetValue() as string;
		if (token.Kind != TokenKind4.Punctuator || (value != null && value != expected))
		{
			base.boiu(token, null);
		}
	}

	/// <summary>
	/// Peeks only, so callers can test several strings in a row at the same position; a
	/// non-punctuator or a null value gives false.
	/// </summary>
	private bool IsNext(string expected)
	{
		Token4 token = PeekToken();
		string value = token.GetValue() as string;
		if (token.Kind != TokenKind4.Punctuator || value == null)
		{
			return false;
		}
		return value == expected;
	}

	/// <summary>
	/// Chooses a child by the peeked token. The string that also opens a spread attribute in
	/// ParseAttributes starts an expression container, the string ParseElement tests with bodm
	/// starts a nested element, and anything else is read as text.
	/// </summary>
	private ListBackedPropertyHost ParseChildNode()
	{
		if (IsNext(StringDecoder2.GetString(1580711842)))
		{
			return ParseExpressionContainer();
		}
		if (IsNext(StringDecoder2.GetString(1580706448)))
		{
			return ParseElementCore();
		}
		return ParseTextNode();
	}

	/// <summary>
	/// Collects attributes until one of two StringDecoder2 strings is peeked. The same string that
	/// starts an expression container in ParseChildNode starts a spread attribute here; any other
	/// token starts a plain attribute. If a closing string comes first, the result is empty.
	/// </summary>
	private ReadOnlyArray<ProcessorBase> ParseAttributes()
	{
		List<ProcessorBase> attributes = new List<ProcessorBase>();
		// Both tests only peek, so the closing token is never consumed here and is left for the
		// caller.
		while (!IsNext(StringDecoder2.GetString(1580711127)) && !IsNext(StringDecoder2.GetString(1580706472)))
		{
			ProcessorBase attribute;
			if (IsNext(StringDecoder2.GetString(1580711842)))
			{
				attribute = ParseSpreadAttribute();
			}
			else
			{
				attribute = ParseAttribute();
			}
			attributes.Add(attribute);
		}
		return new ReadOnlyArray<ProcessorBase>(attributes);
	}

	/// <summary>
	/// Parses an element starting at bocf. The last boco entry is dropped and the cursor is set
	/// back to bocf before ParseElementCore runs, so the token read from bocf is recorded only by
	/// that new read. AdvanceToken runs once the element is complete.
	/// </summary>
	private ElementNode3 ParseElementFromLookahead()
	{
		if (boco != null)
		{
			boco.RemoveAt(boco.Count - 1);
		}
		ResetToTokenStart();
		ElementNode3 element = ParseElementCore();
		AdvanceToken();
		return element;
	}

	/// <summary>
	/// Builds the text form of an element name by recursion. An identifier gives its own name, a
	/// namespaced name joins its two parts with one StringDecoder2 separator, and a member
	/// expression joins the parts from alag and alai with another. Other kinds give null; as a
	/// nested part, string concatenation turns that null into an empty string, so only an
	/// unsupported top-level node yields null.
	/// </summary>
	private static string GetElementName(ProcessorBase node)
	{
		switch (node.GetConfig())
		{
			case JsxNodeKind.Identifier:
				return ((IdentifierNode)node).GetName();
			case JsxNodeKind.NamespacedName:
				NodePair4 pair = (NodePair4)node;
				return GetElementName(pair.Start()) + StringDecoder2.GetString(1580706436) + GetElementName(pair.End());
			case JsxNodeKind.MemberExpression:
				AssignmentNode member = (AssignmentNode)node;
				return GetElementName(member.alag()) + StringDecoder2.GetString(1580704052) + GetElementName(member.alai());
			default:
				return null;
		}
	}

	/// <summary>
	/// Holds an element whose opening part is still being assembled. Only Current can be reassigned
	/// after construction; Attributes is a readonly reference, but items can still be added to the
	/// list it points to.
	/// </summary>
	private sealed class PendingElement
	{
		public readonly Coordinate3 Start;
		public readonly ProcessorBase Name;
		public ProcessorBase Current;
		public readonly List<ProcessorBase> Attributes;

		public PendingElement(Coordinate3 start, ProcessorBase name, ProcessorBase current, List<ProcessorBase> attributes)
		{
			Start = start;
			Name = name;
			Current = current;
			Attributes = attributes;
		}
	}
}
