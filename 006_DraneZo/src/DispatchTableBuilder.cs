internal sealed partial class DispatchTableBuilder
{
    /// <summary>
    /// Builds a new table from int codes to handler entries. For each descriptor field read off
    /// source, the key is the int that descriptor's acwm() returns, and the value is a HandlerEntry
    /// holding a descriptor and one HandlerCallback. Nothing is cached: every call allocates a
    /// fresh dictionary, fresh entries and fresh delegates. A caller that dispatches often should
    /// keep the returned table instead of calling again. The method either returns the finished
    /// table or throws part-way; no partly filled table is handed out.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, HandlerEntry> hcor(Source source)
    {
        // Holds only the descriptor whose code is being taken. It is overwritten before every Add
        // and read just to call acwm(). The HandlerEntry argument reads its descriptor from source
        // again rather than from this variable, so changing the variable here alone does not
        // change what an entry stores.
        Descriptor descriptor;

        // 256 is just the starting capacity, not a limit. The 205 entries added below stay under
        // it, so the table does not have to grow while being filled. Adding many more pairs would
        // only make it resize, not fail. Keys are ints compared by value, so a lookup is one hash
        // and one compare.
        var result = new System.Collections.Generic.Dictionary<int, HandlerEntry>(256);
        // The assignment in parentheses yields the descriptor just stored, and acwm() is called on
        // it to produce the key. C# evaluates Add's arguments left to right, so the key is
        // computed before the HandlerEntry and its delegate are built. If acwm() throws, nothing
        // from this line is added and no later line runs.
        result.Add((descriptor = source.acla).acwm(), new HandlerEntry(source.acfk, new HandlerCallback(hcvw)));
        // A lookup hands back the descriptor together with its callback. As a worked case, if
        // source.acha.acwm() returned 42, this line would store result[42] as an entry holding
        // acha and hcrx. Any later line whose descriptor also returned 42 would then throw
        // ArgumentException from Add.
        result.Add((descriptor = source.acha).acwm(), new HandlerEntry(source.acha, new HandlerCallback(hcrx)));
        result.Add((descriptor = source.acik).acwm(), new HandlerEntry(source.acik, new HandlerCallback(hcvc)));
        result.Add((descriptor = source.acjs).acwm(), new HandlerEntry(source.acjs, new HandlerCallback(hcss)));
        result.Add((descriptor = source.acgf).acwm(), new HandlerEntry(source.acgf, new HandlerCallback(hdax)));
        result.Add((descriptor = source.acnl).acwm(), new HandlerEntry(source.acnl, new HandlerCallback(hcsw)));
        result.Add((descriptor = source.ackg).acwm(), new HandlerEntry(source.ackg, new HandlerCallback(hcnu)));
        result.Add((descriptor = source.acfr).acwm(), new HandlerEntry(source.acfr, new HandlerCallback(hcud)));
        result.Add((descriptor = source.achz).acwm(), new HandlerEntry(source.achz, new HandlerCallback(hcyj)));
        // The handler names are used without an instance or type, and hcor is static. Each one
        // therefore has to be a static method reachable from this class, with parameters and
        // return type matching the HandlerCallback delegate, or this class does not compile.
        // Wrapping each in new HandlerCallback makes a delegate with no target object.
        result.Add((descriptor = source.acjk).acwm(), new HandlerEntry(source.acjk, new HandlerCallback(hczy)));

        // From here the same step is written as two statements: the descriptor is stored first,
        // then its code becomes the key. The result is the same as the inline form above; only the
        // layout differs, so either style works when adding pairs.
        descriptor = source.acnj;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnj, new HandlerCallback(hcyu)));
        descriptor = source.acfh;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfh, new HandlerCallback(hcup)));
        descriptor = source.acni;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acni, new HandlerCallback(hcpz)));
        descriptor = source.acis;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acis, new HandlerCallback(hcuf)));
        descriptor = source.acmj;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmj, new HandlerCallback(hcoz)));
        descriptor = source.acll;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acll, new HandlerCallback(hcuh)));

        // Insertion order matters only for which Add throws first when two descriptors report the
        // same code. Lookups by key do not depend on it. Dictionary does not promise any
        // enumeration order, so nothing that walks the returned table should rely on the order
        // written here.
        descriptor = source.acmr;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmr, new HandlerCallback(hcqr)));
        descriptor = source.achv;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achv, new HandlerCallback(hcul)));
        descriptor = source.acku;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acku, new HandlerCallback(hczo)));
        descriptor = source.aclx;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclx, new HandlerCallback(hcyt)));
        descriptor = source.ackn;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackn, new HandlerCallback(hcxk)));
        descriptor = source.acju;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acju, new HandlerCallback(hcwz)));
        descriptor = source.acmf;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmf, new HandlerCallback(hcnp)));
        descriptor = source.acip;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acip, new HandlerCallback(hcyo)));
        descriptor = source.aclq;
        // Codes are read once, when Add runs, and stored as the key. The dictionary never calls
        // acwm() again. If a descriptor's code could change after the table is built, lookups
        // would still use the value captured here.
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclq, new HandlerCallback(hcpk)));
        descriptor = source.acfg;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfg, new HandlerCallback(hcto)));
        descriptor = source.acle;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acle, new HandlerCallback(hcpy)));
        descriptor = source.achm;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achm, new HandlerCallback(hcuo)));
        descriptor = source.acgo;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgo, new HandlerCallback(hdar)));
        descriptor = source.acgv;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgv, new HandlerCallback(hctk)));
        descriptor = source.aclm;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclm, new HandlerCallback(hcog)));

        descriptor = source.acfk;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfk, new HandlerCallback(hdai)));
        descriptor = source.ackf;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackf, new HandlerCallback(hcno)));
        descriptor = source.achu;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achu, new HandlerCallback(hcvt)));
        descriptor = source.ackz;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackz, new HandlerCallback(hczz)));
        descriptor = source.acke;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acke, new HandlerCallback(hcsb)));
        descriptor = source.acje;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acje, new HandlerCallback(hcvj)));
        descriptor = source.acks;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acks, new HandlerCallback(hcqe)));
        descriptor = source.ackk;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackk, new HandlerCallback(hdaa)));
        // Each HandlerEntry is created once per call and never replaced later in this method, so
        // the entry found under a code is exactly the one built on its line.
        descriptor = source.ackm;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackm, new HandlerCallback(hcqh)));
        descriptor = source.achk;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achk, new HandlerCallback(hcrk)));
        descriptor = source.acms;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acms, new HandlerCallback(hcse)));
        descriptor = source.achg;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achg, new HandlerCallback(hctn)));
        descriptor = source.acmg;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmg, new HandlerCallback(hczx)));
        descriptor = source.acfw;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfw, new HandlerCallback(hcpp)));
        descriptor = source.acma;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acma, new HandlerCallback(hczj)));
        descriptor = source.acnc;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnc, new HandlerCallback(hcxu)));
        descriptor = source.acjo;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjo, new HandlerCallback(hcof)));
        descriptor = source.achd;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achd, new HandlerCallback(hcza)));
        // Removing a pair takes that code out of the table entirely. A caller that then indexes
        // the dictionary with that code gets KeyNotFoundException, while TryGetValue returns
        // false. No fallback entry is built here for codes that are not listed.
        descriptor = source.acia;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acia, new HandlerCallback(hcpd)));
        descriptor = source.aclc;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclc, new HandlerCallback(hcon)));
        descriptor = source.acjp;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjp, new HandlerCallback(hcot)));
        descriptor = source.achy;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achy, new HandlerCallback(hcws)));
        descriptor = source.acfz;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfz, new HandlerCallback(hcwa)));
        descriptor = source.acmm;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmm, new HandlerCallback(hcrz)));
        descriptor = source.acgt;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgt, new HandlerCallback(hcrs)));
        descriptor = source.aciy;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aciy, new HandlerCallback(hcvl)));
        descriptor = source.achw;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achw, new HandlerCallback(hcxf)));
        descriptor = source.achs;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achs, new HandlerCallback(hcsx)));
        descriptor = source.acgw;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgw, new HandlerCallback(hcqm)));
        descriptor = source.acin;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acin, new HandlerCallback(hcwm)));
        descriptor = source.acld;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acld, new HandlerCallback(hcuz)));
        descriptor = source.acjb;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjb, new HandlerCallback(hcrr)));
        descriptor = source.aclb;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclb, new HandlerCallback(hcnl)));
        // Here the key and the stored descriptor are both read from the same field. A lookup by
        // code therefore returns the very descriptor that produced that code. Keep the two reads
        // on one field when editing a pair, since nothing in the method compares them.
        descriptor = source.acln;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acln, new HandlerCallback(hdah)));
        descriptor = source.achb;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achb, new HandlerCallback(hcsa)));
        descriptor = source.acmh;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmh, new HandlerCallback(hcrg)));
        descriptor = source.acgy;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgy, new HandlerCallback(hcts)));
        descriptor = source.acli;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acli, new HandlerCallback(hcob)));
        descriptor = source.acmb;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmb, new HandlerCallback(hcut)));
        descriptor = source.aciu;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aciu, new HandlerCallback(hctj)));
        descriptor = source.aciq;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aciq, new HandlerCallback(hcuq)));
        descriptor = source.acgm;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgm, new HandlerCallback(hcnv)));
        descriptor = source.ackr;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackr, new HandlerCallback(hcyr)));
        descriptor = source.acio;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acio, new HandlerCallback(hcuc)));
        descriptor = source.acjg;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjg, new HandlerCallback(hcwx)));
        descriptor = source.ackl;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackl, new HandlerCallback(hcpw)));
        descriptor = source.achx;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achx, new HandlerCallback(hcoj)));
        descriptor = source.acjz;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjz, new HandlerCallback(hcnf)));
        // The table is a local variable until it is returned, so filling it involves no sharing
        // with other threads. After return, Dictionary allows concurrent readers as long as nobody
        // writes to it. The returned type is a plain mutable Dictionary, so code that adds or
        // removes entries later has to keep readers out while it does.
        descriptor = source.acna;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acna, new HandlerCallback(hcva)));
        descriptor = source.acjl;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjl, new HandlerCallback(hcyg)));
        descriptor = source.acft;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acft, new HandlerCallback(hcry)));
        descriptor = source.acjx;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjx, new HandlerCallback(hctv)));
        descriptor = source.acij;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acij, new HandlerCallback(hcyw)));
        descriptor = source.aclv;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclv, new HandlerCallback(hcxt)));
        descriptor = source.acmi;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmi, new HandlerCallback(hcpf)));
        descriptor = source.acls;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acls, new HandlerCallback(hcps)));
        descriptor = source.acjv;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjv, new HandlerCallback(hcrl)));
        descriptor = source.achn;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achn, new HandlerCallback(hczr)));
        descriptor = source.acnf;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnf, new HandlerCallback(hcoy)));
        descriptor = source.acih;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acih, new HandlerCallback(hczs)));
        descriptor = source.acmc;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmc, new HandlerCallback(hcph)));
        descriptor = source.acgh;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgh, new HandlerCallback(hcso)));
        descriptor = source.acjq;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjq, new HandlerCallback(hcov)));
        // Every line costs one call to acwm(), one HandlerEntry, one delegate and one Add, and
        // none of these is shared between entries. Two tables built by separate calls hold
        // distinct entry and delegate objects, even though the delegates point at the same static
        // methods.
        descriptor = source.acfp;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfp, new HandlerCallback(hcqf)));
        descriptor = source.ackd;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackd, new HandlerCallback(hcsl)));
        descriptor = source.acmd;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmd, new HandlerCallback(hdap)));
        descriptor = source.acfu;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfu, new HandlerCallback(hcsi)));
        descriptor = source.aclj;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclj, new HandlerCallback(hcxp)));
        descriptor = source.ackp;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackp, new HandlerCallback(hcoq)));
        descriptor = source.acfs;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfs, new HandlerCallback(hcrv)));
        descriptor = source.acko;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acko, new HandlerCallback(hcsf)));
        descriptor = source.acgu;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgu, new HandlerCallback(hcvq)));
        descriptor = source.aciz;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aciz, new HandlerCallback(hcoc)));
        descriptor = source.acgz;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgz, new HandlerCallback(hctz)));
        descriptor = source.acii;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acii, new HandlerCallback(hctq)));
        descriptor = source.aclk;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclk, new HandlerCallback(hcyz)));
        descriptor = source.acly;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acly, new HandlerCallback(hcro)));
        descriptor = source.acmn;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmn, new HandlerCallback(hcnn)));
        // A new handler is added by writing another pair in the same shape anywhere in the method;
        // position does not affect lookup. Its descriptor must report a code no other line uses,
        // or the whole build ends with ArgumentException at that Add.
        descriptor = source.acjy;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjy, new HandlerCallback(hcyl)));
        descriptor = source.acgs;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgs, new HandlerCallback(hcxo)));
        descriptor = source.acnd;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnd, new HandlerCallback(hcpr)));
        descriptor = source.achc;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achc, new HandlerCallback(hdaw)));
        descriptor = source.ackt;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackt, new HandlerCallback(hcpo)));
        descriptor = source.acki;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acki, new HandlerCallback(hcop)));
        descriptor = source.acfo;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfo, new HandlerCallback(hcrf)));
        descriptor = source.acgp;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgp, new HandlerCallback(hcrh)));
        descriptor = source.acfi;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfi, new HandlerCallback(hcue)));
        descriptor = source.acig;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acig, new HandlerCallback(hcsc)));
        descriptor = source.acng;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acng, new HandlerCallback(hcvr)));
        descriptor = source.achh;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achh, new HandlerCallback(hcwo)));
        descriptor = source.acfv;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfv, new HandlerCallback(hczv)));
        descriptor = source.aclr;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclr, new HandlerCallback(hcsk)));
        descriptor = source.acjj;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjj, new HandlerCallback(hcwg)));
        // As a worked case, suppose source.ackx.acwm() and some earlier descriptor both returned
        // 7. The Add below would throw, and result would be dropped unreturned. The caller would
        // get an exception and no table at all, rather than a table missing only the ackx entry.
        descriptor = source.ackx;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackx, new HandlerCallback(hdae)));
        descriptor = source.acfj;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfj, new HandlerCallback(hcuj)));
        descriptor = source.aclu;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclu, new HandlerCallback(hcym)));
        descriptor = source.acmy;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmy, new HandlerCallback(hczl)));
        descriptor = source.aclo;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclo, new HandlerCallback(hcsv)));
        descriptor = source.acnk;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnk, new HandlerCallback(hcrw)));
        descriptor = source.acmo;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmo, new HandlerCallback(hcrj)));
        descriptor = source.acgl;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgl, new HandlerCallback(hcti)));
        descriptor = source.acgj;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgj, new HandlerCallback(hcqy)));
        descriptor = source.acjr;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjr, new HandlerCallback(hdaz)));

        // If source is a null reference, the first member read at the top of the method throws
        // NullReferenceException before any pair is added. Past that point, a failure in one
        // descriptor's acwm() stops the build at that descriptor, and the pairs after it are never
        // reached.
        descriptor = source.acnb;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnb, new HandlerCallback(hcpt)));
        descriptor = source.ackh;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackh, new HandlerCallback(hdaq)));
        descriptor = source.aciw;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aciw, new HandlerCallback(hctu)));
        descriptor = source.acjc;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjc, new HandlerCallback(hcok)));
        descriptor = source.acjf;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjf, new HandlerCallback(hcyn)));
        descriptor = source.acgg;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgg, new HandlerCallback(hcqb)));
        descriptor = source.aclf;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclf, new HandlerCallback(hcsq)));
        descriptor = source.acmv;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmv, new HandlerCallback(hcxb)));
        descriptor = source.acgd;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgd, new HandlerCallback(hcnw)));
        descriptor = source.acmw;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmw, new HandlerCallback(hcth)));
        descriptor = source.acfn;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfn, new HandlerCallback(hcpa)));
        descriptor = source.acjd;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjd, new HandlerCallback(hcqx)));
        descriptor = source.acjh;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjh, new HandlerCallback(hczd)));
        descriptor = source.achq;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achq, new HandlerCallback(hcpi)));
        descriptor = source.acgx;
        // Codes may be any int, negative or zero included. Dictionary hashes them like any other
        // key, so nothing here needs codes to be small or contiguous; a code of -1 and a code of
        // 100000 sit side by side as easily as 0 and 1. The 256 capacity has nothing to do with
        // the code values.
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgx, new HandlerCallback(hcyp)));
        descriptor = source.aclp;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclp, new HandlerCallback(hcoi)));
        descriptor = source.acfl;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfl, new HandlerCallback(hcrm)));
        descriptor = source.acir;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acir, new HandlerCallback(hcys)));
        descriptor = source.aclw;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclw, new HandlerCallback(hcwq)));
        descriptor = source.acic;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acic, new HandlerCallback(hcyi)));
        descriptor = source.achf;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achf, new HandlerCallback(hcxl)));
        descriptor = source.aclz;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclz, new HandlerCallback(hcya)));
        descriptor = source.acfx;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfx, new HandlerCallback(hcrb)));
        descriptor = source.acgk;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgk, new HandlerCallback(hcqv)));
        descriptor = source.acja;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acja, new HandlerCallback(hcsr)));
        descriptor = source.aclg;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclg, new HandlerCallback(hcpe)));
        descriptor = source.acho;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acho, new HandlerCallback(hcxa)));
        descriptor = source.aciv;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aciv, new HandlerCallback(hcye)));
        descriptor = source.acjn;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjn, new HandlerCallback(hcve)));
        descriptor = source.acga;
        // Handlers here are bound by name at compile time, so renaming or removing one of the
        // static methods breaks compilation of this class. By contrast, a descriptor whose code
        // changes at run time only moves its entry to a different key the next time the table is
        // built.
        result.Add(descriptor.acwm(), new HandlerEntry(source.acga, new HandlerCallback(hdag)));
        descriptor = source.acjt;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjt, new HandlerCallback(hczt)));
        descriptor = source.acit;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acit, new HandlerCallback(hctl)));
        descriptor = source.achl;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achl, new HandlerCallback(hcoa)));
        descriptor = source.ackb;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackb, new HandlerCallback(hdau)));
        descriptor = source.acim;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acim, new HandlerCallback(hcwv)));
        descriptor = source.acid;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acid, new HandlerCallback(hcxh)));
        descriptor = source.achj;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achj, new HandlerCallback(hcnk)));
        descriptor = source.acix;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acix, new HandlerCallback(hctw)));
        descriptor = source.acmz;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmz, new HandlerCallback(hcsh)));
        descriptor = source.ackq;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackq, new HandlerCallback(hcqz)));
        descriptor = source.acgq;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgq, new HandlerCallback(hcsz)));
        descriptor = source.acmx;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmx, new HandlerCallback(hcri)));
        descriptor = source.acgn;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgn, new HandlerCallback(hcru)));
        descriptor = source.acfm;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfm, new HandlerCallback(hcub)));
        descriptor = source.acib;
        // Add throws on a repeated code, whereas assigning through the indexer would let a later
        // pair overwrite an earlier one without notice. Switching between the two changes how
        // duplicate codes show up.
        result.Add(descriptor.acwm(), new HandlerEntry(source.acib, new HandlerCallback(hcuw)));
        descriptor = source.ackc;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackc, new HandlerCallback(hcra)));
        descriptor = source.acmt;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmt, new HandlerCallback(hcwe)));
        descriptor = source.acnm;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnm, new HandlerCallback(hcyf)));
        descriptor = source.acgc;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgc, new HandlerCallback(hdam)));
        descriptor = source.acmq;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmq, new HandlerCallback(hcyv)));
        descriptor = source.acml;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acml, new HandlerCallback(hcwn)));
        descriptor = source.acif;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acif, new HandlerCallback(hcpc)));
        descriptor = source.ackw;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackw, new HandlerCallback(hcrt)));
        descriptor = source.acie;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acie, new HandlerCallback(hczq)));
        descriptor = source.acjm;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjm, new HandlerCallback(hcvm)));
        descriptor = source.acmu;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmu, new HandlerCallback(hcqu)));
        descriptor = source.acnh;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnh, new HandlerCallback(hcpu)));
        descriptor = source.ackj;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackj, new HandlerCallback(hcsy)));
        descriptor = source.achi;
        result.Add(descriptor.acwm(), new HandlerEntry(source.achi, new HandlerCallback(hcvy)));
        descriptor = source.acji;
        // Delegates created here capture no target object, only the method. Invoking an entry's
        // callback later depends only on the arguments the caller passes and on whatever the
        // handler method itself reads.
        result.Add(descriptor.acwm(), new HandlerEntry(source.acji, new HandlerCallback(hcos)));
        descriptor = source.acnn;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acnn, new HandlerCallback(hcyh)));
        descriptor = source.acjw;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acjw, new HandlerCallback(hdat)));
        descriptor = source.acmk;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acmk, new HandlerCallback(hcng)));
        descriptor = source.ackv;
        result.Add(descriptor.acwm(), new HandlerEntry(source.ackv, new HandlerCallback(hctd)));
        descriptor = source.aclt;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclt, new HandlerCallback(hcyx)));
        descriptor = source.aclh;
        result.Add(descriptor.acwm(), new HandlerEntry(source.aclh, new HandlerCallback(hcqw)));
        descriptor = source.acge;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acge, new HandlerCallback(hcrd)));
        descriptor = source.acfq;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfq, new HandlerCallback(hctt)));
        descriptor = source.acfy;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acfy, new HandlerCallback(hcsg)));
        descriptor = source.acht;
        result.Add(descriptor.acwm(), new HandlerEntry(source.acht, new HandlerCallback(hcnz)));
        descriptor = source.acgb;
        // This is the last pair added. After its Add succeeds, the table holds exactly the pairs
        // listed in this method and nothing else.
        result.Add(descriptor.acwm(), new HandlerEntry(source.acgb, new HandlerCallback(hcyk)));

        // The caller receives the only reference to the new table, and this class keeps no copy.
        // Changes the caller makes to it are not seen by later calls, which build their own table.
        return result;
    }
}
