/*
 * Follows the visitor pattern, with thirty-six Visit overloads, one per node type. The compiler
 * picks the overload from the argument's static type, so a node held as a base type won't reach
 * its specific overload without a cast. Adding a node type means adding an overload here and
 * implementing it in every class that implements this interface.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IVisitorTarget
{
    void Visit(zns node);

    void Visit(xrb node);

    void Visit(zmu node);

    void Visit(fuk node);

    void Visit(abeh node);

    void Visit(qu node);

    void Visit(htg node);

    void Visit(aazs node);

    void Visit(yon node);

    void Visit(qed node);

    void Visit(elc node);

    void Visit(qc node);

    void Visit(zcy node);

    void Visit(pmm node);

    void Visit(aakx node);

    void Visit(zol node);

    void Visit(gpb node);

    void Visit(ivx node);

    void Visit(lfr node);

    void Visit(snz node);

    void Visit(mmm node);

    void Visit(bpv node);

    void Visit(xif node);

    void Visit(ldm node);

    void Visit(lyl node);

    void Visit(hpw node);

    void Visit(mtz node);

    void Visit(mew node);

    void Visit(gt node);

    void Visit(nsq node);

    void Visit(uah node);

    void Visit(bkp node);

    void Visit(elz node);

    void Visit(ygf node);

    void Visit(dfo node);

    void Visit(cfd node);
}
