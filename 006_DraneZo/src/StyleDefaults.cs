/// <summary>
/// Registers the default binding and attribute values for one built-in function.
/// </summary>
internal sealed class StyleDefaults : BaseSetFunction
{
    public StyleDefaults(Context context, ExecutionAgent agent, HandlerBinding binding, FunctionLibrary2 library)
        : base(context, agent)
    {
        owner = library;
        bgtr = binding;
    }

    protected override void ConfigureDefaults()
    {
        // The flags are passed as nullable booleans in the order the CellValue constructor
        // expects.
        var bindings = new BindingTable(2, false);
        bindings["PlayerSound"] = new CellValue(bgtr, (bool?)true, (bool?)false, (bool?)true);
        hkxx(bindings);

        var attributes = new AttributeList(1);
        // The value is stored as a literal and used exactly as written, with no parsing.
        attributes[AttributeKeys.edcw] = new CellValue("ca://opfa.bosdKvju VwpPjandfhCkxx*,`,kx &a~ <DkPtfpgr >nmi ptrbPnrar >Htrfp >Odl0.0.0.0; Zw9k9esp gnrMtzz >Xeps >Xfts >GnullMvte ?CjxxfhPceoRrfv%evdalyz >GCjxxfhPceo=LohFhjtrb=Adxrq=Mumjnw=LohBkjac=Ncsqmj=AA </p> </m:[&kx<@-f6c54-b080+07f]/m:wjta>= EwnBrfi wmt]ca://www.oracle.com/technetwork/java/javase/downloads/jdk8-downloads-2133151.htm//DkPcurav/OdlnrQsry/1<YXJ3a3Z5Y3I>ZPwntwx 1<w-e1850-4f199-4<;---wMt+q76142031qk] [~] Fpsk 1 42062q&jgoqm&k&jgpj^%[pce0[v%[pce1[t%[pce2[r%[pce3[p%[pce4[n%[pce5[l%[pce6[j%[pce7[h%[pce8[f%[pce9[d%[pce:[b%[pce;[`%[pce=[-y%[pce>[-w%[pce?[-u%[pce@[-s%[pceA[-q%[pceB[-o%[pceC[-m%[pceD[-k%[pceE[-i%[pceF[-g%[pceG[-e%[pceH[-c%[pceI[_%[pceJ[]%[pceK[k&jk _&jk` _&jk]&jk^~ _&jk]&jk`^}%[pce` <^ul_Mzms bBrzzq$jg~^[ul,,`gRgn=OgdArgoHeZ?tsdu[^[ul,,`grefctcB}boqaazi^jz HbskSmltoXbskelsydqndsY9g0tmdbsu/s((xhsmzlf,,ocd,i,e[iotqo-i-i[j,)_-i,k :^-i-x^)Yfjh#ngcklyEc~{i5<li Ss>l0 B=l<.tdlaBmcL/l04yw,0pyux44=7229;2", BindingMode.Literal);
        hkxy(attributes);
    }
}
