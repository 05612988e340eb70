//.net
using System;

//own
using Aspose.Diagram;

/// <summary>
/// Reads a window's settings from the source into a Window object. OnProcess reads the attributes
/// and mostly falls back to the window's current values. OnEnd then walks the child elements and
/// sends each recognised name to a Read method, which overwrites one field or appends to the snap
/// angle list.
/// </summary>
internal sealed class WindowViewSettings : ProcessorBase
{
    private Window _window;
    private Diagram _diagram;

    /// <summary>
    /// window.agih() is handed to the base. The diagram is kept only to resolve the Master and Page
    /// references in OnProcess.
    /// </summary>
    public WindowViewSettings(Diagram diagram, Window window, DisposableBase xrl)
        : base(window.agih(), xrl)
    {
        _diagram = diagram;
        _window = window;
    }

    /// <summary> 
    /// process element specified by reader's current location
    /// </summary>
    protected override void OnEnd()
    {
        // The reader starts with an empty name. Each pass of the loop loads the next child element
        // name into it until ReaderHelper.dsr returns false.
        TokenReader elementName = new TokenReader();
        elementName.ooh(String.Empty);
        while (ReaderHelper.dsr(elementName, GetOwner().wom()))
        {
            string _local;
            _local = elementName.ooh();
            // A null name or a name that matches none of the branches below causes no handler
            // call, and the loop moves on.
            if (_local != null)
            {
                if (_local == StringTable.GetString2(-231375400))
                {
                    ReadStencilGroup();
                }
                else if (_local == StringTable.GetString2(-231375445))
                {
                    ReadStencilGroupPos();
                }
                else if (_local == StringTable.GetString2(-231375439))
                {
                    ReadShowRulers();
                }
                else if (_local == StringTable.GetString2(-231375486))
                {
                    ReadShowGrid();
                }
                else if (_local == StringTable.GetString2(-231375471))
                {
                    ReadShowPageBreaks();
                }
                else if (_local == StringTable.GetString2(-231375746))
                {
                    ReadShowGuides();
                }
                else if (_local == StringTable.GetString2(-231375793))
                {
                    ReadShowConnectionPoints();
                }
                else if (_local == StringTable.GetString2(-231424074))
                {
                    ReadGlueSettings();
                }
                else if (_local == StringTable.GetString2(-231424127))
                {
                    ReadSnapSettings();
                }
                else if (_local == StringTable.GetString2(-231424404))
                {
                    ReadSnapExtensions();
                }
                else if (_local == StringTable.GetString2(-231424391))
                {
                    // A snap angle element appends to a list rather than setting a single field,
                    // so several such elements can appear and each one counts.
                    ReadSnapAngle();
                }
                else if (_local == StringTable.GetString2(-231424439))
                {
                    ReadDynamicGrid();
                }
                else if (_local == StringTable.GetString2(-231375790))
                {
                    ReadTabSplitterPos();
                }
            }
        }
    }

    /// <summary>
    /// Set up and register element handlers
    /// </summary>
    protected void BindCommands()
    {
        // Each element name is registered with one invoker built from this object and a string
        // from the table. One name registered in this list has no branch in OnEnd's chain.
        GetOptions().Register(StringTable.GetString2(-231375400), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231303373)) });
        GetOptions().Register(StringTable.GetString2(-231375445), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231303398)) });
        GetOptions().Register(StringTable.GetString2(-231375439), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231303172)) });
        GetOptions().Register(StringTable.GetString2(-231375486), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231303223)) });
        GetOptions().Register(StringTable.GetString2(-231375471), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231303212)) });
        GetOptions().Register(StringTable.GetString2(-231375746), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231303235)) });
        GetOptions().Register(StringTable.GetString2(-231375793), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231303286)) });
        GetOptions().Register(StringTable.GetString2(-231424074), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424327)) });
        GetOptions().Register(StringTable.GetString2(-231424127), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424384)) });
        GetOptions().Register(StringTable.GetString2(-231424404), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424657)) });
        GetOptions().Register(StringTable.GetString2(-231424656), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424703)) });
        GetOptions().Register(StringTable.GetString2(-231424391), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424722)) });
        GetOptions().Register(StringTable.GetString2(-231424439), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424710)) });
        GetOptions().Register(StringTable.GetString2(-231375790), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231303575)) });
    }

    /// <summary>
    /// process attributes of Window
    /// </summary>
    protected override void OnProcess()
    {
        // process ID attribute

        _window.ID = GetSource().dsr(StringTable.GetString2(-231419230), _window.ID);

        // process WindowType attribute

        String tmp;
        // The current WindowType is formatted to text and passed as the default, then the result
        // is parsed back. An absent attribute therefore round-trips the existing type, provided
        // the format and parse pair agree.
        tmp = GetSource().dsr(StringTable.GetString2(-231375809), DiagramValueConverter.FormatWindowType(_window.WindowType));

        _window.WindowType = DiagramValueConverter.ParseWindowType(tmp);


        // process WindowState attribute

        _window.WindowState = (WindowStateValue)
            GetSource().dsr(StringTable.GetString2(-231375864), (int)_window.WindowState);

        // process Document attribute

        _window.Document = GetSource().dsr(StringTable.GetString2(-231385290), _window.Document);

        // process WindowLeft attribute

        _window.WindowLeft = 
            GetSource().dsr(StringTable.GetString2(-231375846), _window.WindowLeft);

        // process WindowTop attribute

        _window.WindowTop = 
            GetSource().dsr(StringTable.GetString2(-231375637), _window.WindowTop);

        // process WindowWidth attribute

        _window.WindowWidth = 
            GetSource().dsr(StringTable.GetString2(-231375621), _window.WindowWidth);

        // process WindowHeight attribute

        _window.WindowHeight = 
            GetSource().dsr(StringTable.GetString2(-231375675), _window.WindowHeight);

        // process Master attribute
        int _tmpRef = GetSource().dsr(StringTable.GetString2(-231437025), -1);
        // -1 is passed as the default instead of the current master's ID. An absent attribute
        // therefore replaces Master with whatever GetMaster(-1) returns, not the previous master.
        _window.Master = _diagram.Masters.GetMaster(_tmpRef);

        // process ContainerType attribute
        tmp = GetSource().dsr(StringTable.GetString2(-231375664), DiagramValueConverter.FormatContainerType(_window.ContainerType));
        // Like WindowType, ContainerType is read as text with the current value formatted as the
        // default, then parsed back into the enum.
        _window.ContainerType = DiagramValueConverter.ParseContainerType(tmp);

        // process Container attribute

        _window.Container = GetSource().dsr(StringTable.GetString2(-231414201), _window.Container);

        // process Sheet attribute

        _window.Sheet = GetSource().dsr(StringTable.GetString2(-231364745), _window.Sheet);

        // process ReadOnly attribute
        _window.ReadOnly = GetSource().dsr(StringTable.GetString2(-231419079), _window.ReadOnly);

        // process ParentWindow attribute

        _window.ParentWindow = GetSource().dsr(StringTable.GetString2(-231375684), _window.ParentWindow);

        // process Page attribute

        _tmpRef = GetSource().dsr(StringTable.GetString2(-231434739), -1);
        // Resolved like Master: a missing Page attribute becomes GetPage(-1), not the page the
        // window held before.
        _window.Page = _diagram.Pages.GetPage(_tmpRef);

        // process ViewScale attribute

        _window.ViewScale = (double)
            GetSource().dsr(StringTable.GetString2(-231388752), _window.ViewScale);

        // process ViewCenterX attribute

        _window.ViewCenterX = (double)
            GetSource().dsr(StringTable.GetString2(-231388800), _window.ViewCenterX);

        // process ViewCenterY attribute

        _window.ViewCenterY = (double)
            GetSource().dsr(StringTable.GetString2(-231388782), _window.ViewCenterY);
    }

    /// <summary>
    /// Each Read handler takes one value from the source at the current element and stores it on
    /// the window, replacing the earlier value.
    /// </summary>
    public void ReadStencilGroup()
    {
        _window.StencilGroup = (int)GetSource().dsu();
    }

    public void ReadStencilGroupPos()
    {
        // The position is read through dsx, the same call that the glue and snap handlers cast to
        // enums.
        _window.StencilGroupPos = (int)GetSource().dsx();
    }

    public void ReadShowRulers()
    {
        // ShowRulers, ShowGrid, ShowPageBreaks, ShowGuides, ShowConnectionPoints and
        // DynamicGridEnabled all read their value through dsy.
        _window.ShowRulers = (bool)GetSource().dsy();
    }

    public void ReadShowGrid()
    {
        _window.ShowGrid = (bool)GetSource().dsy();
    }

    public void ReadShowPageBreaks()
    {
        _window.ShowPageBreaks = (bool)GetSource().dsy();
    }

    public void ReadShowGuides()
    {
        _window.ShowGuides = (bool)GetSource().dsy();
    }

    public void ReadShowConnectionPoints()
    {
        _window.ShowConnectionPoints = (bool)GetSource().dsy();
    }

    public void ReadGlueSettings()
    {
        // The integer is cast straight to the enum. In C# that cast stores a number outside the
        // defined members without any range check, and the same holds for SnapSettings and
        // SnapExtensions.
        _window.GlueSettings = (GlueSettingsValue)GetSource().dsx();
    }

    public void ReadSnapSettings()
    {
        _window.SnapSettings = (SnapSettingsValue)GetSource().dsx();
    }

    public void ReadSnapExtensions()
    {
        _window.SnapExtensions = (SnapExtensionsValue)GetSource().dsx();
    }

    /// <summary>
    /// Empty handler: it reads nothing from the source and changes no window field.
    /// </summary>
    public void SkipEntry() { }

    public void ReadSnapAngle()
    {
        double snap = (double)GetSource().dsz();
        // The list is never cleared here, so reading the same window twice adds its snap angles
        // twice.
        _window.SnapAngles.Add(snap);
    }

    public void ReadDynamicGrid()
    {
        _window.DynamicGridEnabled = (bool)GetSource().dsy();
    }

    public void ReadTabSplitterPos()
    {
        // The splitter position is read through dsz as a double, the same call used for snap
        // angles.
        _window.TabSplitterPos = (double)GetSource().dsz();
    }
}
