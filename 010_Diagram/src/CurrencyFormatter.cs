/*
 * Formats a double as a currency string using a hashtable that maps each CurrencyCode to a .NET
 * custom numeric format pattern; the constructor fills the table once and FormatCurrency only
 * reads it afterwards. A code found in the table is formatted with its pattern under the invariant
 * culture. The XXX code, and any code with no entry, falls back to the fixed-point "F2" format
 * under the current thread culture. The table is per-instance state, so each new formatter builds
 * its own copy.
 */
using System.Collections;
using System.Globalization;

/// <summary>
/// Defines how we need to format our double value. It is the culture info that can be parsed in visio.
/// </summary>
internal sealed class CurrencyFormatter
{
    /// <summary>
    /// Contains all currency attributes
    /// </summary>
    private Hashtable ccyHash = new Hashtable();

    /// <summary>
    /// Initializes a new instance of the <see cref="CurrencyFormatter"/> class.
    /// </summary>
    public CurrencyFormatter()
    {
        // The table has to be filled before FormatCurrency runs, because that method only looks
        // codes up. Hashtable.Add throws ArgumentException on a duplicate key, so adding any code
        // twice in initializeCurrencyTable makes the constructor fail.
        this.initializeCurrencyTable();
    }

    /// <summary>
    /// Converts a double value to a string based on the CurrencyCode.
    /// </summary>
    /// <param name="d">A double value to convert</param>
    /// <param name="type">A currency code</param>
    /// <returns>A string of the value.</returns>
    public string FormatCurrency(double d, CurrencyCode type)
    {
        // Both branches below overwrite this, so the empty string is never returned.
        string result = string.Empty;
        // Fixed-point with two decimals and no group separators, used when no table pattern
        // applies.
        string pattern = "F2";
        // XXX goes to the F2 branch before the table is looked at. A code that was never added,
        // including a value cast from an undefined enum number, also lands there instead of
        // throwing.
        if (type != CurrencyCode.XXX && this.ccyHash.ContainsKey(type))
        {
            // Every value added in initializeCurrencyTable is a string, so this cast holds for any
            // key found here.
            string ccystr = (string)this.ccyHash[type];
            // The table pattern is the whole custom numeric format, applied with the invariant
            // culture so the decimal separator is a period and grouping separators are commas.
            result = d.ToString(ccystr, CultureInfo.InvariantCulture);
        }
        else
        {
            // The current thread culture decides the decimal separator: 1234.5 gives "1234.50"
            // under en-US and "1234,50" under de-DE. There is no currency symbol and no grouping.
            result = d.ToString(pattern);
        }

        // Never null, since double.ToString returns a string in both branches.
        return result;
    }

    /// <summary>
    /// Initializes the currency types and the number format description.
    /// </summary>
    private void initializeCurrencyTable()
    {
        // Each value is a .NET custom numeric format. Text before the digit placeholders is copied
        // as a literal prefix, "#,##0" adds comma grouping by thousands with at least one integer
        // digit, and ".00" forces exactly two decimals. With a single section, a negative value
        // gets its minus sign in front of the whole result.
        this.ccyHash.Add(CurrencyCode.SYS, "¤");
        this.ccyHash.Add(CurrencyCode.XXX, "XXX 0.00");
        // A space inside the pattern is kept as literal text, so 1234.5 becomes "€ 1,234.50" while
        // the XEU entry without a space gives "€1,234.50".
        this.ccyHash.Add(CurrencyCode.EUR, "€ #,##0.00");
        // Traced through FormatCurrency under the invariant culture, 1234567.891 becomes
        // "$1,234,567.89", 0.5 becomes "$0.50" and -5 becomes "-$5.00".
        this.ccyHash.Add(CurrencyCode.USD, "$#,##0.00");
        this.ccyHash.Add(CurrencyCode.ATS, "öS #,##0.00");
        // Several codes share one pattern: USD, AUD, CAD and CLP all use "$#,##0.00", and DKK,
        // NOK, SEK, EEK and ISK all use "kr#,##0.00". Their formatted strings cannot be told
        // apart.
        this.ccyHash.Add(CurrencyCode.AUD, "$#,##0.00");
        this.ccyHash.Add(CurrencyCode.BEF, "BF #,##0.00");
        this.ccyHash.Add(CurrencyCode.CAD, "$#,##0.00");
        this.ccyHash.Add(CurrencyCode.CHF, "SFr.#,##0.00");
        this.ccyHash.Add(CurrencyCode.CNY, "¥#,##0.00");
        this.ccyHash.Add(CurrencyCode.DEM, "DM #,##0.00");
        this.ccyHash.Add(CurrencyCode.DKK, "kr#,##0.00");
        this.ccyHash.Add(CurrencyCode.ESP, "Pta #,##0.00");
        this.ccyHash.Add(CurrencyCode.FIM, "mk #,##0.00");
        this.ccyHash.Add(CurrencyCode.FRF, "F#,##0.00");
        this.ccyHash.Add(CurrencyCode.GBP, "£#,##0.00");
        this.ccyHash.Add(CurrencyCode.GRD, "Dr#,##0.00");
        this.ccyHash.Add(CurrencyCode.HKD, "HK$#,##0.00");
        this.ccyHash.Add(CurrencyCode.HUF, "Ft #,##0.00");
        this.ccyHash.Add(CurrencyCode.IDR, "Rp #,##0.00");
        this.ccyHash.Add(CurrencyCode.IEP, "I£#,##0.00");
        this.ccyHash.Add(CurrencyCode.ILS, "NIS #,##0.00");
        this.ccyHash.Add(CurrencyCode.ITL, "Lit#,##0.00");
        this.ccyHash.Add(CurrencyCode.JPY, "¥#,##0.00");
        // Symbols outside ASCII, such as ₩ or ₹-style signs, are copied as literal characters. How
        // they appear depends on the font and encoding of whatever later writes the string.
        this.ccyHash.Add(CurrencyCode.KRW, "₩#,##0.00");
        this.ccyHash.Add(CurrencyCode.LUF, "L#,##0.00");
        this.ccyHash.Add(CurrencyCode.MXN, "MEX$#,##0.00");
        this.ccyHash.Add(CurrencyCode.MYR, "RM#,##0.00");
        this.ccyHash.Add(CurrencyCode.NLG, "fl#,##0.00");
        this.ccyHash.Add(CurrencyCode.NOK, "kr#,##0.00");
        this.ccyHash.Add(CurrencyCode.NZD, "NZ$#,##0.00");
        this.ccyHash.Add(CurrencyCode.PHP, "₱#,##0.00");
        this.ccyHash.Add(CurrencyCode.PLZ, "zł#,##0.00");
        this.ccyHash.Add(CurrencyCode.PTE, "Esc#,##0.00");
        this.ccyHash.Add(CurrencyCode.ROL, "lei#,##0.00");
        this.ccyHash.Add(CurrencyCode.RUR, "руб#,##0.00");
        this.ccyHash.Add(CurrencyCode.SEK, "kr#,##0.00");
        this.ccyHash.Add(CurrencyCode.SGD, "S$#,##0.00");
        this.ccyHash.Add(CurrencyCode.THB, "฿#,##0.00");
        this.ccyHash.Add(CurrencyCode.TWD, "NT$#,##0.00");
        this.ccyHash.Add(CurrencyCode.XEU, "€#,##0.00");
        this.ccyHash.Add(CurrencyCode.YUN, "CNĄ#,##0.00");
        this.ccyHash.Add(CurrencyCode.ZAR, "R#,##0.00");
        this.ccyHash.Add(CurrencyCode.ARS, "$-#,##0.00");
        this.ccyHash.Add(CurrencyCode.BMD, "BD$#,##0.00");
        this.ccyHash.Add(CurrencyCode.BOB, "$b#,##0.00");
        this.ccyHash.Add(CurrencyCode.BRR, "BRS #,##0.00");
        this.ccyHash.Add(CurrencyCode.BSD, "B$#,##0.00");
        this.ccyHash.Add(CurrencyCode.CLP, "$#,##0.00");
        this.ccyHash.Add(CurrencyCode.COP, "Col$-#,##0.00");
        this.ccyHash.Add(CurrencyCode.CRC, "₡#,##0.00");
        this.ccyHash.Add(CurrencyCode.CZK, "Kc#,##0.00");
        this.ccyHash.Add(CurrencyCode.DOP, "RD$#,##0.00");
        this.ccyHash.Add(CurrencyCode.ECS, "S/.#,##0.00");
        this.ccyHash.Add(CurrencyCode.EGP, "LE#,##0.00");
        this.ccyHash.Add(CurrencyCode.HNL, "L. #,##0.00");
        this.ccyHash.Add(CurrencyCode.INR, "Rs #,##0.00");
        this.ccyHash.Add(CurrencyCode.JMD, "J$#,##0.00");
        this.ccyHash.Add(CurrencyCode.JOD, "JD#,##0.00");
        this.ccyHash.Add(CurrencyCode.KWD, "KD#,##0.00");
        this.ccyHash.Add(CurrencyCode.MOP, "MOP$#,##0.00");
        this.ccyHash.Add(CurrencyCode.NIO, "C$#,##0.00");
        this.ccyHash.Add(CurrencyCode.PAB, "B#,##0.00");
        this.ccyHash.Add(CurrencyCode.PEN, "S/.#,##0.00");
        this.ccyHash.Add(CurrencyCode.PKR, "Rs #,##0.00");
        this.ccyHash.Add(CurrencyCode.PYG, "₲#,##0.00");
        this.ccyHash.Add(CurrencyCode.SAR, "SRIs #,##0.00");
        this.ccyHash.Add(CurrencyCode.SIT, "SIT#,##0.00");
        this.ccyHash.Add(CurrencyCode.SKK, "Sk#,##0.00");
        this.ccyHash.Add(CurrencyCode.SVC, "¢#,##0.00");
        this.ccyHash.Add(CurrencyCode.TRY, "TL#,##0.00");
        this.ccyHash.Add(CurrencyCode.TTD, "TT$#,##0.00");
        this.ccyHash.Add(CurrencyCode.UYU, "$U#,##0.00");
        this.ccyHash.Add(CurrencyCode.VEB, "Bs#,##0.00");
        this.ccyHash.Add(CurrencyCode.VND, "₫#,##0.00");
        this.ccyHash.Add(CurrencyCode.BRL, "R$#,##0.00");
        this.ccyHash.Add(CurrencyCode.PLN, "z³#,##0.00");
        this.ccyHash.Add(CurrencyCode.RUB, "p#,##0.00");
        this.ccyHash.Add(CurrencyCode.YUM, "Дин#,##0.00");
        this.ccyHash.Add(CurrencyCode.BYB, "БР#,##0.00");
        this.ccyHash.Add(CurrencyCode.UAH, "₴#,##0.00");
        this.ccyHash.Add(CurrencyCode.AFA, "Af#,##0.00");
        this.ccyHash.Add(CurrencyCode.ALL, "L#,##0.00");
        this.ccyHash.Add(CurrencyCode.DZD, "DA#,##0.00");
        this.ccyHash.Add(CurrencyCode.ADP, "AP#,##0.00");
        this.ccyHash.Add(CurrencyCode.AOA, "Kz#,##0.00");
        this.ccyHash.Add(CurrencyCode.XCD, "EC$#,##0.00");
        this.ccyHash.Add(CurrencyCode.AMD, "֏#,##0.00");
        this.ccyHash.Add(CurrencyCode.AWG, "Afl.#,##0.00");
        this.ccyHash.Add(CurrencyCode.AZM, "man#,##0.00");
        this.ccyHash.Add(CurrencyCode.BHD, "BD#,##0.00");
        this.ccyHash.Add(CurrencyCode.BDT, "Tk#,##0.00");
        this.ccyHash.Add(CurrencyCode.BBD, "BD$#,##0.00");
        this.ccyHash.Add(CurrencyCode.BYR, "р.#,##0.00");
        this.ccyHash.Add(CurrencyCode.BZD, "BZ$#,##0.00");
        this.ccyHash.Add(CurrencyCode.XOF, "BCFA#,##0.00");
        this.ccyHash.Add(CurrencyCode.BTN, "Nu#,##0.00");
        this.ccyHash.Add(CurrencyCode.BAM, "KG#,##0.00");
        this.ccyHash.Add(CurrencyCode.BWP, "P#,##0.00");
        this.ccyHash.Add(CurrencyCode.BND, "B$#,##0.00");
        // BGL and BGN map to the same pattern. Keys must still be distinct enum values, because
        // Add rejects a repeated key.
        this.ccyHash.Add(CurrencyCode.BGL, "лв#,##0.00");
        this.ccyHash.Add(CurrencyCode.BGN, "лв#,##0.00");
        this.ccyHash.Add(CurrencyCode.BIF, "FBu#,##0.00");
        this.ccyHash.Add(CurrencyCode.KHR, "CR#,##0.00");
        this.ccyHash.Add(CurrencyCode.XAF, "FCFA#,##0.00");
        this.ccyHash.Add(CurrencyCode.CVE, "CV$#,##0.00");
        this.ccyHash.Add(CurrencyCode.KYD, "KY$#,##0.00");
        this.ccyHash.Add(CurrencyCode.KMF, "CF#,##0.00");
        this.ccyHash.Add(CurrencyCode.CDF, "CF#,##0.00");
        this.ccyHash.Add(CurrencyCode.HRK, "kn#,##0.00");
        this.ccyHash.Add(CurrencyCode.CUP, "$MN#,##0.00");
        this.ccyHash.Add(CurrencyCode.CYP, "C£#,##0.00");
        this.ccyHash.Add(CurrencyCode.DJF, "₣DJ#,##0.00");
        this.ccyHash.Add(CurrencyCode.TPE, "TP$#,##0.00");
        this.ccyHash.Add(CurrencyCode.ERN, "Nfa#,##0.00");
        this.ccyHash.Add(CurrencyCode.EEK, "kr#,##0.00");
        this.ccyHash.Add(CurrencyCode.ETB, "Br#,##0.00");
        this.ccyHash.Add(CurrencyCode.FKP, "£F#,##0.00");
        this.ccyHash.Add(CurrencyCode.FJD, "FD$#,##0.00");
        this.ccyHash.Add(CurrencyCode.XPF, "₣CFP#,##0.00");
        this.ccyHash.Add(CurrencyCode.GMD, "GMf#,##0.00");
        this.ccyHash.Add(CurrencyCode.GEL, "£G#,##0.00");
        this.ccyHash.Add(CurrencyCode.GHC, "₵#,##0.00");
        this.ccyHash.Add(CurrencyCode.GIP, "£#,##0.00");
        this.ccyHash.Add(CurrencyCode.GTQ, "Q#,##0.00");
        this.ccyHash.Add(CurrencyCode.GNF, "GFr#,##0.00");
        this.ccyHash.Add(CurrencyCode.GWP, "PG#,##0.00");
        this.ccyHash.Add(CurrencyCode.GYD, "GY$#,##0.00");
        this.ccyHash.Add(CurrencyCode.HTG, "G#,##0.00");
        this.ccyHash.Add(CurrencyCode.ISK, "kr#,##0.00");
        this.ccyHash.Add(CurrencyCode.IRR, "Rls#,##0.00");
        this.ccyHash.Add(CurrencyCode.IQD, "id#,##0.00");
        this.ccyHash.Add(CurrencyCode.KZT, "₸#,##0.00");
        this.ccyHash.Add(CurrencyCode.KES, "Ksh#,##0.00");
        this.ccyHash.Add(CurrencyCode.KPW, "₩#,##0.00");
        this.ccyHash.Add(CurrencyCode.KGS, "som#,##0.00");
        this.ccyHash.Add(CurrencyCode.LAK, "₭#,##0.00");
        this.ccyHash.Add(CurrencyCode.LVL, "Ls#,##0.00");
        this.ccyHash.Add(CurrencyCode.LBP, "LL#,##0.00");
        this.ccyHash.Add(CurrencyCode.LSL, "M#,##0.00");
        this.ccyHash.Add(CurrencyCode.LRD, "L$#,##0.00");
        this.ccyHash.Add(CurrencyCode.LYD, "LD#,##0.00");
        this.ccyHash.Add(CurrencyCode.LTL, "Lt#,##0.00");
        this.ccyHash.Add(CurrencyCode.MKD, "ден#,##0.00");
        this.ccyHash.Add(CurrencyCode.MGF, "FMG#,##0.00");
        this.ccyHash.Add(CurrencyCode.MWK, "MK$#,##0.00");
        this.ccyHash.Add(CurrencyCode.MVR, "Rf#,##0.00");
        this.ccyHash.Add(CurrencyCode.MTL, "LM#,##0.00");
        this.ccyHash.Add(CurrencyCode.MRO, "UM#,##0.00");
        this.ccyHash.Add(CurrencyCode.MUR, "MRs#,##0.00");
        this.ccyHash.Add(CurrencyCode.MDL, "lei#,##0.00");
        this.ccyHash.Add(CurrencyCode.MNT, "₮#,##0.00");
        this.ccyHash.Add(CurrencyCode.MAD, "Dh#,##0.00");
        this.ccyHash.Add(CurrencyCode.MZM, "MTn#,##0.00");
        this.ccyHash.Add(CurrencyCode.MMK, "K#,##0.00");
        this.ccyHash.Add(CurrencyCode.NAD, "N$#,##0.00");
        this.ccyHash.Add(CurrencyCode.NPR, "NRs#,##0.00");
        this.ccyHash.Add(CurrencyCode.ANG, "NAƒ#,##0.00");
        this.ccyHash.Add(CurrencyCode.NGN, "₦#,##0.00");
        this.ccyHash.Add(CurrencyCode.OMR, "RO#,##0.00");
        this.ccyHash.Add(CurrencyCode.PGK, "K#,##0.00");
        this.ccyHash.Add(CurrencyCode.QAR, "QR#,##0.00");
        this.ccyHash.Add(CurrencyCode.RWF, "RF#,##0.00");
        this.ccyHash.Add(CurrencyCode.SHP, "£#,##0.00");
        this.ccyHash.Add(CurrencyCode.WST, "WS$#,##0.00");
        this.ccyHash.Add(CurrencyCode.STD, "Db#,##0.00");
        this.ccyHash.Add(CurrencyCode.SCR, "SR#,##0.00");
        this.ccyHash.Add(CurrencyCode.SLL, "Le#,##0.00");
        this.ccyHash.Add(CurrencyCode.SBD, "SI$#,##0.00");
        this.ccyHash.Add(CurrencyCode.SOS, "Sh#,##0.00");
        this.ccyHash.Add(CurrencyCode.LKR, "SL₨#,##0.00");
        this.ccyHash.Add(CurrencyCode.SDD, "LSd#,##0.00");
        this.ccyHash.Add(CurrencyCode.SRG, "Sf#,##0.00");
        this.ccyHash.Add(CurrencyCode.SZL, "E#,##0.00");
        this.ccyHash.Add(CurrencyCode.SYP, "S£#,##0.00");
        this.ccyHash.Add(CurrencyCode.TJR, "Tr#,##0.00");
        this.ccyHash.Add(CurrencyCode.TJS, "TJS#,##0.00");
        this.ccyHash.Add(CurrencyCode.TZS, "TSh#,##0.00");
        this.ccyHash.Add(CurrencyCode.TOP, "T$#,##0.00");
        this.ccyHash.Add(CurrencyCode.TND, "DT#,##0.00");
        this.ccyHash.Add(CurrencyCode.TMM, "Manat#,##0.00");
        this.ccyHash.Add(CurrencyCode.UGX, "Ush#,##0.00");
        this.ccyHash.Add(CurrencyCode.AED, "DH#,##0.00");
        this.ccyHash.Add(CurrencyCode.UZS, "Sm#,##0.00");
        this.ccyHash.Add(CurrencyCode.VUV, "VT#,##0.00");
        this.ccyHash.Add(CurrencyCode.YER, "YRls#,##0.00");
        this.ccyHash.Add(CurrencyCode.ZMK, "K#,##0.00");
        // This is the last entry. Any CurrencyCode without a line in this method takes the F2
        // branch in FormatCurrency.
        this.ccyHash.Add(CurrencyCode.ZWD, "Z$#,##0.00");
    }
}
