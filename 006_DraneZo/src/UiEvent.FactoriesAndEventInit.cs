[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("UIEvent")]
[Priority(PriorityLevel.Elevated)]
internal partial class UiEvent : DomEvent
{
    /// <summary>
    /// Set only by the constructor, through the private setters.
    /// </summary>
    private IWindow view;
    private long detail;
    /// <summary>
    /// Copies view and detail out of init once. Later SetView or SetDetail calls on the same init
    /// do not change this event.
    /// </summary>
    private UiEvent(string type, UiEvent.EventInit init) : base(type, init)
    {
        View = init.GetView();
        Detail = init.GetDetail();
    }
    /// <summary>
    /// The four factories differ only in the event type string they pass to Build.
    /// </summary>
    internal static DomEvent CreateStandard(UiEvent.EventInit init)
    {
        return Build(StringTable5.Lookup(-845014512), init);
    }
    internal static DomEvent CreateBasic(UiEvent.EventInit init)
    {
        return Build(StringTable5.Lookup(-845005143), init);
    }
    internal static DomEvent CreateDetailed(UiEvent.EventInit init)
    {
        return Build(StringTable5.Lookup(-845014751), init);
    }
    internal static DomEvent CreateCustom(UiEvent.EventInit init)
    {
        return Build(StringTable5.Lookup(-844764351), init);
    }
    /// <summary>
    /// Marks init as trusted before constructing, so the flag is already in init when the
    /// constructors receive it. The caller's init object is changed in place and stays marked after
    /// this call.
    /// </summary>
    internal static DomEvent Build(string type, UiEvent.EventInit init)
    {
        init.SetIsTrusted(true);
        return new UiEvent(type, init);
    }
    [DomName("view")]
    public IWindow View
    {
        get
        {
            return view;
        }
        private set
        {
            view = value;
        }
    }
    /// <summary>
    /// Detail is a 64-bit value, matching the long stored by EventInit.SetDetail.
    /// </summary>
    [DomName("detail")]
    public long Detail
    {
        get
        {
            return detail;
        }
        private set
        {
            detail = value;
        }
    }
    internal partial class EventInit : DomEvent.EventInit
    {
        /// <summary>
        /// Stores the view under a looked-up key in the base dictionary. The UiEvent constructor
        /// reads it back through GetView.
        /// </summary>
        public void SetView(IWindow view)
        {
            base[StringTable5.Lookup(-844747219)] = view;
        }
        /// <summary>
        /// Boxes the long into the base dictionary; GetDetail is what the constructor reads back.
        /// </summary>
        public void SetDetail(long detail)
        {
            base[StringTable5.Lookup(-845016141)] = detail;
        }
    }
    /// <summary>
    /// Adds fourteen boolean setters, each writing under its own looked-up key. Nothing in this
    /// class reads them back.
    /// </summary>
    internal class FlagEventInit : UiEvent.EventInit
    {
        public void SetFlag01(bool value)
        {
            base[StringTable5.Lookup(-845007529)] = value;
        }
        public void SetFlag02(bool value)
        {
            base[StringTable5.Lookup(-845007527)] = value;
        }
        public void SetFlag03(bool value)
        {
            base[StringTable5.Lookup(-845007510)] = value;
        }
        public void SetFlag04(bool value)
        {
            base[StringTable5.Lookup(-845007491)] = value;
        }
        public void SetFlag05(bool value)
        {
            base[StringTable5.Lookup(-844940528)] = value;
        }
        public void SetFlag06(bool value)
        {
            base[StringTable5.Lookup(-844940503)] = value;
        }
        public void SetFlag07(bool value)
        {
            base[StringTable5.Lookup(-844940350)] = value;
        }
        public void SetFlag08(bool value)
        {
            base[StringTable5.Lookup(-844940335)] = value;
        }
        public void SetFlag09(bool value)
        {
            base[StringTable5.Lookup(-844940308)] = value;
        }
        public void SetFlag10(bool value)
        {
            base[StringTable5.Lookup(-844940296)] = value;
        }
        public void SetFlag11(bool value)
        {
            base[StringTable5.Lookup(-844940398)] = value;
        }
        public void SetFlag12(bool value)
        {
            base[StringTable5.Lookup(-844940375)] = value;
        }
        public void SetFlag13(bool value)
        {
            base[StringTable5.Lookup(-844938171)] = value;
        }
        public void SetFlag14(bool value)
        {
            base[StringTable5.Lookup(-844938160)] = value;
        }
    }
}
