/*
 * Builds a lookup table that maps the integer index of each of 205 record types read from a
 * RecordTypeTable to a TableEntry pairing that record type with a callback delegate. The one
 * method reads each record type from the argument, asks it for its index, and adds one entry under
 * that index. The delegates are kept in static HandlerCache fields, so they are created on the
 * first build and reused by every later build. The dictionary and its TableEntry values are new on
 * each call. All indexes must be distinct, because a repeated key stops the build with an
 * exception.
 */
using System.Collections.Generic;

internal sealed partial class EntryTableFactory
{
    /// <summary>
    /// Returns a new dictionary on every call, so a caller can change its own table without
    /// affecting a table returned to someone else; only the cached delegates inside are shared. If
    /// any two record types report the same index, Dictionary.Add throws before the return. A
    /// caller therefore never receives a partly filled table.
    /// </summary>
    private static Dictionary<int, TableEntry> ljw(RecordTypeTable types)
    {
        // The capacity of 256 is larger than the 205 entries added below, so the table is filled
        // without growing. Adding lines past the requested capacity still works, but the
        // dictionary may then resize itself during the build.
        var table = new Dictionary<int, TableEntry>(256);
        // Every line follows one pattern: the key is the record type's GetIndex result, and the
        // value wraps that same record type with a callback. The ?? operator reads the cache field
        // first. Only when the field is null is a new EntryCallback created and stored in it. That
        // same instance, as the value of the assignment expression, is passed to TableEntry, so
        // the cache and the entry hold one delegate.
        table.Add(types.RecordType211.GetIndex(), new TableEntry(types.RecordType211, HandlerCache.lwc ?? (HandlerCache.lwc = new EntryCallback(lpe))));
        // On a second build, lwc and lxr are already set from the first call, so the ?? returns
        // the stored delegates and no EntryCallback is allocated. If this key equals the one added
        // on the line above, Dictionary.Add throws ArgumentException here and the method ends
        // without returning a table.
        table.Add(types.RecordType141.GetIndex(), new TableEntry(types.RecordType141, HandlerCache.lxr ?? (HandlerCache.lxr = new EntryCallback(lmr))));
        table.Add(types.RecordType186.GetIndex(), new TableEntry(types.RecordType186, HandlerCache.lwv ?? (HandlerCache.lwv = new EntryCallback(lqc))));
        // A non-null cache field wins over the method named beside it. If lsd already holds some
        // other delegate, the entry for RecordType030 uses that delegate and lni is not wrapped.
        // Changing the callback on this line therefore has no effect in a process where lsd was
        // filled earlier.
        table.Add(types.RecordType030.GetIndex(), new TableEntry(types.RecordType030, HandlerCache.lsd ?? (HandlerCache.lsd = new EntryCallback(lni))));
        table.Add(types.RecordType072.GetIndex(), new TableEntry(types.RecordType072, HandlerCache.ltk ?? (HandlerCache.ltk = new EntryCallback(lpv))));
        table.Add(types.RecordType031.GetIndex(), new TableEntry(types.RecordType031, HandlerCache.luv ?? (HandlerCache.luv = new EntryCallback(lkv))));
        table.Add(types.RecordType024.GetIndex(), new TableEntry(types.RecordType024, HandlerCache.lws ?? (HandlerCache.lws = new EntryCallback(lod))));
        table.Add(types.RecordType078.GetIndex(), new TableEntry(types.RecordType078, HandlerCache.lun ?? (HandlerCache.lun = new EntryCallback(ljr))));
        table.Add(types.RecordType111.GetIndex(), new TableEntry(types.RecordType111, HandlerCache.lxo ?? (HandlerCache.lxo = new EntryCallback(log))));
        table.Add(types.RecordType196.GetIndex(), new TableEntry(types.RecordType196, HandlerCache.lxv ?? (HandlerCache.lxv = new EntryCallback(lny))));
        // The order of the Add calls does not decide which entry a lookup finds, because int keys
        // are compared by value. The position of a line only decides which of two clashing lines
        // is the one that throws. Moving this line earlier or later changes nothing else about the
        // result.
        table.Add(types.RecordType049.GetIndex(), new TableEntry(types.RecordType049, HandlerCache.lte ?? (HandlerCache.lte = new EntryCallback(lqj))));
        table.Add(types.RecordType205.GetIndex(), new TableEntry(types.RecordType205, HandlerCache.lvq ?? (HandlerCache.lvq = new EntryCallback(lme))));
        table.Add(types.RecordType053.GetIndex(), new TableEntry(types.RecordType053, HandlerCache.lwh ?? (HandlerCache.lwh = new EntryCallback(lpr))));
        table.Add(types.RecordType027.GetIndex(), new TableEntry(types.RecordType027, HandlerCache.lwm ?? (HandlerCache.lwm = new EntryCallback(llc))));
        table.Add(types.RecordType154.GetIndex(), new TableEntry(types.RecordType154, HandlerCache.lsw ?? (HandlerCache.lsw = new EntryCallback(ljn))));
        // On each line the key and the first TableEntry argument come from the same property. If a
        // line read the key from one record type and built the entry from another, a lookup by the
        // first type's index would return the second type with no error.
        table.Add(types.RecordType026.GetIndex(), new TableEntry(types.RecordType026, HandlerCache.lrz ?? (HandlerCache.lrz = new EntryCallback(lmh))));
        table.Add(types.RecordType193.GetIndex(), new TableEntry(types.RecordType193, HandlerCache.lsq ?? (HandlerCache.lsq = new EntryCallback(lmj))));
        table.Add(types.RecordType171.GetIndex(), new TableEntry(types.RecordType171, HandlerCache.lud ?? (HandlerCache.lud = new EntryCallback(lmx))));
        table.Add(types.RecordType063.GetIndex(), new TableEntry(types.RecordType063, HandlerCache.lvz ?? (HandlerCache.lvz = new EntryCallback(lnt))));
        table.Add(types.RecordType126.GetIndex(), new TableEntry(types.RecordType126, HandlerCache.lsa ?? (HandlerCache.lsa = new EntryCallback(lmo))));
        table.Add(types.RecordType136.GetIndex(), new TableEntry(types.RecordType136, HandlerCache.lty ?? (HandlerCache.lty = new EntryCallback(llx))));
        // Two tables built by separate calls hold the same delegate instance for RecordType197,
        // taken from lwt. Comparing their callbacks by reference therefore gives true, even though
        // the TableEntry objects around them differ.
        table.Add(types.RecordType197.GetIndex(), new TableEntry(types.RecordType197, HandlerCache.lwt ?? (HandlerCache.lwt = new EntryCallback(lmg))));
        table.Add(types.RecordType019.GetIndex(), new TableEntry(types.RecordType019, HandlerCache.lzb ?? (HandlerCache.lzb = new EntryCallback(lka))));
        table.Add(types.RecordType163.GetIndex(), new TableEntry(types.RecordType163, HandlerCache.lsp ?? (HandlerCache.lsp = new EntryCallback(lmd))));
        table.Add(types.RecordType188.GetIndex(), new TableEntry(types.RecordType188, HandlerCache.ltt ?? (HandlerCache.ltt = new EntryCallback(llk))));
        table.Add(types.RecordType145.GetIndex(), new TableEntry(types.RecordType145, HandlerCache.lwr ?? (HandlerCache.lwr = new EntryCallback(lrf))));
        table.Add(types.RecordType173.GetIndex(), new TableEntry(types.RecordType173, HandlerCache.lub ?? (HandlerCache.lub = new EntryCallback(llq))));
        table.Add(types.RecordType195.GetIndex(), new TableEntry(types.RecordType195, HandlerCache.lxh ?? (HandlerCache.lxh = new EntryCallback(lpf))));
        table.Add(types.RecordType038.GetIndex(), new TableEntry(types.RecordType038, HandlerCache.lwe ?? (HandlerCache.lwe = new EntryCallback(loa))));
        table.Add(types.RecordType032.GetIndex(), new TableEntry(types.RecordType032, HandlerCache.lvx ?? (HandlerCache.lvx = new EntryCallback(lqu))));
        table.Add(types.RecordType132.GetIndex(), new TableEntry(types.RecordType132, HandlerCache.lsk ?? (HandlerCache.lsk = new EntryCallback(llm))));
        table.Add(types.RecordType179.GetIndex(), new TableEntry(types.RecordType179, HandlerCache.lvo ?? (HandlerCache.lvo = new EntryCallback(lqp))));
        table.Add(types.RecordType104.GetIndex(), new TableEntry(types.RecordType104, HandlerCache.ltg ?? (HandlerCache.ltg = new EntryCallback(lkk))));
        // A record type that no line adds has no entry, so TryGetValue with its index returns
        // false and the indexer throws KeyNotFoundException. A new record type needs a line with a
        // cache field that no other line uses. Otherwise the ?? would hand it the delegate already
        // stored for the other line.
        table.Add(types.RecordType008.GetIndex(), new TableEntry(types.RecordType008, HandlerCache.lyk ?? (HandlerCache.lyk = new EntryCallback(low))));
        table.Add(types.RecordType147.GetIndex(), new TableEntry(types.RecordType147, HandlerCache.lrs ?? (HandlerCache.lrs = new EntryCallback(lnw))));
        table.Add(types.RecordType067.GetIndex(), new TableEntry(types.RecordType067, HandlerCache.lvn ?? (HandlerCache.lvn = new EntryCallback(lmm))));
        table.Add(types.RecordType148.GetIndex(), new TableEntry(types.RecordType148, HandlerCache.lvi ?? (HandlerCache.lvi = new EntryCallback(lqn))));
        table.Add(types.RecordType021.GetIndex(), new TableEntry(types.RecordType021, HandlerCache.ltz ?? (HandlerCache.ltz = new EntryCallback(lkm))));
        table.Add(types.RecordType075.GetIndex(), new TableEntry(types.RecordType075, HandlerCache.lyt ?? (HandlerCache.lyt = new EntryCallback(lph))));
        // Lookup cost does not depend on where a line sits. The table finds any entry by hashing
        // its int key, so the entry for RecordType116 is reached as quickly as the first one
        // added.
        table.Add(types.RecordType116.GetIndex(), new TableEntry(types.RecordType116, HandlerCache.lso ?? (HandlerCache.lso = new EntryCallback(lre))));
        table.Add(types.RecordType184.GetIndex(), new TableEntry(types.RecordType184, HandlerCache.lup ?? (HandlerCache.lup = new EntryCallback(ljv))));
        table.Add(types.RecordType087.GetIndex(), new TableEntry(types.RecordType087, HandlerCache.lwb ?? (HandlerCache.lwb = new EntryCallback(lpt))));
        table.Add(types.RecordType085.GetIndex(), new TableEntry(types.RecordType085, HandlerCache.lsi ?? (HandlerCache.lsi = new EntryCallback(lng))));
        table.Add(types.RecordType133.GetIndex(), new TableEntry(types.RecordType133, HandlerCache.luj ?? (HandlerCache.luj = new EntryCallback(lqw))));
        table.Add(types.RecordType129.GetIndex(), new TableEntry(types.RecordType129, HandlerCache.lrt ?? (HandlerCache.lrt = new EntryCallback(lqd))));
        table.Add(types.RecordType144.GetIndex(), new TableEntry(types.RecordType144, HandlerCache.lux ?? (HandlerCache.lux = new EntryCallback(lkw))));
        table.Add(types.RecordType160.GetIndex(), new TableEntry(types.RecordType160, HandlerCache.lyj ?? (HandlerCache.lyj = new EntryCallback(lnv))));
        // For example, if RecordType065.GetIndex() returned 40, the table would map 40 to an entry
        // holding RecordType065 and the delegate from lvp. A later lookup with 40 would yield that
        // pair.
        table.Add(types.RecordType065.GetIndex(), new TableEntry(types.RecordType065, HandlerCache.lvp ?? (HandlerCache.lvp = new EntryCallback(los))));
        table.Add(types.RecordType146.GetIndex(), new TableEntry(types.RecordType146, HandlerCache.lzc ?? (HandlerCache.lzc = new EntryCallback(lna))));
        table.Add(types.RecordType124.GetIndex(), new TableEntry(types.RecordType124, HandlerCache.luh ?? (HandlerCache.luh = new EntryCallback(lqk))));
        table.Add(types.RecordType034.GetIndex(), new TableEntry(types.RecordType034, HandlerCache.lwl ?? (HandlerCache.lwl = new EntryCallback(llj))));
        table.Add(types.RecordType020.GetIndex(), new TableEntry(types.RecordType020, HandlerCache.lse ?? (HandlerCache.lse = new EntryCallback(ljo))));
        table.Add(types.RecordType056.GetIndex(), new TableEntry(types.RecordType056, HandlerCache.lzi ?? (HandlerCache.lzi = new EntryCallback(lkp))));
        table.Add(types.RecordType175.GetIndex(), new TableEntry(types.RecordType175, HandlerCache.lxg ?? (HandlerCache.lxg = new EntryCallback(lqq))));
        table.Add(types.RecordType152.GetIndex(), new TableEntry(types.RecordType152, HandlerCache.lwa ?? (HandlerCache.lwa = new EntryCallback(lox))));
        table.Add(types.RecordType170.GetIndex(), new TableEntry(types.RecordType170, HandlerCache.luy ?? (HandlerCache.luy = new EntryCallback(lnu))));
        table.Add(types.RecordType149.GetIndex(), new TableEntry(types.RecordType149, HandlerCache.lzh ?? (HandlerCache.lzh = new EntryCallback(lqb))));
        // top is read from the argument like the numbered record types and goes through the same
        // path: its GetIndex result becomes the key and its callback is cached. Its name does not
        // change how it is stored.
        table.Add(types.top.GetIndex(), new TableEntry(types.top, HandlerCache.lwd ?? (HandlerCache.lwd = new EntryCallback(lps))));
        table.Add(types.RecordType174.GetIndex(), new TableEntry(types.RecordType174, HandlerCache.ltr ?? (HandlerCache.ltr = new EntryCallback(loi))));
        table.Add(types.RecordType194.GetIndex(), new TableEntry(types.RecordType194, HandlerCache.lwx ?? (HandlerCache.lwx = new EntryCallback(loy))));
        table.Add(types.RecordType198.GetIndex(), new TableEntry(types.RecordType198, HandlerCache.lzk ?? (HandlerCache.lzk = new EntryCallback(lrc))));
        table.Add(types.RecordType045.GetIndex(), new TableEntry(types.RecordType045, HandlerCache.lyp ?? (HandlerCache.lyp = new EntryCallback(lqe))));
        // GetIndex is called once per record type per build, and the int returned at that moment
        // is stored as the key. If the index could later change, the entry would stay under the
        // old key.
        table.Add(types.RecordType117.GetIndex(), new TableEntry(types.RecordType117, HandlerCache.lvh ?? (HandlerCache.lvh = new EntryCallback(lqh))));
        // Here the key is taken from RecordType055, and the TableEntry is built from
        // RecordType055. The lookup by RecordType055's index therefore returns an entry holding
        // RecordType055 and the callback cached in lzm.
        table.Add(types.RecordType055.GetIndex(), new TableEntry(types.RecordType055, HandlerCache.lzm ?? (HandlerCache.lzm = new EntryCallback(lkr))));
        // A new TableEntry is constructed on every build, even when the delegate comes from the
        // cache. Entry objects are therefore not shared between tables returned by different
        // calls.
        table.Add(types.RecordType168.GetIndex(), new TableEntry(types.RecordType168, HandlerCache.lyx ?? (HandlerCache.lyx = new EntryCallback(lpn))));
        table.Add(types.RecordType118.GetIndex(), new TableEntry(types.RecordType118, HandlerCache.lvs ?? (HandlerCache.lvs = new EntryCallback(llu))));
        table.Add(types.RecordType047.GetIndex(), new TableEntry(types.RecordType047, HandlerCache.ltp ?? (HandlerCache.ltp = new EntryCallback(loe))));
        table.Add(types.RecordType109.GetIndex(), new TableEntry(types.RecordType109, HandlerCache.lxn ?? (HandlerCache.lxn = new EntryCallback(lkt))));
        table.Add(types.RecordType094.GetIndex(), new TableEntry(types.RecordType094, HandlerCache.lsz ?? (HandlerCache.lsz = new EntryCallback(lmy))));
        table.Add(types.RecordType004.GetIndex(), new TableEntry(types.RecordType004, HandlerCache.lyn ?? (HandlerCache.lyn = new EntryCallback(llz))));
        table.Add(types.RecordType059.GetIndex(), new TableEntry(types.RecordType059, HandlerCache.luz ?? (HandlerCache.luz = new EntryCallback(lor))));
        table.Add(types.RecordType081.GetIndex(), new TableEntry(types.RecordType081, HandlerCache.ltl ?? (HandlerCache.ltl = new EntryCallback(llw))));
        table.Add(types.RecordType100.GetIndex(), new TableEntry(types.RecordType100, HandlerCache.lxj ?? (HandlerCache.lxj = new EntryCallback(llb))));
        table.Add(types.RecordType108.GetIndex(), new TableEntry(types.RecordType108, HandlerCache.lxf ?? (HandlerCache.lxf = new EntryCallback(lmb))));
        table.Add(types.RecordType006.GetIndex(), new TableEntry(types.RecordType006, HandlerCache.lsn ?? (HandlerCache.lsn = new EntryCallback(lmn))));
        table.Add(types.RecordType182.GetIndex(), new TableEntry(types.RecordType182, HandlerCache.lvr ?? (HandlerCache.lvr = new EntryCallback(lkd))));
        table.Add(types.RecordType011.GetIndex(), new TableEntry(types.RecordType011, HandlerCache.lyg ?? (HandlerCache.lyg = new EntryCallback(lkb))));
        // ttl follows the same path as the other record types. If its GetIndex result matched any
        // key added above, this is the line that throws, because Dictionary.Add rejects a key that
        // is already present.
        table.Add(types.ttl.GetIndex(), new TableEntry(types.ttl, HandlerCache.lyu ?? (HandlerCache.lyu = new EntryCallback(lms))));
        table.Add(types.RecordType167.GetIndex(), new TableEntry(types.RecordType167, HandlerCache.lsu ?? (HandlerCache.lsu = new EntryCallback(lra))));
        table.Add(types.RecordType203.GetIndex(), new TableEntry(types.RecordType203, HandlerCache.lxu ?? (HandlerCache.lxu = new EntryCallback(lqt))));
        table.Add(types.RecordType010.GetIndex(), new TableEntry(types.RecordType010, HandlerCache.lry ?? (HandlerCache.lry = new EntryCallback(lol))));
        table.Add(types.RecordType143.GetIndex(), new TableEntry(types.RecordType143, HandlerCache.lua ?? (HandlerCache.lua = new EntryCallback(lli))));
        table.Add(types.RecordType080.GetIndex(), new TableEntry(types.RecordType080, HandlerCache.lyd ?? (HandlerCache.lyd = new EntryCallback(lkj))));
        table.Add(types.RecordType122.GetIndex(), new TableEntry(types.RecordType122, HandlerCache.lxc ?? (HandlerCache.lxc = new EntryCallback(lrd))));
        table.Add(types.RecordType082.GetIndex(), new TableEntry(types.RecordType082, HandlerCache.lsc ?? (HandlerCache.lsc = new EntryCallback(lju))));
        table.Add(types.RecordType002.GetIndex(), new TableEntry(types.RecordType002, HandlerCache.lsb ?? (HandlerCache.lsb = new EntryCallback(lnh))));
        table.Add(types.RecordType052.GetIndex(), new TableEntry(types.RecordType052, HandlerCache.lya ?? (HandlerCache.lya = new EntryCallback(lqa))));
        table.Add(types.RecordType079.GetIndex(), new TableEntry(types.RecordType079, HandlerCache.lve ?? (HandlerCache.lve = new EntryCallback(lml))));
        // Arguments are evaluated before Add runs. So even when this key is a duplicate, lvk is
        // filled and the TableEntry is built before Add throws. Cache fields set by a failed build
        // stay set for the next call, while the 88 entries added before this line are lost with
        // the discarded dictionary.
        table.Add(types.RecordType037.GetIndex(), new TableEntry(types.RecordType037, HandlerCache.lvk ?? (HandlerCache.lvk = new EntryCallback(ljz))));
        table.Add(types.RecordType191.GetIndex(), new TableEntry(types.RecordType191, HandlerCache.lwz ?? (HandlerCache.lwz = new EntryCallback(lnk))));
        table.Add(types.RecordType009.GetIndex(), new TableEntry(types.RecordType009, HandlerCache.lto ?? (HandlerCache.lto = new EntryCallback(lqo))));
        table.Add(types.RecordType202.GetIndex(), new TableEntry(types.RecordType202, HandlerCache.lwp ?? (HandlerCache.lwp = new EntryCallback(lrb))));
        table.Add(types.RecordType054.GetIndex(), new TableEntry(types.RecordType054, HandlerCache.lrx ?? (HandlerCache.lrx = new EntryCallback(loq))));
        table.Add(types.RecordType183.GetIndex(), new TableEntry(types.RecordType183, HandlerCache.lxx ?? (HandlerCache.lxx = new EntryCallback(lqm))));
        table.Add(types.RecordType066.GetIndex(), new TableEntry(types.RecordType066, HandlerCache.lvy ?? (HandlerCache.lvy = new EntryCallback(lnl))));
        table.Add(types.RecordType064.GetIndex(), new TableEntry(types.RecordType064, HandlerCache.lrw ?? (HandlerCache.lrw = new EntryCallback(lly))));
        table.Add(types.RecordType201.GetIndex(), new TableEntry(types.RecordType201, HandlerCache.lxw ?? (HandlerCache.lxw = new EntryCallback(lnm))));
        table.Add(types.RecordType134.GetIndex(), new TableEntry(types.RecordType134, HandlerCache.ltq ?? (HandlerCache.ltq = new EntryCallback(lki))));
        table.Add(types.RecordType043.GetIndex(), new TableEntry(types.RecordType043, HandlerCache.lvf ?? (HandlerCache.lvf = new EntryCallback(ljs))));
        table.Add(types.RecordType068.GetIndex(), new TableEntry(types.RecordType068, HandlerCache.lxt ?? (HandlerCache.lxt = new EntryCallback(lmv))));
        table.Add(types.RecordType123.GetIndex(), new TableEntry(types.RecordType123, HandlerCache.lut ?? (HandlerCache.lut = new EntryCallback(lpi))));
        table.Add(types.RecordType114.GetIndex(), new TableEntry(types.RecordType114, HandlerCache.lwn ?? (HandlerCache.lwn = new EntryCallback(lqf))));
        table.Add(types.RecordType172.GetIndex(), new TableEntry(types.RecordType172, HandlerCache.luk ?? (HandlerCache.luk = new EntryCallback(lqv))));
        table.Add(types.RecordType137.GetIndex(), new TableEntry(types.RecordType137, HandlerCache.lyo ?? (HandlerCache.lyo = new EntryCallback(lpw))));
        table.Add(types.RecordType057.GetIndex(), new TableEntry(types.RecordType057, HandlerCache.lui ?? (HandlerCache.lui = new EntryCallback(lne))));
        table.Add(types.RecordType189.GetIndex(), new TableEntry(types.RecordType189, HandlerCache.ltj ?? (HandlerCache.ltj = new EntryCallback(lkn))));
        table.Add(types.RecordType162.GetIndex(), new TableEntry(types.RecordType162, HandlerCache.lxa ?? (HandlerCache.lxa = new EntryCallback(lmu))));
        table.Add(types.RecordType178.GetIndex(), new TableEntry(types.RecordType178, HandlerCache.lsy ?? (HandlerCache.lsy = new EntryCallback(lqg))));
        // The key is the plain int value returned by GetIndex. No reference to RecordType156 is
        // kept in the key itself, only in the TableEntry value.
        table.Add(types.RecordType156.GetIndex(), new TableEntry(types.RecordType156, HandlerCache.lsx ?? (HandlerCache.lsx = new EntryCallback(lrg))));
        table.Add(types.RecordType199.GetIndex(), new TableEntry(types.RecordType199, HandlerCache.lxb ?? (HandlerCache.lxb = new EntryCallback(llv))));
        table.Add(types.RecordType138.GetIndex(), new TableEntry(types.RecordType138, HandlerCache.lxq ?? (HandlerCache.lxq = new EntryCallback(lql))));
        table.Add(types.RecordType155.GetIndex(), new TableEntry(types.RecordType155, HandlerCache.lxe ?? (HandlerCache.lxe = new EntryCallback(llo))));
        table.Add(types.RecordType076.GetIndex(), new TableEntry(types.RecordType076, HandlerCache.lwj ?? (HandlerCache.lwj = new EntryCallback(lnb))));
        table.Add(types.RecordType028.GetIndex(), new TableEntry(types.RecordType028, HandlerCache.lsv ?? (HandlerCache.lsv = new EntryCallback(lkl))));
        table.Add(types.RecordType042.GetIndex(), new TableEntry(types.RecordType042, HandlerCache.lwk ?? (HandlerCache.lwk = new EntryCallback(lqy))));
        table.Add(types.RecordType092.GetIndex(), new TableEntry(types.RecordType092, HandlerCache.lst ?? (HandlerCache.lst = new EntryCallback(llt))));
        table.Add(types.RecordType077.GetIndex(), new TableEntry(types.RecordType077, HandlerCache.lzj ?? (HandlerCache.lzj = new EntryCallback(lns))));
        table.Add(types.RecordType061.GetIndex(), new TableEntry(types.RecordType061, HandlerCache.lze ?? (HandlerCache.lze = new EntryCallback(ljt))));
        // A caller that fetches the entry by RecordType096's index gets the RecordType096 object
        // and the lnx delegate together. The two stay consistent as long as each line names the
        // same record type twice.
        table.Add(types.RecordType096.GetIndex(), new TableEntry(types.RecordType096, HandlerCache.luw ?? (HandlerCache.luw = new EntryCallback(lnx))));
        table.Add(types.RecordType062.GetIndex(), new TableEntry(types.RecordType062, HandlerCache.ltv ?? (HandlerCache.ltv = new EntryCallback(lon))));
        table.Add(types.RecordType180.GetIndex(), new TableEntry(types.RecordType180, HandlerCache.lyw ?? (HandlerCache.lyw = new EntryCallback(lpq))));
        table.Add(types.RecordType070.GetIndex(), new TableEntry(types.RecordType070, HandlerCache.lym ?? (HandlerCache.lym = new EntryCallback(lok))));
        table.Add(types.RecordType007.GetIndex(), new TableEntry(types.RecordType007, HandlerCache.lts ?? (HandlerCache.lts = new EntryCallback(ljm))));
        table.Add(types.RecordType127.GetIndex(), new TableEntry(types.RecordType127, HandlerCache.lwi ?? (HandlerCache.lwi = new EntryCallback(lpa))));
        table.Add(types.RecordType058.GetIndex(), new TableEntry(types.RecordType058, HandlerCache.lss ?? (HandlerCache.lss = new EntryCallback(lpo))));
        table.Add(types.RecordType041.GetIndex(), new TableEntry(types.RecordType041, HandlerCache.lxm ?? (HandlerCache.lxm = new EntryCallback(lmp))));
        table.Add(types.RecordType050.GetIndex(), new TableEntry(types.RecordType050, HandlerCache.lti ?? (HandlerCache.lti = new EntryCallback(lmq))));
        table.Add(types.RecordType200.GetIndex(), new TableEntry(types.RecordType200, HandlerCache.lsr ?? (HandlerCache.lsr = new EntryCallback(lqz))));
        // The cache field and the callback on each line follow no shared naming scheme, so the
        // pair must be kept together when lines are moved or edited. Swapping only the field would
        // make this entry reuse whatever delegate the other field already holds.
        table.Add(types.RecordType176.GetIndex(), new TableEntry(types.RecordType176, HandlerCache.lrv ?? (HandlerCache.lrv = new EntryCallback(lkq))));
        table.Add(types.RecordType017.GetIndex(), new TableEntry(types.RecordType017, HandlerCache.ltx ?? (HandlerCache.ltx = new EntryCallback(lpb))));
        table.Add(types.RecordType086.GetIndex(), new TableEntry(types.RecordType086, HandlerCache.lww ?? (HandlerCache.lww = new EntryCallback(lkz))));
        table.Add(types.RecordType103.GetIndex(), new TableEntry(types.RecordType103, HandlerCache.ltu ?? (HandlerCache.ltu = new EntryCallback(lnq))));
        table.Add(types.RecordType119.GetIndex(), new TableEntry(types.RecordType119, HandlerCache.lsf ?? (HandlerCache.lsf = new EntryCallback(lln))));
        table.Add(types.RecordType022.GetIndex(), new TableEntry(types.RecordType022, HandlerCache.lys ?? (HandlerCache.lys = new EntryCallback(ljy))));
        table.Add(types.RecordType083.GetIndex(), new TableEntry(types.RecordType083, HandlerCache.lxd ?? (HandlerCache.lxd = new EntryCallback(lmw))));
        table.Add(types.RecordType213.GetIndex(), new TableEntry(types.RecordType213, HandlerCache.lyi ?? (HandlerCache.lyi = new EntryCallback(lmf))));
        table.Add(types.RecordType105.GetIndex(), new TableEntry(types.RecordType105, HandlerCache.lug ?? (HandlerCache.lug = new EntryCallback(lmk))));
        table.Add(types.RecordType215.GetIndex(), new TableEntry(types.RecordType215, HandlerCache.lur ?? (HandlerCache.lur = new EntryCallback(loz))));
        // Methods such as lpx are only wrapped in delegates here and never called. Building the
        // table runs no callback code at all; the callbacks run only when a caller invokes an
        // entry's delegate.
        table.Add(types.RecordType157.GetIndex(), new TableEntry(types.RecordType157, HandlerCache.lue ?? (HandlerCache.lue = new EntryCallback(lpx))));
        table.Add(types.RecordType005.GetIndex(), new TableEntry(types.RecordType005, HandlerCache.ltb ?? (HandlerCache.ltb = new EntryCallback(lpy))));
        table.Add(types.RecordType210.GetIndex(), new TableEntry(types.RecordType210, HandlerCache.ltw ?? (HandlerCache.ltw = new EntryCallback(lov))));
        table.Add(types.RecordType003.GetIndex(), new TableEntry(types.RecordType003, HandlerCache.lth ?? (HandlerCache.lth = new EntryCallback(lop))));
        table.Add(types.RecordType212.GetIndex(), new TableEntry(types.RecordType212, HandlerCache.lza ?? (HandlerCache.lza = new EntryCallback(lpj))));
        table.Add(types.RecordType125.GetIndex(), new TableEntry(types.RecordType125, HandlerCache.lwf ?? (HandlerCache.lwf = new EntryCallback(lld))));
        table.Add(types.RecordType099.GetIndex(), new TableEntry(types.RecordType099, HandlerCache.lsm ?? (HandlerCache.lsm = new EntryCallback(lpk))));
        table.Add(types.RecordType012.GetIndex(), new TableEntry(types.RecordType012, HandlerCache.lyy ?? (HandlerCache.lyy = new EntryCallback(lpl))));
        table.Add(types.RecordType074.GetIndex(), new TableEntry(types.RecordType074, HandlerCache.lwu ?? (HandlerCache.lwu = new EntryCallback(lkc))));
        table.Add(types.RecordType151.GetIndex(), new TableEntry(types.RecordType151, HandlerCache.lyr ?? (HandlerCache.lyr = new EntryCallback(lqx))));
        // The first call stores a new delegate in lvl. A second call finds lvl non-null, skips the
        // construction, and its RecordType090 entry holds the same delegate as the first table's
        // entry.
        table.Add(types.RecordType090.GetIndex(), new TableEntry(types.RecordType090, HandlerCache.lvl ?? (HandlerCache.lvl = new EntryCallback(lpp))));
        table.Add(types.RecordType015.GetIndex(), new TableEntry(types.RecordType015, HandlerCache.lwo ?? (HandlerCache.lwo = new EntryCallback(lmt))));
        table.Add(types.RecordType159.GetIndex(), new TableEntry(types.RecordType159, HandlerCache.lul ?? (HandlerCache.lul = new EntryCallback(lpd))));
        table.Add(types.RecordType113.GetIndex(), new TableEntry(types.RecordType113, HandlerCache.luo ?? (HandlerCache.luo = new EntryCallback(lnj))));
        table.Add(types.RecordType207.GetIndex(), new TableEntry(types.RecordType207, HandlerCache.lzo ?? (HandlerCache.lzo = new EntryCallback(lnd))));
        table.Add(types.RecordType214.GetIndex(), new TableEntry(types.RecordType214, HandlerCache.luc ?? (HandlerCache.luc = new EntryCallback(llp))));
        table.Add(types.RecordType166.GetIndex(), new TableEntry(types.RecordType166, HandlerCache.ltm ?? (HandlerCache.ltm = new EntryCallback(lpz))));
        table.Add(types.RecordType088.GetIndex(), new TableEntry(types.RecordType088, HandlerCache.lvm ?? (HandlerCache.lvm = new EntryCallback(lkx))));
        table.Add(types.RecordType046.GetIndex(), new TableEntry(types.RecordType046, HandlerCache.lsh ?? (HandlerCache.lsh = new EntryCallback(lko))));
        table.Add(types.RecordType209.GetIndex(), new TableEntry(types.RecordType209, HandlerCache.lvt ?? (HandlerCache.lvt = new EntryCallback(loj))));
        table.Add(types.RecordType044.GetIndex(), new TableEntry(types.RecordType044, HandlerCache.lyl ?? (HandlerCache.lyl = new EntryCallback(llh))));
        table.Add(types.RecordType153.GetIndex(), new TableEntry(types.RecordType153, HandlerCache.luq ?? (HandlerCache.luq = new EntryCallback(lof))));
        table.Add(types.RecordType165.GetIndex(), new TableEntry(types.RecordType165, HandlerCache.lxl ?? (HandlerCache.lxl = new EntryCallback(lkg))));
        table.Add(types.RecordType014.GetIndex(), new TableEntry(types.RecordType014, HandlerCache.luu ?? (HandlerCache.luu = new EntryCallback(llr))));
        table.Add(types.RecordType150.GetIndex(), new TableEntry(types.RecordType150, HandlerCache.lru ?? (HandlerCache.lru = new EntryCallback(lky))));
        table.Add(types.RecordType185.GetIndex(), new TableEntry(types.RecordType185, HandlerCache.lyz ?? (HandlerCache.lyz = new EntryCallback(lno))));
        table.Add(types.RecordType177.GetIndex(), new TableEntry(types.RecordType177, HandlerCache.lzn ?? (HandlerCache.lzn = new EntryCallback(lmz))));
        table.Add(types.RecordType106.GetIndex(), new TableEntry(types.RecordType106, HandlerCache.lvc ?? (HandlerCache.lvc = new EntryCallback(lob))));
        table.Add(types.RecordType073.GetIndex(), new TableEntry(types.RecordType073, HandlerCache.lva ?? (HandlerCache.lva = new EntryCallback(ljq))));
        table.Add(types.RecordType040.GetIndex(), new TableEntry(types.RecordType040, HandlerCache.lsg ?? (HandlerCache.lsg = new EntryCallback(lmc))));
        // Every key is an int, so no key can be null. The duplicate-key check in Add is the
        // failure this method can raise on its own. An exception from GetIndex or from the
        // TableEntry constructor would also end the build without a result.
        table.Add(types.RecordType091.GetIndex(), new TableEntry(types.RecordType091, HandlerCache.lwy ?? (HandlerCache.lwy = new EntryCallback(lqr))));
        table.Add(types.RecordType135.GetIndex(), new TableEntry(types.RecordType135, HandlerCache.lzg ?? (HandlerCache.lzg = new EntryCallback(ljx))));
        table.Add(types.RecordType001.GetIndex(), new TableEntry(types.RecordType001, HandlerCache.lxy ?? (HandlerCache.lxy = new EntryCallback(lqs))));
        table.Add(types.RecordType187.GetIndex(), new TableEntry(types.RecordType187, HandlerCache.lus ?? (HandlerCache.lus = new EntryCallback(lku))));
        table.Add(types.RecordType101.GetIndex(), new TableEntry(types.RecordType101, HandlerCache.lxs ?? (HandlerCache.lxs = new EntryCallback(lnc))));
        table.Add(types.RecordType115.GetIndex(), new TableEntry(types.RecordType115, HandlerCache.ltc ?? (HandlerCache.ltc = new EntryCallback(lks))));
        table.Add(types.RecordType110.GetIndex(), new TableEntry(types.RecordType110, HandlerCache.lvv ?? (HandlerCache.lvv = new EntryCallback(lla))));
        table.Add(types.RecordType025.GetIndex(), new TableEntry(types.RecordType025, HandlerCache.ltd ?? (HandlerCache.ltd = new EntryCallback(lma))));
        table.Add(types.RecordType084.GetIndex(), new TableEntry(types.RecordType084, HandlerCache.lvu ?? (HandlerCache.lvu = new EntryCallback(lke))));
        table.Add(types.RecordType190.GetIndex(), new TableEntry(types.RecordType190, HandlerCache.lta ?? (HandlerCache.lta = new EntryCallback(lpm))));
        // Record types and callbacks are paired by line, not by name. RecordType190 goes with the
        // field lta and the method lpm, and nothing in those names links them, so a change to one
        // part of a line needs a check of the other two.
        table.Add(types.RecordType102.GetIndex(), new TableEntry(types.RecordType102, HandlerCache.lvd ?? (HandlerCache.lvd = new EntryCallback(loc))));
        table.Add(types.RecordType069.GetIndex(), new TableEntry(types.RecordType069, HandlerCache.lwq ?? (HandlerCache.lwq = new EntryCallback(lom))));
        table.Add(types.RecordType033.GetIndex(), new TableEntry(types.RecordType033, HandlerCache.ltf ?? (HandlerCache.ltf = new EntryCallback(ljp))));
        table.Add(types.RecordType206.GetIndex(), new TableEntry(types.RecordType206, HandlerCache.lyb ?? (HandlerCache.lyb = new EntryCallback(lmi))));
        table.Add(types.RecordType131.GetIndex(), new TableEntry(types.RecordType131, HandlerCache.lwg ?? (HandlerCache.lwg = new EntryCallback(lnr))));
        table.Add(types.RecordType204.GetIndex(), new TableEntry(types.RecordType204, HandlerCache.lsl ?? (HandlerCache.lsl = new EntryCallback(lkf))));
        table.Add(types.RecordType016.GetIndex(), new TableEntry(types.RecordType016, HandlerCache.lyv ?? (HandlerCache.lyv = new EntryCallback(lnz))));
        table.Add(types.RecordType169.GetIndex(), new TableEntry(types.RecordType169, HandlerCache.ltn ?? (HandlerCache.ltn = new EntryCallback(llf))));
        table.Add(types.RecordType035.GetIndex(), new TableEntry(types.RecordType035, HandlerCache.lyq ?? (HandlerCache.lyq = new EntryCallback(lot))));
        table.Add(types.RecordType140.GetIndex(), new TableEntry(types.RecordType140, HandlerCache.lye ?? (HandlerCache.lye = new EntryCallback(lpc))));
        table.Add(types.RecordType023.GetIndex(), new TableEntry(types.RecordType023, HandlerCache.lvb ?? (HandlerCache.lvb = new EntryCallback(lls))));
        table.Add(types.RecordType013.GetIndex(), new TableEntry(types.RecordType013, HandlerCache.lvw ?? (HandlerCache.lvw = new EntryCallback(lri))));
        // RecordType164 gets its own key here, with the callback cached in lzl. This Add
        // succeeds only while RecordType164's index differs from RecordType055's.
        table.Add(types.RecordType164.GetIndex(), new TableEntry(types.RecordType164, HandlerCache.lzl ?? (HandlerCache.lzl = new EntryCallback(lnn))));
        // The lines from here to the return add the last fourteen entries with the same key and
        // cached-callback pattern. When all succeed, the table holds exactly as many entries as
        // there are Add calls.
        table.Add(types.RecordType107.GetIndex(), new TableEntry(types.RecordType107, HandlerCache.lzf ?? (HandlerCache.lzf = new EntryCallback(lqi))));
        table.Add(types.RecordType158.GetIndex(), new TableEntry(types.RecordType158, HandlerCache.lvg ?? (HandlerCache.lvg = new EntryCallback(loo))));
        table.Add(types.RecordType121.GetIndex(), new TableEntry(types.RecordType121, HandlerCache.lyc ?? (HandlerCache.lyc = new EntryCallback(lkh))));
        table.Add(types.RecordType051.GetIndex(), new TableEntry(types.RecordType051, HandlerCache.lxp ?? (HandlerCache.lxp = new EntryCallback(lll))));
        table.Add(types.RecordType120.GetIndex(), new TableEntry(types.RecordType120, HandlerCache.lyh ?? (HandlerCache.lyh = new EntryCallback(llg))));
        table.Add(types.RecordType128.GetIndex(), new TableEntry(types.RecordType128, HandlerCache.lxk ?? (HandlerCache.lxk = new EntryCallback(loh))));
        table.Add(types.RecordType208.GetIndex(), new TableEntry(types.RecordType208, HandlerCache.lzd ?? (HandlerCache.lzd = new EntryCallback(lrh))));
        table.Add(types.RecordType192.GetIndex(), new TableEntry(types.RecordType192, HandlerCache.lvj ?? (HandlerCache.lvj = new EntryCallback(ljw))));
        table.Add(types.RecordType130.GetIndex(), new TableEntry(types.RecordType130, HandlerCache.lxz ?? (HandlerCache.lxz = new EntryCallback(lou))));
        table.Add(types.RecordType089.GetIndex(), new TableEntry(types.RecordType089, HandlerCache.luf ?? (HandlerCache.luf = new EntryCallback(lpu))));
        table.Add(types.RecordType060.GetIndex(), new TableEntry(types.RecordType060, HandlerCache.lum ?? (HandlerCache.lum = new EntryCallback(lnp))));
        table.Add(types.RecordType018.GetIndex(), new TableEntry(types.RecordType018, HandlerCache.lsj ?? (HandlerCache.lsj = new EntryCallback(lpg))));
        table.Add(types.RecordType093.GetIndex(), new TableEntry(types.RecordType093, HandlerCache.lyf ?? (HandlerCache.lyf = new EntryCallback(lle))));
        // RecordType142 is the last entry added. The method only calls Add, never the indexer
        // setter or Remove, so no entry is replaced or dropped after it has been inserted.
        table.Add(types.RecordType142.GetIndex(), new TableEntry(types.RecordType142, HandlerCache.lxi ?? (HandlerCache.lxi = new EntryCallback(lnf))));
        // The caller receives a writable Dictionary and may add, replace or remove entries. Those
        // changes stay in that caller's table, because each call builds a new one, while the
        // delegates in the HandlerCache fields remain shared.
        return table;
    }
}
