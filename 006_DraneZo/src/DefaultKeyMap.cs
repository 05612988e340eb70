/*
 * Builds a default key map when the object is constructed. The constructor first passes a long
 * fixed list of string pairs to bwei, each string fetched from StringTable3.evnc by an integer
 * index. It then walks the codes 32 through 255 and passes each code that bwec does not yet
 * contain to an integer overload of bwei, always with the same fixed string. Both phases work on
 * members inherited from KeyMapBase. The explicit list must run before the loop, because the
 * loop's skip test reads whatever bwec holds at the moment the loop starts.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo.Drawing;
using DraneZo.Forms;
using DraneZo.Text;

/// <summary>
/// Declares no fields of its own, so all of its content is set up by the constructor in members
/// inherited from KeyMapBase. Because the class is sealed, no subclass can extend or reorder that
/// setup.
/// </summary>
internal sealed class DefaultKeyMap : KeyMapBase
{
	/// <summary>
	/// Runs two phases in a fixed order: the explicit pairs, then the gap-filling loop. The file
	/// records only the integer indexes. The strings themselves are reached through
	/// StringTable3.evnc, so changing an entry here means changing one of its two indexes, or
	/// adding or removing a whole call.
	/// </summary>
	public DefaultKeyMap()
	{
		// Each call hands two looked-up strings to the two-string overload of bwei. bwei receives
		// the calls in source order. That order matters wherever several calls share a first
		// index, as they do further down, and wherever the loop at the end depends on what earlier
		// calls left in bwec.
		bwei(StringTable3.evnc(561365922), StringTable3.evnc(561395850));
		bwei(StringTable3.evnc(561366388), StringTable3.evnc(561282846));
		bwei(StringTable3.evnc(561366628), StringTable3.evnc(561267026));
		bwei(StringTable3.evnc(561366226), StringTable3.evnc(561266977));
		bwei(StringTable3.evnc(561419735), StringTable3.evnc(561266995));
		bwei(StringTable3.evnc(561419725), StringTable3.evnc(561266947));
		bwei(StringTable3.evnc(561366764), StringTable3.evnc(561266966));
		bwei(StringTable3.evnc(561366310), StringTable3.evnc(561267178));
		bwei(StringTable3.evnc(561365902), StringTable3.evnc(561395779));
		bwei(StringTable3.evnc(561365888), StringTable3.evnc(561281989));
		bwei(StringTable3.evnc(561366302), StringTable3.evnc(561267193));
		bwei(StringTable3.evnc(561421441), StringTable3.evnc(561385910));
		bwei(StringTable3.evnc(561365914), StringTable3.evnc(561282013));
		bwei(StringTable3.evnc(561994532), StringTable3.evnc(561267150));
		bwei(StringTable3.evnc(561419648), StringTable3.evnc(561267165));
		bwei(StringTable3.evnc(561366316), StringTable3.evnc(561267119));
		bwei(StringTable3.evnc(561366276), StringTable3.evnc(561267135));
		bwei(StringTable3.evnc(561419889), StringTable3.evnc(561266734));
		bwei(StringTable3.evnc(561994758), StringTable3.evnc(561251550));
		bwei(StringTable3.evnc(561366124), StringTable3.evnc(561282005));
		bwei(StringTable3.evnc(561366118), StringTable3.evnc(561281965));
		bwei(StringTable3.evnc(561366136), StringTable3.evnc(561281957));
		bwei(StringTable3.evnc(561366130), StringTable3.evnc(561395600));
		bwei(StringTable3.evnc(561366614), StringTable3.evnc(561267122));
		bwei(StringTable3.evnc(561419887), StringTable3.evnc(561267073));
		bwei(StringTable3.evnc(561366362), StringTable3.evnc(561267091));
		bwei(StringTable3.evnc(561994776), StringTable3.evnc(561267299));
		bwei(StringTable3.evnc(561417898), StringTable3.evnc(561281981));
		bwei(StringTable3.evnc(561366084), StringTable3.evnc(561281973));
		bwei(StringTable3.evnc(561366110), StringTable3.evnc(561281933));
		// Index 561469303 is the first argument here and again in twelve later calls, each with a
		// different second index. The result for it therefore depends on how bwei handles a first
		// argument it has already received, and moving any of those thirteen calls relative to the
		// others could change the outcome.
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561283043));
		bwei(StringTable3.evnc(561366058), StringTable3.evnc(561281925));
		bwei(StringTable3.evnc(561418485), StringTable3.evnc(561281949));
		bwei(StringTable3.evnc(561994858), StringTable3.evnc(561267318));
		bwei(StringTable3.evnc(561366076), StringTable3.evnc(561281941));
		bwei(StringTable3.evnc(561419061), StringTable3.evnc(561283013));
		bwei(StringTable3.evnc(561994906), StringTable3.evnc(561267269));
		bwei(StringTable3.evnc(561419809), StringTable3.evnc(561267288));
		bwei(StringTable3.evnc(561994654), StringTable3.evnc(561267242));
		bwei(StringTable3.evnc(561994880), StringTable3.evnc(561267258));
		bwei(StringTable3.evnc(561994680), StringTable3.evnc(561283062));
		bwei(StringTable3.evnc(561995116), StringTable3.evnc(561267209));
		bwei(StringTable3.evnc(561418460), StringTable3.evnc(561395787));
		bwei(StringTable3.evnc(561366024), StringTable3.evnc(561282157));
		bwei(StringTable3.evnc(561366018), StringTable3.evnc(561433145));
		bwei(StringTable3.evnc(561366036), StringTable3.evnc(561282149));
		bwei(StringTable3.evnc(561419096), StringTable3.evnc(561267228));
		bwei(StringTable3.evnc(561418405), StringTable3.evnc(561282173));
		bwei(StringTable3.evnc(561419930), StringTable3.evnc(561266689));
		bwei(StringTable3.evnc(561366254), StringTable3.evnc(561282165));
		bwei(StringTable3.evnc(561420026), StringTable3.evnc(561267219));
		bwei(StringTable3.evnc(561994798), StringTable3.evnc(561267430));
		bwei(StringTable3.evnc(561419940), StringTable3.evnc(561267440));
		bwei(StringTable3.evnc(561994972), StringTable3.evnc(561267392));
		bwei(StringTable3.evnc(561366240), StringTable3.evnc(561282125));
		bwei(StringTable3.evnc(561366266), StringTable3.evnc(561282117));
		bwei(StringTable3.evnc(561366220), StringTable3.evnc(561282141));
		bwei(StringTable3.evnc(561366214), StringTable3.evnc(561282133));
		bwei(StringTable3.evnc(561994640), StringTable3.evnc(561267415));
		bwei(StringTable3.evnc(561994668), StringTable3.evnc(561267370));
		bwei(StringTable3.evnc(561418382), StringTable3.evnc(561282093));
		bwei(StringTable3.evnc(561994558), StringTable3.evnc(561267386));
		bwei(StringTable3.evnc(561366232), StringTable3.evnc(561282290));
		bwei(StringTable3.evnc(561365940), StringTable3.evnc(561267337));
		bwei(StringTable3.evnc(561994784), StringTable3.evnc(561267356));
		bwei(StringTable3.evnc(561366664), StringTable3.evnc(561282733));
		bwei(StringTable3.evnc(561420103), StringTable3.evnc(561267566));
		bwei(StringTable3.evnc(561994836), StringTable3.evnc(561455069));
		bwei(StringTable3.evnc(561420157), StringTable3.evnc(561267582));
		bwei(StringTable3.evnc(561366206), StringTable3.evnc(561281549));
		bwei(StringTable3.evnc(561994824), StringTable3.evnc(561267533));
		bwei(StringTable3.evnc(561418607), StringTable3.evnc(561282064));
		bwei(StringTable3.evnc(561366192), StringTable3.evnc(561282413));
		bwei(StringTable3.evnc(561417922), StringTable3.evnc(561281743));
		bwei(StringTable3.evnc(561418279), StringTable3.evnc(561282034));
		bwei(StringTable3.evnc(561366750), StringTable3.evnc(561267521));
		bwei(StringTable3.evnc(561366154), StringTable3.evnc(561413011));
		bwei(StringTable3.evnc(561366172), StringTable3.evnc(561282103));
		bwei(StringTable3.evnc(561418635), StringTable3.evnc(561438996));
		bwei(StringTable3.evnc(561366166), StringTable3.evnc(561282226));
		bwei(StringTable3.evnc(561421218), StringTable3.evnc(561282178));
		bwei(StringTable3.evnc(561366376), StringTable3.evnc(561282085));
		bwei(StringTable3.evnc(561366370), StringTable3.evnc(561282055));
		// This is another call with the repeated first index 561469303, this time paired with
		// second index 561282715.
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561282715));
		bwei(StringTable3.evnc(561419497), StringTable3.evnc(561266939));
		// Second index 561282639 is the same index the fallback loop passes for every code it
		// fills. This explicit pair therefore shares its second argument with all of the loop's
		// entries.
		bwei(StringTable3.evnc(561994728), StringTable3.evnc(561282639));
		bwei(StringTable3.evnc(561366336), StringTable3.evnc(561434477));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561282871));
		bwei(StringTable3.evnc(561994764), StringTable3.evnc(561267540));
		bwei(StringTable3.evnc(561425806), StringTable3.evnc(561282881));
		bwei(StringTable3.evnc(561419265), StringTable3.evnc(561282383));
		bwei(StringTable3.evnc(561994572), StringTable3.evnc(561282721));
		bwei(StringTable3.evnc(561418182), StringTable3.evnc(561281826));
		bwei(StringTable3.evnc(561366328), StringTable3.evnc(561281745));
		bwei(StringTable3.evnc(561366820), StringTable3.evnc(561267010));
		bwei(StringTable3.evnc(561366406), StringTable3.evnc(561282319));
		bwei(StringTable3.evnc(561472298), StringTable3.evnc(561282250));
		bwei(StringTable3.evnc(561994954), StringTable3.evnc(561282445));
		bwei(StringTable3.evnc(561994592), StringTable3.evnc(561282432));
		bwei(StringTable3.evnc(561419627), StringTable3.evnc(561266891));
		bwei(StringTable3.evnc(561419510), StringTable3.evnc(561282943));
		bwei(StringTable3.evnc(561994876), StringTable3.evnc(561266916));
		bwei(StringTable3.evnc(561417742), StringTable3.evnc(561281576));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561282927));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561282985));
		bwei(StringTable3.evnc(561366506), StringTable3.evnc(561282242));
		bwei(StringTable3.evnc(561366070), StringTable3.evnc(561267493));
		bwei(StringTable3.evnc(561420087), StringTable3.evnc(561267512));
		bwei(StringTable3.evnc(561366736), StringTable3.evnc(561267466));
		bwei(StringTable3.evnc(561366096), StringTable3.evnc(561267482));
		bwei(StringTable3.evnc(561418239), StringTable3.evnc(561281877));
		bwei(StringTable3.evnc(561994992), StringTable3.evnc(561282797));
		bwei(StringTable3.evnc(561994740), StringTable3.evnc(561282827));
		bwei(StringTable3.evnc(561419177), StringTable3.evnc(561282494));
		bwei(StringTable3.evnc(561366472), StringTable3.evnc(561281819));
		bwei(StringTable3.evnc(561420263), StringTable3.evnc(561267055));
		bwei(StringTable3.evnc(561366466), StringTable3.evnc(561281653));
		bwei(StringTable3.evnc(561366484), StringTable3.evnc(561282428));
		bwei(StringTable3.evnc(561366446), StringTable3.evnc(561282266));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561412899));
		bwei(StringTable3.evnc(561366458), StringTable3.evnc(561281914));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561412894));
		bwei(StringTable3.evnc(561418886), StringTable3.evnc(561282360));
		bwei(StringTable3.evnc(561418070), StringTable3.evnc(561281889));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561282385));
		bwei(StringTable3.evnc(561366424), StringTable3.evnc(561408528));
		bwei(StringTable3.evnc(561994818), StringTable3.evnc(561282971));
		bwei(StringTable3.evnc(561418566), StringTable3.evnc(561282777));
		bwei(StringTable3.evnc(561418125), StringTable3.evnc(561282031));
		bwei(StringTable3.evnc(561366654), StringTable3.evnc(561282555));
		bwei(StringTable3.evnc(561366640), StringTable3.evnc(561282566));
		bwei(StringTable3.evnc(561994566), StringTable3.evnc(561282503));
		bwei(StringTable3.evnc(561419161), StringTable3.evnc(561282515));
		bwei(StringTable3.evnc(561366620), StringTable3.evnc(561388333));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561282903));
		// Second index 561440735 is used again in the last explicit call, with a different first
		// index. Two separate first arguments here end up paired with the same second string.
		bwei(StringTable3.evnc(561366568), StringTable3.evnc(561440735));
		bwei(StringTable3.evnc(561366562), StringTable3.evnc(561440841));
		bwei(StringTable3.evnc(561994980), StringTable3.evnc(561267689));
		bwei(StringTable3.evnc(561420061), StringTable3.evnc(561267708));
		bwei(StringTable3.evnc(561995006), StringTable3.evnc(561267662));
		bwei(StringTable3.evnc(561994770), StringTable3.evnc(561267678));
		bwei(StringTable3.evnc(561418555), StringTable3.evnc(561282258));
		bwei(StringTable3.evnc(561366580), StringTable3.evnc(561412230));
		bwei(StringTable3.evnc(561366542), StringTable3.evnc(561434261));
		bwei(StringTable3.evnc(561418148), StringTable3.evnc(561281798));
		bwei(StringTable3.evnc(561419476), StringTable3.evnc(561266804));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561283006));
		bwei(StringTable3.evnc(561366554), StringTable3.evnc(561413227));
		bwei(StringTable3.evnc(561366412), StringTable3.evnc(561282692));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561266843));
		bwei(StringTable3.evnc(561994894), StringTable3.evnc(561266759));
		bwei(StringTable3.evnc(561994810), StringTable3.evnc(561267041));
		bwei(StringTable3.evnc(561418497), StringTable3.evnc(561413242));
		bwei(StringTable3.evnc(561366758), StringTable3.evnc(561281833));
		bwei(StringTable3.evnc(561366180), StringTable3.evnc(561267629));
		bwei(StringTable3.evnc(561366776), StringTable3.evnc(561281625));
		bwei(StringTable3.evnc(561366770), StringTable3.evnc(561386135));
		bwei(StringTable3.evnc(561994584), StringTable3.evnc(561267616));
		bwei(StringTable3.evnc(561420249), StringTable3.evnc(561267639));
		bwei(StringTable3.evnc(561994870), StringTable3.evnc(561267585));
		bwei(StringTable3.evnc(561419322), StringTable3.evnc(561282944));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561282848));
		bwei(StringTable3.evnc(561994702), StringTable3.evnc(561267601));
		bwei(StringTable3.evnc(561366724), StringTable3.evnc(561281665));
		bwei(StringTable3.evnc(561422006), StringTable3.evnc(561266720));
		bwei(StringTable3.evnc(561366524), StringTable3.evnc(561266709));
		bwei(StringTable3.evnc(561366860), StringTable3.evnc(561266794));
		bwei(StringTable3.evnc(561366854), StringTable3.evnc(561282833));
		bwei(StringTable3.evnc(561366872), StringTable3.evnc(561283036));
		bwei(StringTable3.evnc(561366528), StringTable3.evnc(561282957));
		bwei(StringTable3.evnc(561366288), StringTable3.evnc(561267812));
		bwei(StringTable3.evnc(561366716), StringTable3.evnc(561386700));
		bwei(StringTable3.evnc(561419633), StringTable3.evnc(561282687));
		bwei(StringTable3.evnc(561417979), StringTable3.evnc(561281772));
		bwei(StringTable3.evnc(561417605), StringTable3.evnc(561281788));
		bwei(StringTable3.evnc(561366710), StringTable3.evnc(561281599));
		bwei(StringTable3.evnc(561417906), StringTable3.evnc(561281701));
		bwei(StringTable3.evnc(561366350), StringTable3.evnc(561282448));
		bwei(StringTable3.evnc(561994618), StringTable3.evnc(561282786));
		bwei(StringTable3.evnc(561366658), StringTable3.evnc(561281756));
		bwei(StringTable3.evnc(561366518), StringTable3.evnc(561263090));
		bwei(StringTable3.evnc(561366676), StringTable3.evnc(561282218));
		bwei(StringTable3.evnc(561366894), StringTable3.evnc(561282045));
		bwei(StringTable3.evnc(561366880), StringTable3.evnc(561282764));
		bwei(StringTable3.evnc(561366906), StringTable3.evnc(561281608));
		bwei(StringTable3.evnc(561418081), StringTable3.evnc(561282601));
		bwei(StringTable3.evnc(561994722), StringTable3.evnc(561282542));
		bwei(StringTable3.evnc(561994518), StringTable3.evnc(561282618));
		bwei(StringTable3.evnc(561994506), StringTable3.evnc(561282274));
		bwei(StringTable3.evnc(561419215), StringTable3.evnc(561281565));
		bwei(StringTable3.evnc(561994628), StringTable3.evnc(561282626));
		bwei(StringTable3.evnc(561366866), StringTable3.evnc(561282332));
		bwei(StringTable3.evnc(561418720), StringTable3.evnc(561386117));
		bwei(StringTable3.evnc(561366432), StringTable3.evnc(561266824));
		bwei(StringTable3.evnc(561469303), StringTable3.evnc(561282892));
		bwei(StringTable3.evnc(561366846), StringTable3.evnc(561282210));
		bwei(StringTable3.evnc(561419185), StringTable3.evnc(561267835));
		bwei(StringTable3.evnc(561366832), StringTable3.evnc(561386669));
		bwei(StringTable3.evnc(561366794), StringTable3.evnc(561281846));
		bwei(StringTable3.evnc(561366812), StringTable3.evnc(561281857));
		bwei(StringTable3.evnc(561366806), StringTable3.evnc(561281871));
		bwei(StringTable3.evnc(561367016), StringTable3.evnc(561281720));
		bwei(StringTable3.evnc(561367010), StringTable3.evnc(561282368));
		bwei(StringTable3.evnc(561367028), StringTable3.evnc(561389259));
		bwei(StringTable3.evnc(561420409), StringTable3.evnc(561266910));
		bwei(StringTable3.evnc(561366990), StringTable3.evnc(561281901));
		bwei(StringTable3.evnc(561419572), StringTable3.evnc(561266898));
		bwei(StringTable3.evnc(561366322), StringTable3.evnc(561267062));
		bwei(StringTable3.evnc(561994688), StringTable3.evnc(561282736));
		bwei(StringTable3.evnc(561419360), StringTable3.evnc(561266782));
		bwei(StringTable3.evnc(561366976), StringTable3.evnc(561281691));
		bwei(StringTable3.evnc(561419121), StringTable3.evnc(561266878));
		bwei(StringTable3.evnc(561367002), StringTable3.evnc(561440907));
		bwei(StringTable3.evnc(561420172), StringTable3.evnc(561267790));
		bwei(StringTable3.evnc(561366418), StringTable3.evnc(561267805));
		bwei(StringTable3.evnc(561994920), StringTable3.evnc(561267759));
		bwei(StringTable3.evnc(561366698), StringTable3.evnc(561267775));
		bwei(StringTable3.evnc(561366956), StringTable3.evnc(561440716));
		bwei(StringTable3.evnc(561418712), StringTable3.evnc(561386317));
		bwei(StringTable3.evnc(561366950), StringTable3.evnc(561387840));
		bwei(StringTable3.evnc(561418659), StringTable3.evnc(561388516));
		bwei(StringTable3.evnc(561366968), StringTable3.evnc(561388531));
		bwei(StringTable3.evnc(561994932), StringTable3.evnc(561267762));
		bwei(StringTable3.evnc(561994966), StringTable3.evnc(561267713));
		bwei(StringTable3.evnc(561366962), StringTable3.evnc(561282342));
		bwei(StringTable3.evnc(561366916), StringTable3.evnc(561282234));
		bwei(StringTable3.evnc(561994714), StringTable3.evnc(561267729));
		bwei(StringTable3.evnc(561418057), StringTable3.evnc(561281676));
		// This call and the next pass different first indexes with the same second index,
		// 561387668. Editing one of them does not affect the other, because each call looks up its
		// own strings.
		bwei(StringTable3.evnc(561994914), StringTable3.evnc(561387668));
		bwei(StringTable3.evnc(561417821), StringTable3.evnc(561387668));
		// This is the last explicit pair. Every call above has already been made when the loop
		// below tests bwec, so whatever these calls leave in bwec decides which codes the loop
		// skips.
		bwei(StringTable3.evnc(561366602), StringTable3.evnc(561440735));
		// The loop covers codes 32 through 255 inclusive, which is 224 values. Codes below 32, and
		// codes from 256 upward, are never touched here and depend only on the explicit list and
		// the base class. For example, if bwec already holds 65 when i reaches 65, nothing is sent
		// for it; if 200 is absent, bwei(200, ...) is called with the fixed string.
		for (int i = 32; i < 256; i++)
		{
			// The ContainsKey test makes the loop fill only gaps: an entry present before the loop
			// is never replaced here. Because each i is tested exactly once, the loop itself calls
			// bwei at most once per code, even if that call adds the code to bwec.
			if (bwec.ContainsKey(i))
			{
				continue;
			}
			// This uses the int overload of bwei and passes the numeric code itself rather than a
			// looked-up string. Every gap gets the same second argument, index 561282639, so all
			// filled codes share one value.
			bwei(i, StringTable3.evnc(561282639));
		}
	}
}
