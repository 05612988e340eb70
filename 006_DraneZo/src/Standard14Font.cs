/*
 * Supplies fixed font metrics, a read-only list of elements and an XML configuration element for
 * the wider program. FontMetrics3 builds its metrics once, in its static constructor: names, scale
 * factors, a 256-slot table of character widths and a table of kerning pairs. Every instance
 * shares those tables and reads them through the FontMetricsBase overrides. Each instance adds
 * only its own embeddable flag and its own EncodingEntry, which MapCharacter and HasMappedGlyph
 * use to translate characters. ResourceScope holds a ReadOnlyArray of ElementBase that an
 * ExpressionContext.NodeEnumerator steps through, and MetricsXmlElement reads an XML node and
 * reports a decoded tag name.
 */
using System;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

/// <summary>
/// Font metrics held almost entirely in static fields, so every instance reports the same names,
/// widths and kerning. The static constructor must run before any member returns data, and the C#
/// runtime runs it before the first instance is made or the first static member is read. Callers
/// get widths through GetCharWidth or GetWidths and kerning through GetKerningPairs. Character
/// translation goes through a per-instance EncodingEntry chosen by _encodingName.
/// </summary>
internal sealed class FontMetrics3 : FontMetricsBase {
    /// <summary>
    /// Returned by GetFontName and, through it, by GetDisplayName, so both always give the same
    /// string.
    /// </summary>
    private static string _fontName;
    private static string _familyName;
    /// <summary>
    /// The field is readonly, but the list it points to is not. GetAlternativeFamilies hands out
    /// this same list object, so an item a caller adds or removes is seen by every instance.
    /// </summary>
    private static readonly List<string> _alternativeFamilies;
    /// <summary>
    /// Read by GetEncodingName and also by the instance initializer of _pdfFont, which picks the
    /// EncodingEntry from this name.
    /// </summary>
    private static string _encodingName;
    /// <summary>
    /// Each _widthScale field is read by exactly one ScaleBy method, which multiplies its argument
    /// by the field. ScaleByWidthScaleE(2), for example, returns 2 * 718 = 1436.
    /// </summary>
    private static int _widthScaleE;
    private static int _widthScaleF;
    private static int _widthScaleG;
    /// <summary>
    /// The only negative scale value, set to -207, so ScaleByDescent(10) returns -2070 and any
    /// positive argument gives a negative result.
    /// </summary>
    private static int _descent;

    /// <summary>
    /// Together with _lastChar this bounds the slice of _charWidths that GetWidths copies: codes 32
    /// through 255 inclusive.
    /// </summary>
    private static int _firstChar;

    private static int _lastChar;
    /// <summary>
    /// Used by ScaleByWidthScaleK and ScaleByWidthScaleL. They are set to 500 and 250 in the static
    /// constructor.
    /// </summary>
    private static int _widthScaleK;
    private static int _widthScaleL;

    /// <summary>
    /// Indexed directly by character code. Slots that the static constructor never assigns keep the
    /// default 0; this covers every code below 32 and some codes above it, such as 127. An index
    /// outside 0 to 255 makes GetCharWidth throw IndexOutOfRangeException.
    /// </summary>
    private static readonly int[] _charWidths = new int[256];


    /// <summary>
    /// Outer key is the first code of a pair and inner key the second code; the inner value is the
    /// signed adjustment for that pair. The dictionary is filled once in the static constructor and
    /// shared by all instances.
    /// </summary>
    private static Dictionary<int, Dictionary<int, int>> _kerningPairs;

    /// <summary>
    /// The one piece of per-instance state besides _pdfFont. It is set by the constructor and read
    /// back unchanged by IsEmbeddable.
    /// </summary>
    private bool _isEmbeddable;
    /// <summary>
    /// The field initializer for _charWidths runs before this body, so the array exists when the
    /// width stores below execute. The body then fills names, scales, widths and kerning in one
    /// pass. Everything here is plain assignment or dictionary insertion, so this constructor runs
    /// once per application domain and its results are never rebuilt.
    /// </summary>
    static FontMetrics3()
    {
        // The names come from StringDecoder2 by numeric key, and this class does no further
        // processing on the text.
        _fontName = StringDecoder2.GetString(1580228842);
        _familyName = StringDecoder2.GetString(1579545282);
        // _alternativeFamilies is readonly with no initializer, so the static constructor is the
        // only place it can be assigned; this list ends up with a single entry.
        _alternativeFamilies = new List<string>();
        _alternativeFamilies.Add(StringDecoder2.GetString(1580463081));
        _encodingName = StringDecoder2.GetString(1580230329);
        // The scale values are fixed constants; no method of this class changes them after this
        // point.
        _widthScaleE = 718;
        _widthScaleF = 532;
        _widthScaleG = 718;
        _descent = -207;
        // With _firstChar 32 and _lastChar 255, GetWidths returns 255 - 32 + 1 = 224 entries.
        _firstChar = 32;
        _lastChar = 255;
        _widthScaleK = 500;
        _widthScaleL = 250;
        // The width stores follow no numeric order. Each is a plain array store, so if a code were
        // assigned twice the later store would win. Here code 65 gets 722, so GetCharWidth(65, 10)
        // returns 7220.
        _charWidths[65/*65*/] = 722;
        _charWidths[198/*198*/] = 1000;
        _charWidths[193/*193*/] = 722;
        _charWidths[194/*194*/] = 722;
        _charWidths[196/*196*/] = 722;
        _charWidths[192/*192*/] = 722;
        _charWidths[197/*197*/] = 722;
        _charWidths[195/*195*/] = 722;
        _charWidths[66/*66*/] = 722;
        _charWidths[67/*67*/] = 722;
        _charWidths[199/*199*/] = 722;
        _charWidths[68/*68*/] = 722;
        _charWidths[69/*69*/] = 667;
        _charWidths[201/*201*/] = 667;
        _charWidths[202/*202*/] = 667;
        _charWidths[203/*203*/] = 667;
        _charWidths[200/*200*/] = 667;
        _charWidths[208/*208*/] = 722;
        // Codes above 127 are filled the same way as ASCII codes, and their values come out of
        // GetCharWidth and GetWidths just like any others.
        _charWidths[128/*128*/] = 556;
        _charWidths[70/*70*/] = 611;
        _charWidths[71/*71*/] = 778;
        _charWidths[72/*72*/] = 722;
        _charWidths[73/*73*/] = 278;
        _charWidths[205/*205*/] = 278;
        _charWidths[206/*206*/] = 278;
        _charWidths[207/*207*/] = 278;
        _charWidths[204/*204*/] = 278;
        _charWidths[74/*74*/] = 556;
        _charWidths[75/*75*/] = 722;
        _charWidths[76/*76*/] = 611;
        _charWidths[77/*77*/] = 833;
        _charWidths[78/*78*/] = 722;
        _charWidths[209/*209*/] = 722;
        _charWidths[79/*79*/] = 778;
        _charWidths[140/*140*/] = 1000;
        _charWidths[211/*211*/] = 778;
        _charWidths[212/*212*/] = 778;
        _charWidths[214/*214*/] = 778;
        _charWidths[210/*210*/] = 778;
        _charWidths[216/*216*/] = 778;
        _charWidths[213/*213*/] = 778;
        _charWidths[80/*80*/] = 667;
        _charWidths[81/*81*/] = 778;
        _charWidths[82/*82*/] = 722;
        _charWidths[83/*83*/] = 667;
        _charWidths[138/*138*/] = 667;
        _charWidths[84/*84*/] = 611;
        _charWidths[222/*222*/] = 667;
        _charWidths[85/*85*/] = 722;
        _charWidths[218/*218*/] = 722;
        _charWidths[219/*219*/] = 722;
        _charWidths[220/*220*/] = 722;
        _charWidths[217/*217*/] = 722;
        _charWidths[86/*86*/] = 667;
        _charWidths[87/*87*/] = 944;
        _charWidths[88/*88*/] = 667;
        _charWidths[89/*89*/] = 667;
        _charWidths[221/*221*/] = 667;
        _charWidths[159/*159*/] = 667;
        _charWidths[90/*90*/] = 611;
        _charWidths[142/*142*/] = 611;
        _charWidths[97/*97*/] = 556;
        _charWidths[225/*225*/] = 556;
        _charWidths[226/*226*/] = 556;
        _charWidths[180/*180*/] = 333;
        _charWidths[228/*228*/] = 556;
        _charWidths[230/*230*/] = 889;
        _charWidths[224/*224*/] = 556;
        _charWidths[38/*38*/] = 722;
        _charWidths[229/*229*/] = 556;
        _charWidths[94/*94*/] = 584;
        _charWidths[126/*126*/] = 584;
        _charWidths[42/*42*/] = 389;
        _charWidths[64/*64*/] = 975;
        _charWidths[227/*227*/] = 556;
        _charWidths[98/*98*/] = 611;
        _charWidths[92/*92*/] = 278;
        _charWidths[124/*124*/] = 280;
        _charWidths[123/*123*/] = 389;
        _charWidths[125/*125*/] = 389;
        _charWidths[91/*91*/] = 333;
        _charWidths[93/*93*/] = 333;
        _charWidths[166/*166*/] = 280;
        _charWidths[149/*149*/] = 350;
        _charWidths[99/*99*/] = 556;
        _charWidths[231/*231*/] = 556;
        _charWidths[184/*184*/] = 333;
        _charWidths[162/*162*/] = 556;
        _charWidths[136/*136*/] = 333;
        _charWidths[58/*58*/] = 333;
        _charWidths[44/*44*/] = 278;
        _charWidths[169/*169*/] = 737;
        _charWidths[164/*164*/] = 556;
        _charWidths[100/*100*/] = 611;
        _charWidths[134/*134*/] = 556;
        _charWidths[135/*135*/] = 556;
        _charWidths[176/*176*/] = 400;
        _charWidths[168/*168*/] = 333;
        _charWidths[247/*247*/] = 584;
        _charWidths[36/*36*/] = 556;
        _charWidths[101/*101*/] = 556;
        _charWidths[233/*233*/] = 556;
        _charWidths[234/*234*/] = 556;
        _charWidths[235/*235*/] = 556;
        _charWidths[232/*232*/] = 556;
        _charWidths[56/*56*/] = 556;
        _charWidths[133/*133*/] = 1000;
        _charWidths[151/*151*/] = 1000;
        _charWidths[150/*150*/] = 556;
        _charWidths[61/*61*/] = 584;
        _charWidths[240/*240*/] = 611;
        _charWidths[33/*33*/] = 333;
        _charWidths[161/*161*/] = 333;
        _charWidths[102/*102*/] = 333;
        _charWidths[53/*53*/] = 556;
        _charWidths[131/*131*/] = 556;
        _charWidths[52/*52*/] = 556;
        _charWidths[103/*103*/] = 611;
        _charWidths[223/*223*/] = 611;
        _charWidths[96/*96*/] = 333;
        _charWidths[62/*62*/] = 584;
        _charWidths[171/*171*/] = 556;
        _charWidths[187/*187*/] = 556;
        _charWidths[139/*139*/] = 333;
        _charWidths[155/*155*/] = 333;
        _charWidths[104/*104*/] = 611;
        _charWidths[45/*45*/] = 333;
        _charWidths[105/*105*/] = 278;
        _charWidths[237/*237*/] = 278;
        _charWidths[238/*238*/] = 278;
        _charWidths[239/*239*/] = 278;
        _charWidths[236/*236*/] = 278;
        _charWidths[106/*106*/] = 278;
        _charWidths[107/*107*/] = 556;
        _charWidths[108/*108*/] = 278;
        _charWidths[60/*60*/] = 584;
        _charWidths[172/*172*/] = 584;
        _charWidths[109/*109*/] = 889;
        _charWidths[175/*175*/] = 333;
        _charWidths[181/*181*/] = 611;
        _charWidths[215/*215*/] = 584;
        _charWidths[110/*110*/] = 611;
        _charWidths[57/*57*/] = 556;
        _charWidths[241/*241*/] = 611;
        _charWidths[35/*35*/] = 556;
        _charWidths[111/*111*/] = 611;
        _charWidths[243/*243*/] = 611;
        _charWidths[244/*244*/] = 611;
        _charWidths[246/*246*/] = 611;
        _charWidths[156/*156*/] = 944;
        _charWidths[242/*242*/] = 611;
        _charWidths[49/*49*/] = 556;
        _charWidths[189/*189*/] = 834;
        _charWidths[188/*188*/] = 834;
        _charWidths[185/*185*/] = 333;
        _charWidths[170/*170*/] = 370;
        _charWidths[186/*186*/] = 365;
        _charWidths[248/*248*/] = 611;
        _charWidths[245/*245*/] = 611;
        _charWidths[112/*112*/] = 611;
        _charWidths[182/*182*/] = 556;
        _charWidths[40/*40*/] = 333;
        _charWidths[41/*41*/] = 333;
        _charWidths[37/*37*/] = 889;
        _charWidths[46/*46*/] = 278;
        _charWidths[183/*183*/] = 278;
        _charWidths[137/*137*/] = 1000;
        _charWidths[43/*43*/] = 584;
        _charWidths[177/*177*/] = 584;
        _charWidths[113/*113*/] = 611;
        _charWidths[63/*63*/] = 611;
        _charWidths[191/*191*/] = 611;
        _charWidths[34/*34*/] = 474;
        _charWidths[132/*132*/] = 500;
        _charWidths[147/*147*/] = 500;
        _charWidths[148/*148*/] = 500;
        _charWidths[145/*145*/] = 278;
        _charWidths[146/*146*/] = 278;
        _charWidths[130/*130*/] = 278;
        _charWidths[39/*39*/] = 238;
        _charWidths[114/*114*/] = 389;
        _charWidths[174/*174*/] = 737;
        _charWidths[115/*115*/] = 556;
        _charWidths[154/*154*/] = 556;
        _charWidths[167/*167*/] = 556;
        _charWidths[59/*59*/] = 333;
        _charWidths[55/*55*/] = 556;
        _charWidths[54/*54*/] = 556;
        _charWidths[47/*47*/] = 278;
        // Code 32 is _firstChar, so this 278 becomes element 0 of the array that GetWidths
        // returns.
        _charWidths[32/*32*/] = 278;
        _charWidths[163/*163*/] = 556;
        _charWidths[116/*116*/] = 333;
        _charWidths[254/*254*/] = 611;
        _charWidths[51/*51*/] = 556;
        _charWidths[190/*190*/] = 834;
        _charWidths[179/*179*/] = 333;
        _charWidths[152/*152*/] = 333;
        _charWidths[153/*153*/] = 1000;
        _charWidths[50/*50*/] = 556;
        _charWidths[178/*178*/] = 333;
        _charWidths[117/*117*/] = 611;
        _charWidths[250/*250*/] = 611;
        _charWidths[251/*251*/] = 611;
        _charWidths[252/*252*/] = 611;
        _charWidths[249/*249*/] = 611;
        _charWidths[95/*95*/] = 556;
        _charWidths[118/*118*/] = 556;
        _charWidths[119/*119*/] = 778;
        _charWidths[120/*120*/] = 556;
        _charWidths[121/*121*/] = 556;
        _charWidths[253/*253*/] = 556;
        _charWidths[255/*255*/] = 556;
        _charWidths[165/*165*/] = 556;
        _charWidths[122/*122*/] = 500;
        _charWidths[158/*158*/] = 500;
        _charWidths[48/*48*/] = 556;

        // From here on, each block sets first, makes sure an inner dictionary exists for it, then
        // adds that code's second codes and adjustments. One such block exists for each first
        // code.
        _kerningPairs = new Dictionary<int, Dictionary<int, int>>();

        // Keys are ints, so a char literal is cast to its code: 'k' becomes 107, the same key
        // space used by the numeric keys further down.
        int first = (int)'k';
        Dictionary<int, int> pairs;
        // This reuses an existing inner dictionary when the first code was seen before and creates
        // and registers one otherwise. Because of that, a first code appearing in two blocks would
        // merge into one entry instead of throwing on the outer Add.
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        int second = (int)'o';
        // Dictionary.Add throws ArgumentException on a repeated key. Each second code may
        // therefore appear only once under a given first code, or the static constructor fails and
        // the type becomes unusable.
        pairs.Add(second, -15);
        // The local pairs is overwritten by the out argument of the next TryGetValue, so the later
        // Add calls go to the new first code's dictionary and not to the previous one.
        first = (int)'O';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'A';
        pairs.Add(second, -50);
        second = (int)'W';
        pairs.Add(second, -50);
        second = (int)'Y';
        pairs.Add(second, -70);
        second = (int)'T';
        pairs.Add(second, -40);
        second = (int)'.';
        pairs.Add(second, -40);
        second = (int)'V';
        pairs.Add(second, -50);
        second = (int)'X';
        pairs.Add(second, -50);
        second = (int)',';
        pairs.Add(second, -40);
        first = (int)'h';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'y';
        pairs.Add(second, -20);
        first = (int)'c';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'k';
        pairs.Add(second, -20);
        second = (int)'h';
        pairs.Add(second, -10);
        second = (int)'y';
        pairs.Add(second, -10);
        second = (int)'l';
        pairs.Add(second, -20);
        first = (int)'W';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -60);
        second = (int)'-';
        pairs.Add(second, -40);
        second = (int)'O';
        pairs.Add(second, -20);
        second = (int)':';
        pairs.Add(second, -10);
        second = (int)'a';
        pairs.Add(second, -40);
        second = (int)'A';
        pairs.Add(second, -60);
        second = (int)'u';
        pairs.Add(second, -45);
        second = (int)'y';
        pairs.Add(second, -20);
        second = (int)'.';
        pairs.Add(second, -80);
        second = (int)'e';
        pairs.Add(second, -35);
        second = (int)';';
        pairs.Add(second, -10);
        second = (int)',';
        pairs.Add(second, -80);
        first = (int)'p';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'y';
        pairs.Add(second, -15);
        first = (int)'P';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -40);
        second = (int)'a';
        pairs.Add(second, -30);
        second = (int)'A';
        pairs.Add(second, -100);
        second = (int)'.';
        pairs.Add(second, -120);
        second = (int)'e';
        pairs.Add(second, -30);
        second = (int)',';
        pairs.Add(second, -120);
        first = (int)'V';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -90);
        second = (int)'-';
        pairs.Add(second, -80);
        second = (int)'O';
        pairs.Add(second, -50);
        second = (int)':';
        pairs.Add(second, -40);
        second = (int)'a';
        pairs.Add(second, -60);
        second = (int)'A';
        pairs.Add(second, -80);
        second = (int)'u';
        pairs.Add(second, -60);
        second = (int)'.';
        pairs.Add(second, -120);
        second = (int)'G';
        pairs.Add(second, -50);
        second = (int)'e';
        pairs.Add(second, -50);
        second = (int)';';
        pairs.Add(second, -40);
        second = (int)',';
        pairs.Add(second, -120);
        first = (int)';';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)' ';
        pairs.Add(second, -40);
        first = (int)'v';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -30);
        second = (int)'a';
        pairs.Add(second, -20);
        second = (int)'.';
        pairs.Add(second, -80);
        second = (int)',';
        pairs.Add(second, -80);
        // The space character is a first key too (code 32). Its adjustments apply when a space is
        // followed by the listed codes.
        first = (int)' ';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'W';
        pairs.Add(second, -80);
        // Some second codes are written as numbers rather than char literals. They are stored and
        // looked up exactly like the cast ones.
        second = 147;
        pairs.Add(second, -80);
        second = (int)'Y';
        pairs.Add(second, -120);
        second = (int)'T';
        pairs.Add(second, -100);
        second = 145;
        pairs.Add(second, -60);
        second = (int)'V';
        pairs.Add(second, -80);
        first = (int)'a';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'w';
        pairs.Add(second, -15);
        second = (int)'y';
        pairs.Add(second, -20);
        second = (int)'g';
        pairs.Add(second, -10);
        second = (int)'v';
        pairs.Add(second, -15);
        first = (int)'A';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'O';
        pairs.Add(second, -40);
        second = (int)'w';
        pairs.Add(second, -30);
        second = (int)'W';
        pairs.Add(second, -60);
        second = (int)'C';
        pairs.Add(second, -40);
        second = (int)'Q';
        pairs.Add(second, -40);
        second = (int)'G';
        pairs.Add(second, -50);
        second = (int)'V';
        pairs.Add(second, -80);
        second = (int)'v';
        pairs.Add(second, -40);
        second = (int)'U';
        pairs.Add(second, -50);
        second = (int)'u';
        pairs.Add(second, -30);
        second = (int)'Y';
        pairs.Add(second, -110);
        second = (int)'T';
        pairs.Add(second, -90);
        second = (int)'y';
        pairs.Add(second, -30);
        first = (int)'F';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'a';
        pairs.Add(second, -20);
        second = (int)'A';
        pairs.Add(second, -80);
        second = (int)'.';
        pairs.Add(second, -100);
        second = (int)',';
        pairs.Add(second, -100);
        first = (int)'U';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'A';
        pairs.Add(second, -50);
        second = (int)'.';
        pairs.Add(second, -30);
        second = (int)',';
        pairs.Add(second, -30);
        first = (int)'s';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'w';
        pairs.Add(second, -15);
        first = (int)'o';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'w';
        pairs.Add(second, -15);
        second = (int)'y';
        pairs.Add(second, -20);
        second = (int)'x';
        pairs.Add(second, -30);
        second = (int)'v';
        pairs.Add(second, -20);
        first = (int)'z';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'e';
        // Not every adjustment is negative. The pair 'z' then 'e' stores +10, so a caller that
        // applies the value adds 10 to the spacing for that pair.
        pairs.Add(second, 10);
        first = (int)'d';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'d';
        pairs.Add(second, -10);
        second = (int)'w';
        pairs.Add(second, -15);
        second = (int)'y';
        pairs.Add(second, -15);
        second = (int)'v';
        pairs.Add(second, -15);
        first = (int)'D';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'A';
        pairs.Add(second, -40);
        second = (int)'W';
        pairs.Add(second, -40);
        second = (int)'Y';
        pairs.Add(second, -70);
        second = (int)'.';
        pairs.Add(second, -30);
        second = (int)'V';
        pairs.Add(second, -40);
        second = (int)',';
        pairs.Add(second, -30);
        // A numeric first code gets its own inner dictionary in the same way as a char-literal
        // first code.
        first = 146;
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'d';
        pairs.Add(second, -80);
        second = (int)' ';
        pairs.Add(second, -80);
        second = 146;
        // A code can be paired with itself; here 146 followed by 146 stores -46.
        pairs.Add(second, -46);
        second = (int)'r';
        pairs.Add(second, -40);
        second = (int)'l';
        pairs.Add(second, -20);
        second = (int)'s';
        pairs.Add(second, -60);
        second = (int)'v';
        pairs.Add(second, -20);
        first = (int)'R';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'O';
        pairs.Add(second, -20);
        second = (int)'W';
        pairs.Add(second, -40);
        second = (int)'U';
        pairs.Add(second, -20);
        second = (int)'Y';
        pairs.Add(second, -50);
        second = (int)'T';
        pairs.Add(second, -20);
        second = (int)'V';
        pairs.Add(second, -50);
        first = (int)'K';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -35);
        second = (int)'O';
        pairs.Add(second, -30);
        second = (int)'u';
        pairs.Add(second, -30);
        second = (int)'y';
        pairs.Add(second, -40);
        second = (int)'e';
        pairs.Add(second, -15);
        first = (int)':';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)' ';
        pairs.Add(second, -40);
        first = (int)'w';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -20);
        second = (int)'.';
        pairs.Add(second, -40);
        second = (int)',';
        pairs.Add(second, -40);
        first = (int)'r';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -20);
        second = (int)'d';
        pairs.Add(second, -20);
        second = (int)'-';
        pairs.Add(second, -20);
        second = (int)'c';
        pairs.Add(second, -20);
        second = (int)'t';
        pairs.Add(second, 20);
        second = (int)'y';
        pairs.Add(second, 10);
        second = (int)'.';
        pairs.Add(second, -60);
        second = (int)'g';
        pairs.Add(second, -15);
        second = (int)'q';
        pairs.Add(second, -20);
        second = (int)'s';
        pairs.Add(second, -15);
        second = (int)'v';
        pairs.Add(second, 10);
        second = (int)',';
        pairs.Add(second, -60);
        first = 145;
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = 145;
        pairs.Add(second, -46);
        first = (int)'l';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'w';
        pairs.Add(second, -15);
        second = (int)'y';
        pairs.Add(second, -15);
        first = (int)'g';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'g';
        pairs.Add(second, -10);
        second = (int)'e';
        pairs.Add(second, 10);
        first = (int)'B';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'A';
        pairs.Add(second, -30);
        second = (int)'U';
        pairs.Add(second, -10);
        first = (int)'b';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'u';
        pairs.Add(second, -20);
        second = (int)'y';
        pairs.Add(second, -20);
        second = (int)'l';
        pairs.Add(second, -10);
        second = (int)'v';
        pairs.Add(second, -20);
        first = (int)'L';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = 148;
        pairs.Add(second, -140);
        second = 146;
        pairs.Add(second, -140);
        second = (int)'W';
        pairs.Add(second, -80);
        second = (int)'Y';
        pairs.Add(second, -120);
        second = (int)'y';
        pairs.Add(second, -30);
        second = (int)'T';
        pairs.Add(second, -90);
        second = (int)'V';
        pairs.Add(second, -110);
        first = (int)'Q';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'U';
        pairs.Add(second, -10);
        second = (int)'.';
        pairs.Add(second, 20);
        second = (int)',';
        pairs.Add(second, 20);
        first = (int)',';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = 148;
        pairs.Add(second, -120);
        second = (int)' ';
        pairs.Add(second, -40);
        second = 146;
        pairs.Add(second, -120);
        first = 148;
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)' ';
        pairs.Add(second, -80);
        first = (int)'m';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'u';
        pairs.Add(second, -20);
        second = (int)'y';
        pairs.Add(second, -30);
        first = (int)'f';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = 148;
        pairs.Add(second, 30);
        second = (int)'o';
        pairs.Add(second, -20);
        second = 146;
        pairs.Add(second, 30);
        second = (int)'.';
        pairs.Add(second, -10);
        second = (int)'e';
        pairs.Add(second, -10);
        second = (int)',';
        pairs.Add(second, -10);
        first = (int)'J';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'A';
        pairs.Add(second, -20);
        second = (int)'u';
        pairs.Add(second, -20);
        second = (int)'.';
        pairs.Add(second, -20);
        second = (int)',';
        pairs.Add(second, -20);
        first = (int)'Y';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -100);
        second = (int)'O';
        pairs.Add(second, -70);
        second = (int)':';
        pairs.Add(second, -50);
        second = (int)'a';
        pairs.Add(second, -90);
        second = (int)'A';
        pairs.Add(second, -110);
        second = (int)'u';
        pairs.Add(second, -100);
        second = (int)'.';
        pairs.Add(second, -100);
        second = (int)'e';
        pairs.Add(second, -80);
        second = (int)';';
        pairs.Add(second, -50);
        second = (int)',';
        pairs.Add(second, -100);
        first = (int)'T';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -80);
        second = (int)'O';
        pairs.Add(second, -40);
        second = (int)':';
        pairs.Add(second, -40);
        second = (int)'w';
        pairs.Add(second, -60);
        second = (int)'r';
        pairs.Add(second, -80);
        second = (int)',';
        pairs.Add(second, -80);
        second = (int)';';
        pairs.Add(second, -40);
        second = (int)'-';
        pairs.Add(second, -120);
        second = (int)'A';
        pairs.Add(second, -90);
        second = (int)'a';
        pairs.Add(second, -80);
        second = (int)'u';
        pairs.Add(second, -90);
        second = (int)'y';
        pairs.Add(second, -60);
        second = (int)'.';
        pairs.Add(second, -80);
        second = (int)'e';
        pairs.Add(second, -60);
        first = (int)'y';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'o';
        pairs.Add(second, -25);
        second = (int)'a';
        pairs.Add(second, -30);
        second = (int)'.';
        pairs.Add(second, -80);
        second = (int)'e';
        pairs.Add(second, -10);
        second = (int)',';
        pairs.Add(second, -80);
        first = (int)'.';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = 148;
        pairs.Add(second, -120);
        second = (int)' ';
        pairs.Add(second, -40);
        second = 146;
        pairs.Add(second, -120);
        first = (int)'n';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'u';
        pairs.Add(second, -10);
        second = (int)'y';
        pairs.Add(second, -20);
        second = (int)'v';
        pairs.Add(second, -40);
        first = (int)'x';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'e';
        pairs.Add(second, -10);
        first = (int)'e';
        if (!_kerningPairs.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<int, int>();
            _kerningPairs.Add(first, pairs);
        }

        second = (int)'w';
        pairs.Add(second, -15);
        second = (int)'y';
        pairs.Add(second, -15);
        second = (int)'.';
        pairs.Add(second, 20);
        second = (int)'x';
        pairs.Add(second, -15);
        second = (int)'v';
        pairs.Add(second, -15);
        second = (int)',';
        pairs.Add(second, 10);
    }

    /// <summary>
    /// This is an instance field initializer that reads the static _encodingName. It works because
    /// the static constructor has already run before any constructor body or instance initializer
    /// executes. Each instance calls EncodingEntry.FromName separately and keeps its own result.
    /// </summary>
    private EncodingEntry _pdfFont = EncodingEntry.FromName(_encodingName);
    /// <summary>
    /// Stores only the embeddable flag. All other data is static or comes from the field
    /// initializer above.
    /// </summary>
    public FontMetrics3(bool isEmbeddable)
    {
        _isEmbeddable = isEmbeddable;
    }

    /// <summary>
    /// Returns the static name, the same one that selected _pdfFont.
    /// </summary>
    public override string GetEncodingName()
    {
        return _encodingName;
    }

    public override string GetFontName()
    {
        return _fontName;
    }

    /// <summary>
    /// Delegates to GetFontName, so the display name can differ only if GetFontName changes.
    /// </summary>
    public override string GetDisplayName()
    {
        return GetFontName();
    }

    public override string GetFamilyName()
    {
        return _familyName;
    }

    /// <summary>
    /// Returns the shared list itself, not a copy.
    /// </summary>
    public override List<string> GetAlternativeFamilies()
    {
        return _alternativeFamilies;
    }

    /// <summary>
    /// Returns TypeKind.Horizontal for every instance; no field affects it.
    /// </summary>
    public override TypeKind GetFontType()
    {
        return TypeKind.Horizontal;
    }

    /// <summary>
    /// Plain multiplication with no rounding. In C#'s default unchecked context a product beyond
    /// the int range wraps rather than throwing. The same holds for every ScaleBy method below.
    /// </summary>
    public override int ScaleByWidthScaleG(int k)
    {
        return k * _widthScaleG;
    }

    public override int ScaleByWidthScaleE(int k)
    {
        return k * _widthScaleE;
    }

    /// <summary>
    /// Because _descent is negative, the result's sign is the opposite of k's.
    /// </summary>
    public override int ScaleByDescent(int k)
    {
        return k * _descent;
    }

    public override int ScaleByWidthScaleF(int k)
    {
        return k * _widthScaleF;
    }

    /// <summary>
    /// Not an override, so it is reachable only through a FontMetrics3 reference. GetWidths uses it
    /// together with GetLastChar to size and position its copy.
    /// </summary>
    public int GetFirstChar()
    {
        return _firstChar;
    }

    public int GetLastChar()
    {
        return _lastChar;
    }

    public override int ScaleByWidthScaleL(int k)
    {
        return k * _widthScaleL;
    }

    public override int ScaleByWidthScaleK(int k)
    {
        return k * _widthScaleK;
    }

    /// <summary>
    /// Looks up the width by code and multiplies it by scale. For code 87 and scale 12 this gives
    /// 12 * 944 = 11328. Codes with no assigned width return 0 for any scale, and codes outside 0
    /// to 255 throw IndexOutOfRangeException.
    /// </summary>
    public override int GetCharWidth(int code, int scale)
    {
        return scale * _charWidths[code];
    }

    /// <summary>
    /// Builds a new array on every call, so a caller may change the result without touching the
    /// shared _charWidths table.
    /// </summary>
    public override int[] GetWidths()
    {
        // Length is 255 - 32 + 1 = 224. Array.Copy then starts reading the source at index 32, so
        // element i of the result holds the width of code 32 + i.
        int[] array = new int[GetLastChar() - GetFirstChar() + 1];
        Array.Copy(_charWidths, GetFirstChar(), array, 0, GetLastChar() - GetFirstChar() + 1);
        return array;
    }

    public override bool IsEmbeddable()
    {
        return _isEmbeddable;
    }

    /// <summary>
    /// Hands out the static dictionary itself. Any change a caller makes to it or to an inner
    /// dictionary is seen by every instance and every later caller.
    /// </summary>
    public override Dictionary<int, Dictionary<int, int>> GetKerningPairs()
    {
        return _kerningPairs;
    }

    /// <summary>
    /// Calls Increment first, then asks this instance's EncodingEntry for a translation, where a
    /// result of 0 means no mapping. On that miss it passes the original character to AddGuess and
    /// returns GuessGame.Separator instead of 0.
    /// </summary>
    public override char MapCharacter(char ch)
    {
        Increment();
        // Any non-zero result is returned as-is and skips AddGuess.
        char result = _pdfFont.MapCharacter(ch);
        if (result != 0)
        {
            return result;
        }

        // Reached only when the encoding gave back 0.
        AddGuess(ch);
        return GuessGame.Separator;
    }

    /// <summary>
    /// Uses the same EncodingEntry lookup as MapCharacter but calls neither Increment nor AddGuess.
    /// Comparing with '\0' using &gt; is the same test as != 0, since char is unsigned.
    /// </summary>
    public override bool HasMappedGlyph(char ch)
    {
        return _pdfFont.MapCharacter(ch) > '\0';
    }
}


/// <summary>
/// A node that only carries a ReadOnlyArray of ElementBase and a separate boolean flag. It is built
/// with NodeKind5.Unknown and gives its items to an enumerator through ResolveValue.
/// </summary>
internal sealed class ResourceScope : ListBackedPropertyHost {

    /// <summary>
    /// Set only through SetEmptyFlag from the constructor. The flag is independent of how many
    /// items _items holds.
    /// </summary>
    private bool _isEmpty;

    /// <summary>
    /// Every constructor overwrites this initializer with the items argument, so the array created
    /// here is replaced at once.
    /// </summary>
    private readonly ReadOnlyArray<ElementBase> _items = new ReadOnlyArray<ElementBase>();

    /// <summary>
    /// The flag is stored before the items, and both are taken exactly as given, with no check that
    /// they agree.
    /// </summary>
    public ResourceScope(ReadOnlyArray<ElementBase> items, bool isEmpty) : base(NodeKind5.Unknown)
    {
        SetEmptyFlag(isEmpty);
        _items = items;
    }
    /// <summary>
    /// A shared instance with an empty item array and false passed as the flag, so IsEmptyFlagSet
    /// returns false for it even though GetItems has nothing in it.
    /// </summary>
    public static readonly ResourceScope Empty = new ResourceScope(new ReadOnlyArray<ElementBase>(), false);

    /// <summary>
    /// Returns the constructor's flag; AggressiveInlining asks the JIT to inline this one-field
    /// read.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsEmptyFlagSet()
    {
        return _isEmpty;
    }

    private void SetEmptyFlag(bool isEmpty)
    {
        _isEmpty = isEmpty;
    }

    /// <summary>
    /// Returns the same array reference that was passed to the constructor, not a copy.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<ElementBase> GetItems()
    {
        return _items;
    }

    /// <summary>
    /// The enumerator is passed by ref, so whatever NextFromList does to it remains visible to the
    /// caller after the method returns. The result comes entirely from the enumerator's handling of
    /// this node's items.
    /// </summary>
    internal override ElementBase ResolveValue(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextFromList<ElementBase>(GetItems());
    }

    /// <summary>
    /// Visiting this node always throws NotSupportedException, so any visitor pass that reaches a
    /// ResourceScope stops there.
    /// </summary>
    protected internal override object Accept(NodeVisitor visitor)
    {
        throw new NotSupportedException();
    }
}

/// <summary>
/// A configuration node whose tag name comes from a decoded string. It reads a value from its XML
/// node before deferring to the base class.
/// </summary>
internal sealed class MetricsXmlElement : ConfigNode
{
    /// <summary>
    /// b.GetValue(c) is called before base.ReadXml, so that call always happens first on the same
    /// node. Its return value is not used here.
    /// </summary>
    internal override void ReadXml(XmlContext b, XmlNode c)
    {
        b.GetValue(c);
        base.ReadXml(b, c);
    }

    /// <summary>
    /// Returns a fresh MetricsXmlElement on every call, never this instance or a shared one.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new MetricsXmlElement();
    }

    /// <summary>
    /// Static so the name can be obtained without an instance. GetTagName returns this same value.
    /// </summary>
    internal static string GetElementName()
    {
        return StringDecoder2.GetString(1580918175);
    }

    internal override string GetTagName()
    {
        return GetElementName();
    }
}
