/// <summary>
/// Declares a visitor with thirty-six Visit overloads, one per element type. C# chooses the
/// overload from the argument's compile-time type, so an element that passes itself as this reaches
/// its own overload. Adding an element type needs a new overload here and an implementation in
/// every visitor.
/// </summary>
internal interface IElementVisitor4
{
    void Visit(rn element);

    void Visit(izb element);

    void Visit(rrm element);

    void Visit(uqh element);

    void Visit(hth element);

    void Visit(hoq element);

    void Visit(pew element);

    void Visit(qul element);

    void Visit(ewj element);

    void Visit(xul element);

    void Visit(fsh element);

    void Visit(kxa element);

    void Visit(tmr element);

    void Visit(egp element);

    void Visit(fnb element);

    void Visit(lcm element);

    void Visit(xeb element);

    void Visit(nxz element);

    void Visit(rm element);

    void Visit(npd element);

    void Visit(sd element);

    void Visit(unb element);

    void Visit(dof element);

    void Visit(qmo element);

    void Visit(rtx element);

    void Visit(aqs element);

    void Visit(owp element);

    void Visit(cyu element);

    void Visit(bhb element);

    void Visit(teb element);

    void Visit(ipo element);

    void Visit(hku element);

    void Visit(uzk element);

    void Visit(icx element);

    void Visit(edu element);

    void Visit(xua element);
}
