/// <summary>
/// Holds 55 fixed descriptors, each pairing an ordinal with a text taken from StringTable5, plus a
/// shared static list of registered descriptors. The static constructor creates the list first and
/// then builds Option0 to Option54 in ordinal order. Each constructor call with the default
/// register flag appends itself, so the list ends up holding every Option in ordinal order. GetAll
/// and GetEnumerator both expose that same list. RegisterDefaults fills it again only when it is
/// found empty. Descriptors built with register set to false stay outside the list.
/// </summary>
internal sealed class BoolDescriptorBase
{
    /// <summary>
    /// Shared registry for all descriptors. Every constructor call with register true appends to
    /// it, so it must exist before the first Option is built.
    /// </summary>
    private static readonly System.Collections.Generic.List<BoolDescriptorBase> items;
    /// <summary>
    /// Option0 to Option54 get ordinals 0 to 54 matching their suffix, so after type setup
    /// GetAll()[17] is Option17 with ordinal 17.
    /// </summary>
    internal static readonly BoolDescriptorBase Option0;
    internal static readonly BoolDescriptorBase Option1;
    internal static readonly BoolDescriptorBase Option2;
    internal static readonly BoolDescriptorBase Option3;
    internal static readonly BoolDescriptorBase Option4;
    internal static readonly BoolDescriptorBase Option5;
    internal static readonly BoolDescriptorBase Option6;
    internal static readonly BoolDescriptorBase Option7;
    internal static readonly BoolDescriptorBase Option8;
    internal static readonly BoolDescriptorBase Option9;
    internal static readonly BoolDescriptorBase Option10;
    internal static readonly BoolDescriptorBase Option11;
    internal static readonly BoolDescriptorBase Option12;
    internal static readonly BoolDescriptorBase Option13;
    internal static readonly BoolDescriptorBase Option14;
    internal static readonly BoolDescriptorBase Option15;
    internal static readonly BoolDescriptorBase Option16;
    internal static readonly BoolDescriptorBase Option17;
    internal static readonly BoolDescriptorBase Option18;
    internal static readonly BoolDescriptorBase Option19;
    internal static readonly BoolDescriptorBase Option20;
    internal static readonly BoolDescriptorBase Option21;
    internal static readonly BoolDescriptorBase Option22;
    internal static readonly BoolDescriptorBase Option23;
    internal static readonly BoolDescriptorBase Option24;
    internal static readonly BoolDescriptorBase Option25;
    internal static readonly BoolDescriptorBase Option26;
    internal static readonly BoolDescriptorBase Option27;
    internal static readonly BoolDescriptorBase Option28;
    internal static readonly BoolDescriptorBase Option29;
    internal static readonly BoolDescriptorBase Option30;
    internal static readonly BoolDescriptorBase Option31;
    internal static readonly BoolDescriptorBase Option32;
    internal static readonly BoolDescriptorBase Option33;
    internal static readonly BoolDescriptorBase Option34;
    internal static readonly BoolDescriptorBase Option35;
    internal static readonly BoolDescriptorBase Option36;
    internal static readonly BoolDescriptorBase Option37;
    internal static readonly BoolDescriptorBase Option38;
    internal static readonly BoolDescriptorBase Option39;
    internal static readonly BoolDescriptorBase Option40;
    internal static readonly BoolDescriptorBase Option41;
    internal static readonly BoolDescriptorBase Option42;
    internal static readonly BoolDescriptorBase Option43;
    internal static readonly BoolDescriptorBase Option44;
    internal static readonly BoolDescriptorBase Option45;
    internal static readonly BoolDescriptorBase Option46;
    internal static readonly BoolDescriptorBase Option47;
    internal static readonly BoolDescriptorBase Option48;
    internal static readonly BoolDescriptorBase Option49;
    internal static readonly BoolDescriptorBase Option50;
    internal static readonly BoolDescriptorBase Option51;
    internal static readonly BoolDescriptorBase Option52;
    internal static readonly BoolDescriptorBase Option53;
    internal static readonly BoolDescriptorBase Option54;
    /// <summary>
    /// Fixed at construction. Nothing checks it for uniqueness, so two descriptors may share an
    /// ordinal.
    /// </summary>
    private readonly int ordinal;
    private readonly string text;

    /// <summary>
    /// Инициализация
    /// </summary>
    /// <param name="number">Номер типа</param>
    /// <param name="name">Строковое обозначение</param>
    /// <param name="register">Признак необходимости внутренней регистрации в статическом списке</param>
    internal BoolDescriptorBase(int number, string name, bool register = true)
    {
        ordinal = number;
        text = name;
        // With the default true, the new descriptor joins the shared list. Passing false keeps it
        // out of GetAll and GetEnumerator while it still carries an ordinal and text.
        if (register) Register(this);
    }
    /// <summary>
    /// Runs once, before the first use of any static member or constructor of the type, so the list
    /// and all Options are ready together.
    /// </summary>
    static BoolDescriptorBase()
    {
        // Must stay above the Option assignments. If it came later, the first constructor's
        // Register call would hit a null list and type setup would fail.
        items = new System.Collections.Generic.List<BoolDescriptorBase>();

        // Each line builds and registers one descriptor, so list index and ordinal stay equal for
        // as long as nothing else is added in between.
        Option0 = new BoolDescriptorBase(0, StringTable5.Lookup(-843642016));
        Option1 = new BoolDescriptorBase(1, StringTable5.Lookup(-843641987));
        Option2 = new BoolDescriptorBase(2, StringTable5.Lookup(-843642099));
        Option3 = new BoolDescriptorBase(3, StringTable5.Lookup(-843642085));
        Option4 = new BoolDescriptorBase(4, StringTable5.Lookup(-843642057));
        Option5 = new BoolDescriptorBase(5, StringTable5.Lookup(-843641919));
        Option6 = new BoolDescriptorBase(6, StringTable5.Lookup(-843641889));
        Option7 = new BoolDescriptorBase(7, StringTable5.Lookup(-843641876));
        Option8 = new BoolDescriptorBase(8, StringTable5.Lookup(-843641982));
        Option9 = new BoolDescriptorBase(9, StringTable5.Lookup(-843641954));
        Option10 = new BoolDescriptorBase(10, StringTable5.Lookup(-843641941));
        Option11 = new BoolDescriptorBase(11, StringTable5.Lookup(-843641926));
        Option12 = new BoolDescriptorBase(12, StringTable5.Lookup(-843639726));
        Option13 = new BoolDescriptorBase(13, StringTable5.Lookup(-843639703));
        Option14 = new BoolDescriptorBase(14, StringTable5.Lookup(-843639806));
        Option15 = new BoolDescriptorBase(15, StringTable5.Lookup(-843639769));
        Option16 = new BoolDescriptorBase(16, StringTable5.Lookup(-843639747));
        Option17 = new BoolDescriptorBase(17, StringTable5.Lookup(-844666387));
        Option18 = new BoolDescriptorBase(18, StringTable5.Lookup(-843639605));
        Option19 = new BoolDescriptorBase(19, StringTable5.Lookup(-843639579));
        Option20 = new BoolDescriptorBase(20, StringTable5.Lookup(-844942965));
        Option21 = new BoolDescriptorBase(21, StringTable5.Lookup(-844674109));
        Option22 = new BoolDescriptorBase(22, StringTable5.Lookup(-844908473));
        Option23 = new BoolDescriptorBase(23, StringTable5.Lookup(-843639563));
        Option24 = new BoolDescriptorBase(24, StringTable5.Lookup(-843639558));
        Option25 = new BoolDescriptorBase(25, StringTable5.Lookup(-843639659));
        Option26 = new BoolDescriptorBase(26, StringTable5.Lookup(-843639646));
        Option27 = new BoolDescriptorBase(27, StringTable5.Lookup(-843639629));
        Option28 = new BoolDescriptorBase(28, StringTable5.Lookup(-843639484));
        Option29 = new BoolDescriptorBase(29, StringTable5.Lookup(-843639466));
        Option30 = new BoolDescriptorBase(30, StringTable5.Lookup(-843639454));
        Option31 = new BoolDescriptorBase(31, StringTable5.Lookup(-843639426));
        Option32 = new BoolDescriptorBase(32, StringTable5.Lookup(-843639541));
        Option33 = new BoolDescriptorBase(33, StringTable5.Lookup(-843639517));
        Option34 = new BoolDescriptorBase(34, StringTable5.Lookup(-843639504));
        Option35 = new BoolDescriptorBase(35, StringTable5.Lookup(-843639348));
        Option36 = new BoolDescriptorBase(36, StringTable5.Lookup(-843639323));
        Option37 = new BoolDescriptorBase(37, StringTable5.Lookup(-843639297));
        Option38 = new BoolDescriptorBase(38, StringTable5.Lookup(-843639415));
        Option39 = new BoolDescriptorBase(39, StringTable5.Lookup(-843639396));
        Option40 = new BoolDescriptorBase(40, StringTable5.Lookup(-843639384));
        Option41 = new BoolDescriptorBase(41, StringTable5.Lookup(-843639228));
        Option42 = new BoolDescriptorBase(42, StringTable5.Lookup(-843639212));
        Option43 = new BoolDescriptorBase(43, StringTable5.Lookup(-843639186));
        Option44 = new BoolDescriptorBase(44, StringTable5.Lookup(-843645176));
        Option45 = new BoolDescriptorBase(45, StringTable5.Lookup(-843639171));
        Option46 = new BoolDescriptorBase(46, StringTable5.Lookup(-843639284));
        Option47 = new BoolDescriptorBase(47, StringTable5.Lookup(-843639260));
        Option48 = new BoolDescriptorBase(48, StringTable5.Lookup(-843639234));
        Option49 = new BoolDescriptorBase(49, StringTable5.Lookup(-843639092));
        Option50 = new BoolDescriptorBase(50, StringTable5.Lookup(-844725599));
        Option51 = new BoolDescriptorBase(51, StringTable5.Lookup(-843639078));
        Option52 = new BoolDescriptorBase(52, StringTable5.Lookup(-843639050));
        Option53 = new BoolDescriptorBase(53, StringTable5.Lookup(-843639167));
        Option54 = new BoolDescriptorBase(54, StringTable5.Lookup(-843639140));

        // At this point the list already holds 55 entries because every constructor above
        // registered itself, so this branch does not add anything. If it also ran after those
        // calls, each Option would appear twice.
        if (items.Count == 0) RegisterDefaults();
    }
    /// <summary>
    /// Идентификатор типа
    /// </summary>
    /// <returns>Идентификатор типа</returns>
    internal int GetOrdinal()
    {
        return ordinal;
    }
    /// <summary>
    /// Строковое обозначение типа
    /// </summary>
    /// <returns>Строковое обозначение типа</returns>
    internal string GetText()
    {
        return text;
    }
    /// <summary>
    /// Регистрация типа
    /// </summary>
    /// <param name="descriptor">Тип</param>
    internal static void Register(BoolDescriptorBase descriptor)
    {
        // Appends with no check, so null or a descriptor that is already listed is added again,
        // and the order of registration is the list order.
        items.Add(descriptor);
    }
    /// <summary>
    /// Получает список зарегистрированных типов
    /// </summary>
    /// <returns>Список типов</returns>
    internal static System.Collections.Generic.List<BoolDescriptorBase> GetAll()
    {
        // Returns the live list rather than a copy. A caller that adds, removes or clears entries
        // changes what GetEnumerator later yields.
        return items;
    }
    /// <summary>
    /// Регистрация предопределённых типов
    /// </summary>
    private static void RegisterDefaults()
    {
        // Appends in ordinal order after whatever the list already holds. It is only reached when
        // the list is empty, so the result then mirrors the static constructor's order.
        Register(Option0);
        Register(Option1);
        Register(Option2);
        Register(Option3);
        Register(Option4);
        Register(Option5);
        Register(Option6);
        Register(Option7);
        Register(Option8);
        Register(Option9);
        Register(Option10);
        Register(Option11);
        Register(Option12);
        Register(Option13);
        Register(Option14);
        Register(Option15);
        Register(Option16);
        Register(Option17);
        Register(Option18);
        Register(Option19);
        Register(Option20);
        Register(Option21);
        Register(Option22);
        Register(Option23);
        Register(Option24);
        Register(Option25);
        Register(Option26);
        Register(Option27);
        Register(Option28);
        Register(Option29);
        Register(Option30);
        Register(Option31);
        Register(Option32);
        Register(Option33);
        Register(Option34);
        Register(Option35);
        Register(Option36);
        Register(Option37);
        Register(Option38);
        Register(Option39);
        Register(Option40);
        Register(Option41);
        Register(Option42);
        Register(Option43);
        Register(Option44);
        Register(Option45);
        Register(Option46);
        Register(Option47);
        Register(Option48);
        Register(Option49);
        Register(Option50);
        Register(Option51);
        Register(Option52);
        Register(Option53);
        Register(Option54);
    }
    /// <summary>
    /// Итератор по зарегистрированным типам
    /// </summary>
    /// <returns>Итератор типов</returns>
    internal static System.Collections.Generic.IEnumerator<BoolDescriptorBase> GetEnumerator()
    {
        // The list can only be empty here if a caller cleared it through GetAll. In that case the
        // 55 Options are restored before enumeration begins.
        if (items.Count == 0) RegisterDefaults();
        // The List enumerator throws InvalidOperationException if the list is changed while it is
        // being walked.
        return items.GetEnumerator();
    }
}
