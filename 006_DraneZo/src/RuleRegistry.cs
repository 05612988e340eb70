/*
 * Keeps two fixed arrays of ErrorFactory instances built in the static constructor. On demand it
 * merges them into a single list with at most one instance per concrete type. GetOrderedRules
 * builds that list on its first call and caches it in a static field. The secondary array is
 * scanned first, so when both arrays hold the same type, the secondary instance is kept and the
 * primary one is dropped.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

internal static class RuleRegistry
{
    static IList<ErrorFactory> orderedRules;
    static ErrorFactory[] primaryRules;
    static ErrorFactory[] secondaryRules;

    static RuleRegistry()
    {
        // Every instance in both arrays is created eagerly here, so all their constructors run the
        // first time RuleRegistry is touched. Several types listed here, such as gmo,
        // PrimitiveValueHandler and jel, also appear in the secondary array, so these primary
        // instances are discarded during the merge.
        ErrorFactory[] rules = new ErrorFactory[] { 
            new gmo(), new tkf(), new jon(), new PrimitiveValueHandler(), new lqe(), new aaor(), new tpd(), new bow(), new lqa(), new ayi(), new ozz(), new vpu(), 
            new sob(), new vpf(), new ewj(), new ulb(), new ypm(), new jor(), new zpa(), new zox(), new qy(), new sow(), new qoy(), new jel(),
            new aakb(), new aaom(), new vhd(), new jze(), new ogi(), new axr(), new jzd(), new pnv(), new evi(), new imy(), new jom(), new vui(), 
            new mxu(), new imx(), new gmn(), new pym(), new xgg(), new gwz(), new qqc(), new vps(), new fec(), new lse(), new sne(), new AlternateValueHandler(), 
            new qlg(), new bnr(), new evk(), new yxs(), new mou(), new bug(), new epx(), new tnd(), new cgz(), new xgw(), new btf(), new bwe(), 
            new gbe(), new vls(), new cvc(), new vlo(), new jaj(), new tkg(), new mmq(), new hqt()
         };
        primaryRules = rules;
        // Order in this array sets the front of the merged list. If a type occurred twice here,
        // only its first occurrence would be kept.
        secondaryRules = new ErrorFactory[] { 
            new tfm(), new noq(), new vdp(), new wiz(), new tif(), new yev(), new mct(), new CssCompositeValue(), new onx(), new tfi(), new cbg(), new nut(), new StandardWriter(), new ceu(), new epw(), new nak(), 
            new qwv(), new sov(), new mt(), new ltu(), new qne(), new zsh(), new ojn(), new orn(), new pdq(), new phr(), new klt(), new zue(), new btg(), new kil(), new fdn(), new GroupedWriter(), new ywt(), new ugv(), 
            new bwj(), new paa(), new isl(), new ogk(), new jop(), new sbd(), new qdj(), new gwy(), new zrr(), new wiy(), new epk(), new qlu(), new lkp(), new als(), new nuy(), new uhi(), new jel(), new tpc(), 
            new pnw(), new qvh(), new hip(), new epu(), new rwy(), new lpx(), new mu(), new puv(), new tpe(), new njd(), new aajz(), new vph(), new buy(), new vws(), new awn(), new qov(), new zay(), new uia(), 
            new aaos(), new nkn(), new ozm(), new pji(), new kne(), new ema(), new mim(), new gez(), new aaom(), new kxb(), new buq(), new aakb(), new qy(), new uic(), new tio(), new lqa(), new ayi(), new vuh(), new buw(), 
            new sob(), new zsi(), new pxj(), new ozz(), new zfw(), new qlh(), new twf(), new sfi(), new vpu(), new iyp(), new ory(), new lqm(), new tim(), new upc(), new isj(), new enz(), new zrs(), new ewi(), new tfl(), 
            new tjr(), new nw(), new izi(), new aaoj(), new alu(), new ayh(), new CssPropertyDefault(), new hy(), new oro(), new tin(), new aaet(), new jai(), new vhe(), new hxm(), new bzc(), new uwz(), new aakq(), new kxa(), new twh(), new DisplayOptionsProvider(), 
            new pxi(), new xqu(), new mov(), new ljd(), new sow(), 
            new axr(), new gic(), new tbr(), new xrn(), new fee(), new mhd(), new uwm(), 
            new mil(), new llu(), new djz(), new pgr(), new imw(), new kms(), new vwr(), new sli(), new lqc(), new rcs(), new qlv(), new aif(), new aaks(), new hfc(), new fyt(), new nal(), new vdq(), new qoy(), new xly(), new axp(), new fhv(), 
            new sj(), new bow(), new tpd(), new ijc(), new fmh(), new yex(), new epv(), new lqf(), new ely(), new aaor(), new lqe(), new ule(), new jon(), new tkf(), new vrt(), new PrimitiveValueHandler(), new gmo(), new spn(), 
            new eny(), new vlp(), new awo(), new phs(), new pvr(), new pvp(), new cev(), new vpt(), new hwu(), new uxi(), new mxs(), new gnk(), new gib(), new vls(), 
            new mow(), new sye(), new pjh(), new onw(), new gbe(), new yew(), new soa(), new cvc(), new put(), new qlf(), new tfh(), new hqt(), new fdl(), new pyl(), 
            new wph(), new ve(), new aaop(), new una(), new cbf(), new ozl(), new yxt(), new qz(), new dtw(), new vmb(), new isk(), new baw(), new tlq(), new zek(), 
            new cet(), new dib(), new uwx(), new cbh(), new erj(), new pck(), new pvs(), new alt(), new iyq(), new yeu(), new cha(), new bxh(), new xgf(), 
            new iyd(), new tfk(), new sfg(), new izk(), new nus(), new pcl(), new bwh(), new PdfFormatDescriptor(), new evh(), new vc(), new hu(), new vrs(), new uww(), 
            new upa(), new mxt(), new evj(), new orz(), new aaok(), new pvu(), new bov(), new jzh(), new ltw(), new ggv()
         };
    }

    public static IList<ErrorFactory> GetOrderedRules()
    {
        // Null means the list has not been built yet. Later calls return the same mutable list
        // object, so any change a caller makes to it is seen by every later caller.
        if (orderedRules == null)
        {
            // Keyed by runtime type rather than by instance, so two separate objects of one class
            // count as duplicates.
            Dictionary<Type, ErrorFactory> dictionary = new Dictionary<Type, ErrorFactory>();
            foreach (ErrorFactory rule in secondaryRules)
            {
                Type item = rule.GetType();
                if (!dictionary.ContainsKey(item))
                {
                    dictionary.Add(item, rule);
                }
            }
            foreach (ErrorFactory rule2 in primaryRules)
            {
                Type type2 = rule2.GetType();
                if (!dictionary.ContainsKey(type2))
                {
                    dictionary.Add(type2, rule2);
                }
            }
            // Result order follows the dictionary's Values enumeration. For a dictionary that only
            // receives Add calls, this is in practice insertion order. For example, secondary [A,
            // B] and primary [B, C] give the secondary A, the secondary B, then the primary C.
            orderedRules = new List<ErrorFactory>(dictionary.Values);
        }
        return orderedRules;
    }
}
