/*
 * Builds a lookup table from integer keys to entries, each pairing a handle taken from a
 * FieldHandleSource with an EntryValue wrapped around a member of this class. The key for each row
 * comes from calling acfk() on a handle, and a local Register helper does that work for almost
 * every row. One row is built by hand so that the key comes from one handle while the stored entry
 * carries a different handle. Every key must be distinct, because the rows are added with
 * Dictionary.Add. Each call builds and returns a fresh dictionary, so nothing is shared between
 * callers.
 */
using System.Collections.Generic;

#pragma warning disable
internal sealed partial class FieldHandleTable
{
    /// <summary>
    /// Returns a new dictionary on every call; the caller owns it, and nothing here caches it. The
    /// method reads fields of the source argument and members of this class, and changes neither.
    /// If any Add throws, the half-filled table is dropped and the exception goes to the caller.
    /// The insertion order does not change what a lookup returns, but it does decide which row
    /// fails first when two keys collide.
    /// </summary>
    private static Dictionary<int, TableEntry> CreateEntryMap(FieldHandleSource source)
    {
        // The starting capacity of 256 is above the row count: 93 Register calls before the
        // hand-built row, 1 hand-built row and 111 calls after it make 205 entries. So the table
        // should not need to grow while it is being filled. If more than about 50 rows are added,
        // the dictionary will resize on its own, which is correct but costs a rehash.
        var table = new Dictionary<int, TableEntry>(256);

        // This local function captures the table variable from the enclosing method, so it can
        // only add to the dictionary being built in this call. Each entry stores the handle it was
        // keyed by, so a caller that looks up a key gets back that handle next to its value.
        void Register(FieldHandle handle, EntryValue value)
        {
            // The handle's acfk() result is the only key, so two handles that give the same
            // integer clash here. Dictionary.Add throws an ArgumentException on a duplicate key
            // instead of overwriting it. That makes a repeated or colliding handle stop the build
            // at once rather than silently replacing an earlier row.
            table.Add(handle.acfk(), new TableEntry(handle, value));
        }

        // Each row pairs one source handle with one member of this class. To add a row, append
        // another Register call with a handle that is not already used. Reusing a handle, or using
        // one whose acfk() matches an existing key, makes the Add inside Register throw.
        Register(source.achv, new EntryValue(gwyk));
        Register(source.acjf, new EntryValue(gwzh));
        Register(source.achb, new EntryValue(gxcn));
        Register(source.acip, new EntryValue(gwvy));
        Register(source.acog, new EntryValue(gwwk));
        Register(source.aclz, new EntryValue(gxdb));
        Register(source.achp, new EntryValue(gwrz));
        Register(source.acmj, new EntryValue(gwvf));
        Register(source.aclf, new EntryValue(gwxk));
        Register(source.acib, new EntryValue(gwto));
        Register(source.ackv, new EntryValue(gxan));
        Register(source.acli, new EntryValue(gwuh));
        Register(source.acoj, new EntryValue(gwtg));
        Register(source.aclo, new EntryValue(gwsd));
        Register(source.acgu, new EntryValue(gwrr));
        Register(source.acjs, new EntryValue(gwyx));
        Register(source.acmn, new EntryValue(gwvh));
        Register(source.acjz, new EntryValue(gwsw));
        Register(source.acho, new EntryValue(gxah));
        Register(source.acmk, new EntryValue(gwzc));
        Register(source.achc, new EntryValue(gwvi));
        Register(source.acmt, new EntryValue(gxaf));
        Register(source.achi, new EntryValue(gwxc));
        Register(source.acij, new EntryValue(gxdr));
        Register(source.acnl, new EntryValue(gwzs));
        Register(source.acio, new EntryValue(gwsh));
        Register(source.aciq, new EntryValue(gxck));
        Register(source.acha, new EntryValue(gxcu));
        Register(source.acok, new EntryValue(gxdh));
        Register(source.acnj, new EntryValue(gxef));
        Register(source.acoy, new EntryValue(gwsx));
        Register(source.ackc, new EntryValue(gwyt));
        Register(source.acie, new EntryValue(gwyh));
        Register(source.achh, new EntryValue(gwrq));
        Register(source.achl, new EntryValue(gwxx));
        Register(source.aciy, new EntryValue(gwwb));
        Register(source.acgt, new EntryValue(gwwa));
        Register(source.acis, new EntryValue(gwrw));
        Register(source.aclv, new EntryValue(gwxo));
        Register(source.acon, new EntryValue(gxdx));
        Register(source.acin, new EntryValue(gwys));
        Register(source.ackl, new EntryValue(gwyi));
        Register(source.acmo, new EntryValue(gxaj));
        Register(source.aclu, new EntryValue(gxec));
        Register(source.ackb, new EntryValue(gwte));
        Register(source.acjy, new EntryValue(gwve));
        Register(source.ackh, new EntryValue(gxcp));
        Register(source.acos, new EntryValue(gwwn));
        Register(source.ackp, new EntryValue(gxes));
        Register(source.aclq, new EntryValue(gwrf));
        Register(source.ackq, new EntryValue(gwws));
        Register(source.achj, new EntryValue(gwsz));
        Register(source.aclb, new EntryValue(gxcw));
        Register(source.acof, new EntryValue(gxeg));
        Register(source.achr, new EntryValue(gwwm));
        Register(source.acoc, new EntryValue(gwzm));
        Register(source.acnd, new EntryValue(gxbf));
        Register(source.acje, new EntryValue(gwrn));
        Register(source.acnr, new EntryValue(gwyb));
        Register(source.acle, new EntryValue(gxdq));
        Register(source.achq, new EntryValue(gxer));
        Register(source.ackr, new EntryValue(gwzt));
        Register(source.acmb, new EntryValue(gwvz));
        Register(source.acjr, new EntryValue(gxeb));
        Register(source.acji, new EntryValue(gwud));
        Register(source.acnx, new EntryValue(gwut));
        Register(source.acnf, new EntryValue(gwwe));
        Register(source.aclc, new EntryValue(gxak));
        Register(source.acom, new EntryValue(gwsa));
        Register(source.acny, new EntryValue(gxaq));
        Register(source.acil, new EntryValue(gwwx));
        Register(source.acmg, new EntryValue(gwwl));
        Register(source.acna, new EntryValue(gwss));
        Register(source.acoz, new EntryValue(gwsn));
        Register(source.acmf, new EntryValue(gxal));
        Register(source.acnp, new EntryValue(gwrv));
        Register(source.acjt, new EntryValue(gwxd));
        Register(source.ackx, new EntryValue(gwsf));
        Register(source.acnb, new EntryValue(gwwp));
        Register(source.acjn, new EntryValue(gwtp));
        Register(source.aclp, new EntryValue(gwvo));
        Register(source.ackz, new EntryValue(gwvp));
        Register(source.acop, new EntryValue(gwvq));
        Register(source.achm, new EntryValue(gwuf));
        Register(source.acko, new EntryValue(gxcz));
        Register(source.ackg, new EntryValue(gxbm));
        Register(source.aclg, new EntryValue(gwvb));
        Register(source.achn, new EntryValue(gwtz));
        Register(source.achw, new EntryValue(gwxv));
        Register(source.ackk, new EntryValue(gwry));
        Register(source.acku, new EntryValue(gxbw));
        Register(source.ackn, new EntryValue(gwzx));
        Register(source.acoe, new EntryValue(gwrm));

        // This row skips Register because its key and its stored handle differ. The key comes from
        // acix, but the entry holds the acie handle.
        FieldHandle aliasKey = source.acix;
        // After this line, the acix key and the acie key (registered above with gwyh) both map to
        // entries carrying the acie handle, but with different values: gwvd here and gwyh there.
        // Routing this row through Register would key it by acie a second time and throw. The row
        // still uses Add, so it throws if acix.acfk() equals a key that is already in the table.
        table.Add(aliasKey.acfk(), new TableEntry(source.acie, new EntryValue(gwvd)));

        // Registration continues with the same rules as the first block. The 111 rows from here to
        // the end only need keys that are distinct from every earlier key, including the acix key
        // added just above.
        Register(source.acmc, new EntryValue(gwup));
        Register(source.acju, new EntryValue(gwzb));
        Register(source.acjc, new EntryValue(gwtn));
        Register(source.acgz, new EntryValue(gwux));
        Register(source.acks, new EntryValue(gwym));
        Register(source.acns, new EntryValue(gxcb));
        Register(source.acit, new EntryValue(gxcf));
        Register(source.acoq, new EntryValue(gxem));
        Register(source.acox, new EntryValue(gwrg));
        Register(source.aclk, new EntryValue(gwxm));
        Register(source.acig, new EntryValue(gwzl));
        Register(source.achf, new EntryValue(gwtw));
        Register(source.aciu, new EntryValue(gwxf));
        Register(source.acic, new EntryValue(gxbp));
        Register(source.aciw, new EntryValue(gxau));
        Register(source.acmr, new EntryValue(gxby));
        Register(source.acjj, new EntryValue(gxdd));
        Register(source.acoh, new EntryValue(gwzn));
        Register(source.acja, new EntryValue(gxbx));
        Register(source.acme, new EntryValue(gwvn));
        Register(source.acoi, new EntryValue(gwtk));
        Register(source.ackf, new EntryValue(gxag));
        Register(source.achx, new EntryValue(gwzi));
        Register(source.acor, new EntryValue(gwwz));
        Register(source.acjb, new EntryValue(gwzp));
        Register(source.ache, new EntryValue(gwvr));
        Register(source.acjv, new EntryValue(gwwo));
        Register(source.acnn, new EntryValue(gxbd));
        Register(source.acmu, new EntryValue(gwxh));
        Register(source.ackm, new EntryValue(gwvx));
        Register(source.acmm, new EntryValue(gwzw));
        Register(source.achd, new EntryValue(gwyo));
        Register(source.acmi, new EntryValue(gwti));
        Register(source.aclj, new EntryValue(gwxg));
        Register(source.acmq, new EntryValue(gwyd));
        Register(source.acgw, new EntryValue(gwsj));
        Register(source.achg, new EntryValue(gxcg));
        Register(source.achy, new EntryValue(gwvk));
        Register(source.acmw, new EntryValue(gxet));
        Register(source.ackd, new EntryValue(gwvg));
        Register(source.ackt, new EntryValue(gwsi));
        Register(source.acid, new EntryValue(gxee));
        Register(source.acll, new EntryValue(gxax));
        Register(source.acml, new EntryValue(gwwh));
        Register(source.acnq, new EntryValue(gwxu));
        Register(source.acii, new EntryValue(gwug));
        Register(source.achu, new EntryValue(gwyg));
        Register(source.acjp, new EntryValue(gwxq));
        Register(source.achz, new EntryValue(gwvm));
        Register(source.acnz, new EntryValue(gwyq));
        Register(source.acma, new EntryValue(gwrh));
        Register(source.acjg, new EntryValue(gwxy));
        Register(source.acnu, new EntryValue(gxcj));
        Register(source.acia, new EntryValue(gwzf));
        Register(source.acim, new EntryValue(gwsg));
        Register(source.achs, new EntryValue(gwww));
        Register(source.acou, new EntryValue(gwuj));
        Register(source.acls, new EntryValue(gxel));
        Register(source.acmp, new EntryValue(gxbu));
        Register(source.acnw, new EntryValue(gwzy));
        Register(source.aclw, new EntryValue(gwwv));
        Register(source.acot, new EntryValue(gxdv));
        Register(source.acif, new EntryValue(gwvw));
        Register(source.acki, new EntryValue(gxda));
        Register(source.acnt, new EntryValue(gwtv));
        Register(source.acod, new EntryValue(gwty));
        Register(source.ackw, new EntryValue(gwsk));
        Register(source.acjm, new EntryValue(gwxe));
        Register(source.acol, new EntryValue(gxbo));
        Register(source.acke, new EntryValue(gxez));
        Register(source.aclx, new EntryValue(gwxr));
        Register(source.acoo, new EntryValue(gxdy));
        Register(source.acjq, new EntryValue(gwxb));
        Register(source.acjh, new EntryValue(gwuk));
        Register(source.acnk, new EntryValue(gwyz));
        Register(source.acmz, new EntryValue(gxeh));
        Register(source.acmx, new EntryValue(gxab));
        Register(source.acnv, new EntryValue(gwtt));
        Register(source.acik, new EntryValue(gxej));
        Register(source.acht, new EntryValue(gwst));
        Register(source.acgx, new EntryValue(gwzu));
        Register(source.acnm, new EntryValue(gwvt));
        Register(source.acni, new EntryValue(gwwf));
        Register(source.aciv, new EntryValue(gxdu));
        Register(source.ackj, new EntryValue(gxct));
        Register(source.acln, new EntryValue(gwub));
        Register(source.acld, new EntryValue(gxbr));
        Register(source.acjo, new EntryValue(gxbg));
        Register(source.acla, new EntryValue(gwro));
        Register(source.acgy, new EntryValue(gwwc));
        Register(source.achk, new EntryValue(gwze));
        Register(source.acjx, new EntryValue(gwtd));
        Register(source.acmh, new EntryValue(gwwu));
        Register(source.acmy, new EntryValue(gwxw));
        Register(source.acjw, new EntryValue(gxbb));
        Register(source.acno, new EntryValue(gwxl));
        Register(source.acng, new EntryValue(gxdn));
        Register(source.aclm, new EntryValue(gxdi));
        Register(source.aclt, new EntryValue(gxaa));
        Register(source.acih, new EntryValue(gxdw));
        Register(source.acir, new EntryValue(gxdj));
        Register(source.acov, new EntryValue(gxea));
        Register(source.acka, new EntryValue(gxbl));
        Register(source.acly, new EntryValue(gwxn));
        Register(source.acjd, new EntryValue(gxai));
        Register(source.acgv, new EntryValue(gxen));
        Register(source.acnc, new EntryValue(gxav));
        Register(source.acmv, new EntryValue(gxeu));
        Register(source.acms, new EntryValue(gwsu));
        Register(source.acky, new EntryValue(gxch));
        // This is the last row; the same uniqueness rule applies to it. A new row can go anywhere
        // in either block, as long as its key does not collide with any other.
        Register(source.aclr, new EntryValue(gxae));

        // Reaching this return means all 205 Add calls succeeded, so every key is distinct. A
        // lookup with any other integer finds no entry; with TryGetValue the caller gets false,
        // and with the indexer the dictionary throws.
        return table;
    }
}
