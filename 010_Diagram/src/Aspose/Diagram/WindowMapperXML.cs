/*
 * Maps a diagram window to and from XML. ReadAttributes and SaveAttributes copy the window's
 * attributes, while each Load* and Save* method moves one child element between the XML helper and
 * the Window held in m_Window. FillKeyFunc registers the element keys, and the Load/Save method
 * names match those keys. The Diagram is used only while reading, to turn stored master and page
 * IDs back into objects, so the diagram's masters and pages must already be loaded before a window
 * is read. Snap angles are the one nested case: a container element holding a list of values.
 */
using Aspose.Diagram.XDD;

namespace Aspose.Diagram
{
    internal class WindowMapperXML : XMLMapperBase
    {
        /// <summary>
        /// The window being read into or written from; every method here reads or sets properties
        /// on this one object.
        /// </summary>
        private Window m_Window;

        /// <summary>
        /// Used only by ReadAttributes, to look up the Masters and Pages collections when resolving
        /// the master and page IDs.
        /// </summary>
        private Diagram m_Diagram;

        /// <summary>
        /// The base mapper receives the window's GetURef() and the XML helper, and this mapper
        /// keeps the diagram and window for the member methods.
        /// </summary>
        public WindowMapperXML(Diagram diagram, Window window, ASW xmlHelper) : base(window.GetURef(), xmlHelper)
        {
            this.m_Diagram = diagram;
            this.m_Window = window;
        }

        /// <summary>
        /// Each key gets a list of FuncPair entries. Every key except EL_SNAPANGLE lists two names,
        /// the plain one and its 15 variant. EL_SNAPANGLE has only its own name, so the items
        /// inside a snap angle list have their own entry.
        /// </summary>
        protected override void FillKeyFunc()
        {
            #region XDD 15.0
            this.GetFuncsMap().SetFuncListForKey(Names.EL_STENCILGROUP, new FuncPair[] { new FuncPair(this, Names.EL_STENCILGROUP), new FuncPair(this, Names.EL_STENCILGROUP15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_STENCILGROUPPOS, new FuncPair[] { new FuncPair(this, Names.EL_STENCILGROUPPOS), new FuncPair(this, Names.EL_STENCILGROUPPOS15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SHOWRULERS, new FuncPair[] { new FuncPair(this, Names.EL_SHOWRULERS), new FuncPair(this, Names.EL_SHOWRULERS15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SHOWGRID, new FuncPair[] { new FuncPair(this, Names.EL_SHOWGRID), new FuncPair(this, Names.EL_SHOWGRID15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SHOWPAGEBREAKS, new FuncPair[] { new FuncPair(this, Names.EL_SHOWPAGEBREAKS), new FuncPair(this, Names.EL_SHOWPAGEBREAKS15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SHOWGUIDES, new FuncPair[] { new FuncPair(this, Names.EL_SHOWGUIDES), new FuncPair(this, Names.EL_SHOWGUIDES15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SHOWCONNECTIONPOINTS, new FuncPair[] { new FuncPair(this, Names.EL_SHOWCONNECTIONPOINTS), new FuncPair(this, Names.EL_SHOWCONNECTIONPOINTS15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_GLUESETTINGS, new FuncPair[] { new FuncPair(this, Names.EL_GLUESETTINGS), new FuncPair(this, Names.EL_GLUESETTINGS15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SNAPSETTINGS, new FuncPair[] { new FuncPair(this, Names.EL_SNAPSETTINGS), new FuncPair(this, Names.EL_SNAPSETTINGS15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SNAPEXTENSIONS, new FuncPair[] { new FuncPair(this, Names.EL_SNAPEXTENSIONS), new FuncPair(this, Names.EL_SNAPEXTENSIONS15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SNAPANGLES, new FuncPair[] { new FuncPair(this, Names.EL_SNAPANGLES), new FuncPair(this, Names.EL_SNAPANGLES15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_SNAPANGLE, new FuncPair[] { new FuncPair(this, Names.EL_SNAPANGLE) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_DYNAMICGRIDENABLED, new FuncPair[] { new FuncPair(this, Names.EL_DYNAMICGRIDENABLED), new FuncPair(this, Names.EL_DYNAMICGRIDENABLED15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_TABSPLITTERPOS, new FuncPair[] { new FuncPair(this, Names.EL_TABSPLITTERPOS), new FuncPair(this, Names.EL_TABSPLITTERPOS15) });
            #endregion
        }

        protected override void ReadAttributes()
        {
            // Every attribute read passes the property's current value as the fallback, so an
            // attribute missing from the XML leaves the value already on the window unchanged.
            this.m_Window.ID = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_ID, this.m_Window.ID);
            // WindowType travels as text. The fallback is the current enum turned into a string
            // with Util.ToString, and the result is parsed back with Util.ToWindowTypeValue.
            // SaveAttributes writes it with the same Util.ToString, so a saved value reads back to
            // the same enum.
            string windowType = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_WINDOWTYPE, Util.ToString(this.m_Window.WindowType));
            this.m_Window.WindowType = Util.ToWindowTypeValue(windowType);
            // WindowState is stored as an integer: the current state is cast to int for the
            // fallback and the result is cast back to WindowStateValue.
            this.m_Window.WindowState = (WindowStateValue)this.GetXMLHelper().GetAttributeValue(Names.ATTRI_WINDOWSTATE, (int)this.m_Window.WindowState);
            this.m_Window.Document = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_DOCUMENT, this.m_Window.Document);
            this.m_Window.WindowLeft = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_WINDOWLEFT, this.m_Window.WindowLeft);
            this.m_Window.WindowTop = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_WINDOWTOP, this.m_Window.WindowTop);
            this.m_Window.WindowWidth = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_WINDOWWIDTH, this.m_Window.WindowWidth);
            this.m_Window.WindowHeight = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_WINDOWHEIGHT, this.m_Window.WindowHeight);
            // The attribute holds a master ID, with -1 passed when it is absent. The ID is looked
            // up in the diagram's Masters, so the window ends up pointing at the diagram's own
            // master object. For example, ID 5 written by SaveAttributes comes back here as
            // GetMaster(5).
            this.m_Window.Master = this.m_Diagram.Masters.GetMaster(this.GetXMLHelper().GetAttributeValue(Names.ATTRI_MASTER, -1));
            string containerType = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_CONTAINERTYPE, Util.ToString(this.m_Window.ContainerType));
            // ContainerType goes through the same string round trip as WindowType, using
            // Util.ToString and Util.ToContainerTypeValue.
            this.m_Window.ContainerType = Util.ToContainerTypeValue(containerType);
            this.m_Window.Container = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_CONTAINER, this.m_Window.Container);
            this.m_Window.Sheet = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_SHEET, this.m_Window.Sheet);
            this.m_Window.ReadOnly = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_READONLY, this.m_Window.ReadOnly);
            this.m_Window.ParentWindow = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_PARENTWINDOW, this.m_Window.ParentWindow);
            // The page is resolved the same way as the master: the ID is read with -1 when absent
            // and passed to the diagram's Pages.GetPage.
            this.m_Window.Page = this.m_Diagram.Pages.GetPage(this.GetXMLHelper().GetAttributeValue(Names.ATTRI_PAGE, -1));
            this.m_Window.ViewScale = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_VIEWSCALE, this.m_Window.ViewScale);
            this.m_Window.ViewCenterX = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_VIEWCENTERX, this.m_Window.ViewCenterX);
            this.m_Window.ViewCenterY = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_VIEWCENTERY, this.m_Window.ViewCenterY);
        }

        protected override void SaveAttributes()
        {
            // The attributes are written in a fixed order. The enum-valued WindowType and
            // ContainerType use the same Util.ToString that ReadAttributes parses back.
            this.GetXMLUtil().AddAttribute(Names.ATTRI_ID, this.m_Window.ID);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_WINDOWTYPE, Util.ToString(this.m_Window.WindowType));
            this.GetXMLUtil().AddAttribute(Names.ATTRI_WINDOWSTATE, (int)this.m_Window.WindowState);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_DOCUMENT, this.m_Window.Document);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_WINDOWLEFT, this.m_Window.WindowLeft);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_WINDOWTOP, this.m_Window.WindowTop);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_WINDOWWIDTH, this.m_Window.WindowWidth);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_WINDOWHEIGHT, this.m_Window.WindowHeight);

            // The master attribute is written only when a master is set. When it is absent,
            // ReadAttributes passes -1 to GetMaster.
            if (this.m_Window.Master != null)
            {
                this.GetXMLUtil().AddAttribute(Names.ATTRI_MASTER, this.m_Window.Master.ID);
            }

            this.GetXMLUtil().AddAttribute(Names.ATTRI_CONTAINERTYPE, Util.ToString(this.m_Window.ContainerType));
            this.GetXMLUtil().AddAttribute(Names.ATTRI_CONTAINER, this.m_Window.Container);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_SHEET, this.m_Window.Sheet);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_READONLY, this.m_Window.ReadOnly);
            // Unlike the attributes above, ParentWindow and the three view values are added with
            // an extra argument: -1 here and 0.0 for the view values.
            this.GetXMLUtil().AddAttribute(Names.ATTRI_PARENTWINDOW, this.m_Window.ParentWindow, -1);

            // Like the master, the page is written by its ID, and only when a page is set.
            if (this.m_Window.Page != null)
            {
                this.GetXMLUtil().AddAttribute(Names.ATTRI_PAGE, this.m_Window.Page.ID);
            }

            this.GetXMLUtil().AddAttribute(Names.ATTRI_VIEWSCALE, this.m_Window.ViewScale, 0.0d);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_VIEWCENTERX, this.m_Window.ViewCenterX, 0.0d);
            this.GetXMLUtil().AddAttribute(Names.ATTRI_VIEWCENTERY, this.m_Window.ViewCenterY, 0.0d);
        }

        /// <summary>
        /// The Load methods take no arguments: each one reads the value of the element the XML
        /// helper is currently on and stores it on the window.
        /// </summary>
        public void LoadStencilGroup()
        {
            this.m_Window.StencilGroup = this.GetXMLHelper().GetElementValue();
        }

        public void LoadStencilGroupPos()
        {
            // The element text is read as an integer position.
            this.m_Window.StencilGroupPos = this.GetXMLHelper().GetElementValueInt();
        }

        public void LoadShowRulers()
        {
            this.m_Window.ShowRulers = this.GetXMLHelper().GetElementValueBool();
        }

        public void LoadShowGrid()
        {
            this.m_Window.ShowGrid = this.GetXMLHelper().GetElementValueBool();
        }

        public void LoadShowPageBreaks()
        {
            this.m_Window.ShowPageBreaks = this.GetXMLHelper().GetElementValueBool();
        }

        public void LoadShowGuides()
        {
            this.m_Window.ShowGuides = this.GetXMLHelper().GetElementValueBool();
        }

        public void LoadShowConnectionPoints()
        {
            this.m_Window.ShowConnectionPoints = this.GetXMLHelper().GetElementValueBool();
        }

        public void LoadGlueSettings()
        {
            // The glue, snap and snap-extension settings are read as integers and cast to their
            // enum types. The matching Save methods cast them back to int, so the numbers
            // round-trip unchanged.
            this.m_Window.GlueSettings = (GlueSettingsValue)this.GetXMLHelper().GetElementValueInt();
        }

        public void LoadSnapSettings()
        {
            this.m_Window.SnapSettings = (SnapSettingsValue)this.GetXMLHelper().GetElementValueInt();
        }

        public void LoadSnapExtensions()
        {
            this.m_Window.SnapExtensions = (SnapExtensionsValue)this.GetXMLHelper().GetElementValueInt();
        }

        /// <summary>
        /// The snap angle container carries no value of its own, so nothing is read here. Its items
        /// arrive through LoadSnapAngle, which is registered under its own EL_SNAPANGLE key.
        /// </summary>
        public void LoadSnapAngles()
        {
        }

        public void LoadSnapAngle()
        {
            // Each SnapAngle element is appended and the list is never cleared here. For example,
            // elements 15 and then 45 leave SnapAngles holding [15, 45] on top of anything already
            // there.
            double value = this.GetXMLHelper().GetElementValueDouble();
            this.m_Window.SnapAngles.Add(value);
        }

        public void LoadDynamicGridEnabled()
        {
            this.m_Window.DynamicGridEnabled = this.GetXMLHelper().GetElementValueBool();
        }

        public void LoadTabSplitterPos()
        {
            this.m_Window.TabSplitterPos = this.GetXMLHelper().GetElementValueDouble();
        }


        /// <summary>
        /// The Save methods take the element name from the caller, so one method writes under
        /// whichever registered name it is given. StencilGroup passes Names.ELEGROUP as the
        /// trailing argument.
        /// </summary>
        public void SaveStencilGroup(string element)
        {
            this.GetXMLUtil().Add(element, this.m_Window.StencilGroup, Names.ELEGROUP);
        }

        public void SaveStencilGroupPos(string element)
        {
            // The integer, boolean and enum Save methods pass a trailing constant of their own
            // type: 0, BOOL.False, or 0 after casting the enum to int.
            this.GetXMLUtil().Add(element, this.m_Window.StencilGroupPos, 0);
        }

        public void SaveShowRulers(string element)
        {
            this.GetXMLUtil().Add(element, this.m_Window.ShowRulers, BOOL.False);
        }

        public void SaveShowGrid(string element)
        {
            this.GetXMLUtil().Add(element, this.m_Window.ShowGrid, BOOL.False);
        }

        public void SaveShowPageBreaks(string element)
        {
            this.GetXMLUtil().Add(element, this.m_Window.ShowPageBreaks, BOOL.False);
        }

        public void SaveShowGuides(string element)
        {
            this.GetXMLUtil().Add(element, this.m_Window.ShowGuides, BOOL.False);
        }

        public void SaveShowConnectionPoints(string element)
        {
            this.GetXMLUtil().Add(element, this.m_Window.ShowConnectionPoints, BOOL.False);
        }

        public void SaveGlueSettings(string element)
        {
            this.GetXMLUtil().Add(element, (int)this.m_Window.GlueSettings, 0);
        }

        public void SaveSnapSettings(string element)
        {
            this.GetXMLUtil().Add(element, (int)this.m_Window.SnapSettings, 0);
        }

        public void SaveSnapExtensions(string element)
        {
            this.GetXMLUtil().Add(element, (int)this.m_Window.SnapExtensions, 0);
        }

        public void SaveSnapAngles(string element)
        {
            // Nothing is written while SnapAngles reports IsDefault. Otherwise Add(element) opens
            // the container, the angles are written inside it, and Pop closes it. If Pop were
            // skipped, the elements saved afterwards would land inside the container.
            if (!this.m_Window.SnapAngles.IsDefault)
            {
                this.GetXMLUtil().Add(element);
                // The item name is always Names.EL_SNAPANGLE, whatever name the container was
                // saved under.
                this.SaveSnapAngle(Names.EL_SNAPANGLE);
                this.GetXMLUtil().Pop();
            }
        }

        public void SaveSnapAngle(string element)
        {
            // One element is written per angle, in list order. For example, [15, 45] becomes two
            // SnapAngle elements holding 15 and 45. Unlike the other Save methods, no trailing
            // constant is passed here.
            foreach (double value in this.m_Window.SnapAngles)
            {
                this.GetXMLUtil().Add(element, value);
            }
        }

        public void SaveDynamicGridEnabled(string element)
        {
            this.GetXMLUtil().Add(element, this.m_Window.DynamicGridEnabled, BOOL.False);
        }

        public void SaveTabSplitterPos(string element)
        {
            // TabSplitterPos is a double, so its trailing constant is 0.0d. It is read back
            // through GetElementValueDouble in LoadTabSplitterPos.
            this.GetXMLUtil().Add(element, this.m_Window.TabSplitterPos, 0.0d);
        }
    }
}
