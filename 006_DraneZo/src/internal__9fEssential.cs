/// <summary>
/// Gathers small, separate contracts: a counter pair, a named-callback registrar, start and stop
/// control, and a two-overload resolver. It also holds a COM-visible DOM event listener, a
/// script-function delegate, a text formatter, and the CssUnit and AssignOperator enums.
/// </summary>
internal interface ICounter3
{
    int Count();
    long Total();
}
internal interface IRegistrar
{
    void Register(string name, global::System.Action<abmd.abmf> callback);
}
internal interface IRunnable
{
    void Start();
    void Stop();
}
internal interface IResolver3
{
    rwk Resolve(ITextSource source, bool strict);
    rwk Resolve(ITextSource source, bool strict, zor context);
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[RemoteAccess(AccessFlags.Com)]
[DomName("EventListener")]
internal interface IEventListener
{
    [DomName("handleEvent")]
    void HandleEvent(ErrorMessages evt);
}
internal delegate vad ScriptFunction(string name, vad thisObj, vad[] args);
internal interface ITextFormatter
{
    string Format(object value, aahw format);
}
internal enum CssUnit
{
    /// <summary>
    /// Em is pinned to 1, so the members run from 1 to 27, ending at Percentage. default(CssUnit)
    /// is 0, which matches no named unit.
    /// </summary>
    Em = 1, Ex, Ch, Rem, Vw, Vh, Vmin, Vmax,
    Cm, Mm, Q, In, Pc, Pt, Px,
    Deg, Grad, Rad, Turn,
    S, Ms, Hz, KHz,
    Dpi, Dpcm, Dppx,
    Percentage
}
internal interface IStructured
{
    global::DraneZo.LogicalStructure.StructureElement Element();
}
internal enum AssignOperator
{
    /// <summary>
    /// Assign takes the implicit value 0, so an unset AssignOperator reads as Assign; the other
    /// members follow as 1 to 15 in declaration order.
    /// </summary>
    Assign,
    PlusAssign,
    MinusAssign,
    TimesAssign,
    DivideAssign,
    ModuloAssign,
    BitwiseAndAssign,
    BitwiseOrAssign,
    BitwiseXorAssign,
    LeftShiftAssign,
    RightShiftAssign,
    UnsignedRightShiftAssign,
    ExponentiationAssign,
    NullishAssign,
    AndAssign,
    OrAssign
}
