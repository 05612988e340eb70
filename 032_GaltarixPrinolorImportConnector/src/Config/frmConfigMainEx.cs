/*
 * Main configuration window for the import connector: it loads the saved configuration and the XML
 * type catalogue, binds them to grids on separate tabs, and routes nav bar clicks and keyboard
 * shortcuts to add, edit, remove and move helpers. The load handler runs in a fixed order: service
 * status check, configuration load, XML type load and validation, grid binding, the service check
 * timer, culture switch and shortcut setup. A failure to load the configuration or the XML types
 * closes the form before any grid is bound. After that, _configuration and _xmlTypes are the
 * shared state that the unbound-column handlers and the action helpers read. Nav bar groups follow
 * the selected tab, and each link handler wraps one helper call in debug entry and exit logging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using System.Timers;
using System.Threading;
using Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl;
using DevExpress.XtraGrid;
using System.Globalization;
using System.Resources;
using System.Diagnostics;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System.Linq;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmConfigMainEx : System.Windows.Forms.Form
    {
       private Galtarix.Common.DORVOLINLog.Logger _logger = Logger.GetLoggerInstance(typeof(frmConfigMain));
        /// <summary>
        /// Null until the load handler succeeds. It then backs the Connections and Destinations
        /// grids and the destination lookups that fill unbound columns.
        /// </summary>
        private ConfigInfo _configuration = null;
        /// <summary>
        /// Filled by XmlTypes.Load in the load handler. One set of types is split between the XML
        /// tab and the EDI tab through the GetDataSource flag.
        /// </summary>
        private XmlTypes _xmlTypes = null;
        /// <summary>
        /// Filled by InitShortCuts as the last step of loading. The KeyDown handler scans it in
        /// list order, so when two entries share a key combination, the earlier one wins.
        /// </summary>
        private List<ShortCut> ShortCuts = new List<ShortCut>();
        private Object _syncObject = new object();

        /// <summary>
        /// These names are compared with GridView.Name to tell which view raised an event, and they
        /// are passed to SetNavBarItems. Each one only matches if it equals the view name exactly.
        /// </summary>
        private const string GRID_DESTINATIONMAPPING = "gridViewDestinationMappings";
        private const string GRID_CONNECTIONS = "gridViewConnections";
        private const string GRID_DESTINATIONS = "gridViewDestinations";
        private const string GRID_XMLSCHEMAS = "gridViewXmlSchemas";
        private const string GRID_EDISCHEMAS = "gridViewEDISchemas";

        /// <summary>
        /// Used with the timer below. The load handler starts the timer through
        /// StartServiceCheckTimer only after the grids are bound.
        /// </summary>
        private IServiceController _serviceController;
        private System.Timers.Timer _serviceCheckTimer;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Designer-built controls, created and laid out by InitializeComponent. The constructor
        /// and handlers only toggle their visibility, bind data and size columns.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitConfigMainEx;
        private NavbarControlEx navbarConfigMainEx;
        private DevExpress.XtraNavBar.NavBarGroup navbarGroupConfigMainExConnections;
        private System.Windows.Forms.ImageList imgListConfigMainEx;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExConnectionEdit;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExConnectionRemove;
        private DevExpress.XtraTab.XtraTabControl xtraTabCtrlConfigMainEx;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageConfigMainExConnections;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageConfigMainExXmlTypes;
        private System.Windows.Forms.SplitContainer split2ConfigMainEx;
        private DevExpress.XtraGrid.GridControl gridConfigMainExConnections;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewConnections;
        private DevExpress.XtraGrid.GridControl gridConfigMainExXmlTypes;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewXmlSchemas;
        private DevExpress.XtraGrid.GridControl gridConfigMainExDestinations;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDestinations;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDestimappingAdd;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDestimappingEdit;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExConnectionAdd;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDestimappingRemove;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDestimappingUp;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDestimappingDown;
        private DevExpress.XtraNavBar.NavBarGroup navbarGroupConfigMainExXmlTypes;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExXmlSchemaAdd;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExXmlSchemaRemove;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExXmlSchemaEditData;
        private DevExpress.XtraNavBar.NavBarGroup navbarGroupConfigMainExDestinations;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDestinationAdd;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDestinationEdit;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDestinationRemove;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExService;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConnectionIsActive;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConnectionName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConnectionTwsUrl;
        /// <summary>
        /// Detail view for a connection's destination mappings. The load handler attaches it to the
        /// connections grid as a level. The unbound-column handler recognises it by comparing its
        /// Name with GRID_DESTINATIONMAPPING.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDestinationMappings;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConnectionDefaultDestination;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingService;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingAddress;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingXmlType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationBatchClass;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationXmlType;
        /// <summary>
        /// Carries the combined "name ( url )" text. Its width, looked up by that key, sets the
        /// width of the mapping detail columns when a row expands.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConnectionUnbounded;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNamespace;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRootElement;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRenderingSupport;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExHelp;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExGeneralSettings;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupAssistance;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExDone;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExAbout;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLastError;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigWebservices;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelServiceStatus;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExStartService;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExStopService;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExRestartService;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExTestLicense;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingRecipientList;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExLanguage;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageConfigMainExEDITypes;
        private DevExpress.XtraGrid.GridControl gridConfigMainExEDITypes;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewEDISchemas;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEDINamespace;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEDIRootElement;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraNavBar.NavBarGroup navbarGroupConfigMainExEDITypes;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExEDISchemaAdd;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExEDISchemaRemove;
        private DevExpress.XtraNavBar.NavBarItem nbItConfigMainExEDISchemaEditData;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingSubject;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingOriginator;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDestinationMappingInputSourceName;

        public frmConfigMainEx()
        {
            // Called before InitializeComponent, so whatever it sets up is already in place while
            // the designer controls are built.
            GARDANIXBinaryResolver.InitializeAssemblyLoader();
            InitializeComponent();
            
            // initial grid nav bar group visibility
            navbarGroupConfigMainExXmlTypes.Visible      = false;
            // The XML and EDI groups start hidden. The tab-change handler later shows only the
            // group that matches the selected page, but it never touches the Destinations group,
            // so that group stays visible on every tab.
            navbarGroupConfigMainExDestinations.Visible  = true;
            navbarGroupConfigMainExEDITypes.Visible      = false;
            // The EDI tab is hidden only for the PRINOLOR brand. The language item is hidden and
            // the icon is replaced only for the other brands.
            if ( BrandProviderRegistry.IsPRINOLOR)
            {
                this.xtraTabPageConfigMainExEDITypes.PageVisible = false;
            }
            if (!BrandProviderRegistry.IsPRINOLOR)
            {
                this.nbItConfigMainExLanguage.Visible = false;
                this.Icon = Properties.Resources.Icon; 
            }
            // The first localization pass uses the thread's current UI culture. The load handler
            // runs LocalizeForm again after switching to the configured language.
            LocalizeForm();
            // Sets the initial nav bar item state as if the connections grid had focus.
            SetNavBarItems(GRID_CONNECTIONS);

            // Set up handlers to track when we lose focus
            // We do this by using the 'GotFocus' handler for the next control receiving focus
            this.split2ConfigMainEx.GotFocus             += new System.EventHandler(this.split2ConfigMainEx_GotFocus);
            // Both split containers share one GotFocus handler, so focus moving onto either of
            // them is treated the same way.
            this.splitConfigMainEx.GotFocus              += new System.EventHandler(this.split2ConfigMainEx_GotFocus);
            this.xtraTabCtrlConfigMainEx.GotFocus        += new System.EventHandler(this.xtraTabCtrlConfigMainEx_GotFocus);
            this.xtraTabPageConfigMainExXmlTypes.GotFocus += new System.EventHandler(this.xtraTabPageConfigMainExXmlTypes_GotFocus);
        }

        #region event handler
        /// <summary>
        /// Exactly one of the three groups is made visible, the one whose page was selected; any
        /// other page hides all three. SetNavBarItems then gets an empty name instead of a grid
        /// name, as it does after schema add and remove.
        /// </summary>
        private void xtraTabCtrlConfigMainEx_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            this.navbarGroupConfigMainExXmlTypes.Visible = (e.Page == this.xtraTabPageConfigMainExXmlTypes);
            this.navbarGroupConfigMainExConnections.Visible = (e.Page == xtraTabPageConfigMainExConnections);
            this.navbarGroupConfigMainExEDITypes.Visible = (e.Page == xtraTabPageConfigMainExEDITypes);
            SetNavBarItems("");
        }

        private void frmConfigMainEx_Load(object sender, EventArgs e)
        {
            // Runs before the configuration is read, so the service status is checked even when
            // loading fails and the form closes.
            CheckSetServiceStatus();
            try
            {
                // If this or the OAuth server load throws, the form shows and logs the error,
                // closes, and returns. Everything after this block can therefore rely on a
                // non-null _configuration.
                _configuration = ConfigInfo.Load(true);
                // The OAuth server list that the login dialogs take as already cached.
                OAuthServerConfig.LoadOAuthServers();
            }
            catch (Exception exc)
            {
                String msg = string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorLoadingConfiguration, exc.Message);
                MessageBox.Show(msg, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this._logger.Error(String.Format("{0}", msg));
                this.Close();
                return;
            }
            try
            {
                // This whole block shares one outer catch. Any exception from loading or
                // validating the XML types closes the form, just like a configuration failure.
                _xmlTypes = XmlTypes.Load();

                // Lets check, that all used xmlTypes are loaded...
                int missingTypes = 0;
                // Only destinations that name a root element are checked, and each one counts once
                // if its namespace and root pair is not in the catalogue. For example, with three
                // destinations (one with an empty root, one known type, one unknown), missingTypes
                // ends at 1. The result is only a warning: loading continues either way.
                foreach (DestinationConfig dc in this._configuration.Destinations)
                {
                    if (dc.XmlTypeRootElement != null && dc.XmlTypeRootElement != "")
                    {
                        if (_xmlTypes.GetXmlTypeByNspcAndRootElement(dc.XmlTypeNamespace, dc.XmlTypeRootElement) == null)
                        {
                            // destination has configured a missing XmlType
                            missingTypes++;
                        }
                    }
                }
                if (missingTypes > 0)
                {
                    String msg = string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorXmlTypesMissingTypes, missingTypes);
                    MessageBox.Show(msg, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._logger.Error(String.Format("{0}", msg));
                }

                // Looks for the routing schema: root element "ImportSession" with a null or empty
                // namespace. The loop stops at the first match.
                Boolean importSession_is_loaded = false;
                foreach (XmlTypes.XmlTypeItem xmlTypeItem in this._xmlTypes.GetDataSource())
                {
                    if (xmlTypeItem.RootElement.Equals("ImportSession") && string.IsNullOrEmpty(xmlTypeItem.Namespace))
                    {
                        // global xsd for destination routing
                        importSession_is_loaded = true;
                        break;
                    }
                }
                if (!importSession_is_loaded)
                {
                    try
                    {
                        // When that schema is absent, it is added from XmlAutoImport.xsd and
                        // XmlAutoImport.xml in the directory that holds the configuration file.
                        String installPath = System.IO.Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath());
                        String XsdFile = System.IO.Path.Combine(installPath, "XmlAutoImport.xsd");
                        String XmlFile = System.IO.Path.Combine(installPath, "XmlAutoImport.xml");
                        Boolean showErrorMessage = false;
                        // Error display is turned off for this call. A failure is reported by the
                        // inner catch instead, which shows and logs the message but leaves the
                        // form open, unlike the outer catch.
                        this._xmlTypes.AddXmlType(0, XsdFile, XmlFile, false, showErrorMessage);
                    }
                    catch (Exception exc)
                    {
                        String msg = string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorLoadingXmlTypes, exc.Message);
                        MessageBox.Show(msg, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this._logger.Error(String.Format("{0}", msg));
                    }
                }

            }
            catch(Exception exc)
            {
                // Reached for failures in XmlTypes.Load or in the validation loops. It reports the
                // error and closes the form before any grid is bound.
                String msg = string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorLoadingXmlTypes, exc.Message);
                MessageBox.Show(msg, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this._logger.Error(String.Format("{0}", msg));
                this.Close();
                return;
            }

            // Logs the configuration file path at debug level, after both loads have succeeded.
            this._logger.Debug(BrandProviderRegistry.Instance().GetConfigFilePath());

            // Connections
            this.gridConfigMainExConnections.DataSource = this._configuration.Connections;
            // The key is the master-detail relation name the grid uses to pick this view for each
            // connection's detail rows, so it must match that relation exactly as spelled here.
            this.gridConfigMainExConnections.LevelTree.Nodes.Add("DesinationMappings", this.gridViewDestinationMappings);

            // Destinations
            this.gridConfigMainExDestinations.DataSource = this._configuration.Destinations;
            // expand all
            for (int i = 0; i < gridViewConnections.RowCount; i++)
            {
                // Expands every connection so its mappings are visible at once. Each expansion
                // also fires the MasterRowExpanded handler, which sizes the detail columns.
                gridViewConnections.ExpandMasterRow(i);
            }
            this.gridConfigMainExConnections.Select();
            if (_xmlTypes != null)
            {
                // The false flag gives the XML schema list and the true flag gives the EDI schema
                // list, both drawn from the same loaded catalogue.
                this.gridConfigMainExXmlTypes.DataSource = this._xmlTypes.GetDataSource(false);
                this.gridConfigMainExEDITypes.DataSource = this._xmlTypes.GetDataSource(true);
            }

            // Starts the periodic service status check only after the configuration and grids are
            // in place.
            StartServiceCheckTimer();

            // DevEpress Messages localization fix
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(_configuration.LanguageId);
            LocalizeForm();
            // Runs last, so the KeyDown handler finds no shortcuts until loading has completed.
            InitShortCuts();
        }

        /// <summary>
        /// Supplies values for the connections grid's unbound columns. Only get requests are
        /// handled, so edits to these columns are never written back.
        /// </summary>
        private void gridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if ( e.Column.FieldName == "DefaultDestinationUnbounded" && e.IsGetData )
            {
                // DefaultDestinatio
                ConnectionConfig config = (ConnectionConfig)e.Row;
                // Looks up the default destination by id. If no destination matches, e.Value is
                // left unset and the cell stays empty.
                DestinationConfig dest = GetDestinationConfig(config.DefaultDestination.DestinationId);
                if (dest != null)
                {
                    e.Value = dest.DestinationName;
                }
            }
            if (e.Column.FieldName == "gridColumnConnectionUnbounded" && e.IsGetData)
            {
                // create connection name column
                ConnectionConfig config = (ConnectionConfig)e.Row;
                // Builds the combined label; for example, name "Inbound" and URL "tws-host" give
                // "Inbound ( tws-host )".
                e.Value = String.Format("{0} ( {1} )", config.ConnectionName, config.TwsUrl);
            }
        }

        /// <summary>
        /// Supplies the mapping detail view's unbound Destination and XmlType cells by resolving
        /// each mapping's DestinationId against the loaded destinations. Rows from any other view
        /// are ignored.
        /// </summary>
        private void gridView5_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column.FieldName == "DestinationUnbounded" && e.IsGetData)
            {
                if (e.Column.View.Name == GRID_DESTINATIONMAPPING)
                {
                    ConnectionConfig.ConnectionDestinationMapping config = (ConnectionConfig.ConnectionDestinationMapping)e.Column.View.GetRow(e.ListSourceRowIndex);
                    if (config != null)
                    {
                        DestinationConfig dest = GetDestinationConfig(config.DestinationId);
                        if (dest != null)
                        {
                            e.Value = dest.DestinationName;
                            // Returning after a hit leaves the value set. A mapping whose
                            // destination is not found leaves the cell unset.
                            return;
                        }
                    }
                }
            }
            else if (e.Column.FieldName == "XmlTypeUnbounded" && e.IsGetData)
            {
                // XmlType
                if (e.Column.View.Name == GRID_DESTINATIONMAPPING)
                {
                    ConnectionConfig.ConnectionDestinationMapping config = (ConnectionConfig.ConnectionDestinationMapping)e.Column.View.GetRow(e.ListSourceRowIndex);
                    if (config != null)
                    {
                        // The XmlType cell is resolved through _configuration.GetDestination,
                        // while the Destination cell above uses GetDestinationConfig.
                        DestinationConfig dest = _configuration.GetDestination(config.DestinationId);
                        if (dest != null)
                        {
                            // Three cases. Namespace and root, for example "urn:x" and "Order", go
                            // through the XmlTypeDisplayStyle resource format. A root with no
                            // namespace shows just "Order". Anything else falls through to the
                            // empty string below.
                            if (!String.IsNullOrEmpty(dest.XmlTypeNamespace) && !String.IsNullOrEmpty(dest.XmlTypeRootElement))
                            {
                                e.Value = String.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeDisplayStyle, dest.XmlTypeNamespace, dest.XmlTypeRootElement);
                                return;
                            }
                            
                            if (String.IsNullOrEmpty(dest.XmlTypeNamespace) && !String.IsNullOrEmpty(dest.XmlTypeRootElement))
                            {
                                e.Value = dest.XmlTypeRootElement;
                                return;
                            }
                            
                            // null is missing, "" is evaluated later, when grid is loaded
                            e.Value = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a connection row expands, four mapping columns are set to a quarter of the master's
        /// combined name column width. For example, a width of 400 gives 100 each. Other detail
        /// columns keep their width.
        /// </summary>
        private void gridView1_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            GridView detailView = (GridView) gridViewConnections.GetDetailView(e.RowHandle, 0);
            // A null detail view is skipped, so no column is touched before the detail level
            // exists.
            if (detailView != null) // while loading this handler might be called premature
            {
                int wdth = this.gridViewConnections.Columns["gridColumnConnectionUnbounded"].Width / 4;
                detailView.Columns["Service"].Width = wdth;
                detailView.Columns["RecipientList"].Width = wdth;
                detailView.Columns["Address"].Width = wdth;
                detailView.Columns["XmlTypeUnbounded"].Width = wdth;
            }
        }

        /// <summary>
        /// Like the other link handlers below, this brackets a single helper call with DebugEntry
        /// and DebugExit. The helper does the real work on the selected row.
        /// </summary>
        private void nbItConfigMainExConnectionEdit_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExConnectionEdit_LinkClicked");
            EditConnection();      // Connections
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExConnectionEdit_LinkClicked");
        }

        private void nbItConfigMainExDestinationEdit_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExDestinationEdit_LinkClicked");
            EditDestination();    // Destinations
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExDestinationEdit_LinkClicked");
        }

        private void nbItConfigMainExConnectionAdd_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExConnectionAdd_LinkClicked");
            AddNewConnection();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExConnectionAdd_LinkClicked");
        }

        private void nbItConfigMainExConnectionRemove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExConnectionRemove_LinkClicked");

            RemoveConnection();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExConnectionRemove_LinkClicked");
        }

        private void nbItConfigMainExDestimappingUp_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExDestimappingUp_LinkClicked");
            // Up and Down share MoveDestinationMapping and differ only in the eDirection value
            // passed.
            MoveDestinationMapping(eDirection.Up);
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExDestimappingUp_LinkClicked");
        }

        private void nbItConfigMainExDestimappingDown_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExDestimappingDown_LinkClicked");
            MoveDestinationMapping(eDirection.Down);
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExDestimappingDown_LinkClicked");
        }

        private void nbItConfigMainExDestimappingRemove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExDestimappingRemove_LinkClicked");
            RemoveDestinationMapping();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExDestimappingRemove_LinkClicked");
        }

        /// <summary>
        /// Matches key presses against ShortCuts. An entry counts only if its Item is set, and for
        /// an item of exactly type NavBarItem it must also be enabled. The key code and all three
        /// modifiers must match; for example, an entry for N with Control set matches Ctrl+N but
        /// not Ctrl+Shift+N. The first match runs and ends the scan.
        /// </summary>
        private void frmConfigMainEx_KeyDown(object sender, KeyEventArgs e)
        {
            bool bHandled = false;
            bool enabled = false;
            foreach (ShortCut sc in ShortCuts)
            {
                if (sc.Item != null)
                {
                    if (sc.Item.GetType() == typeof(DevExpress.XtraNavBar.NavBarItem))
                    {
                        enabled = ((DevExpress.XtraNavBar.NavBarItem)sc.Item).Enabled;
                    }
                    if (enabled && sc.KeyCode == e.KeyCode && sc.Alt == e.Alt && sc.Control == e.Control && sc.Shift == e.Shift)
                    {
                        sc.Function();
                        bHandled = true;
                        break;
                    }
                }
            }
            // The key press is suppressed only when a shortcut ran, so every other key still
            // reaches the focused control.
            e.SuppressKeyPress = bHandled;
        }

        private void nbItConfigMainExDestinationAdd_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExDestinationAdd_LinkClicked");
            AddNewDestination();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExDestinationAdd_LinkClicked");
        }

        private void nbItConfigMainExDestinationRemove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExDestinationRemove_LinkClicked");
            RemoveDestination();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExDestinationRemove_LinkClicked");
        }

        private void gridViewConnections_GotFocus(object sender, EventArgs e)
        {
            Trace.WriteLine("gridViewConnections_GotFocus");
            // The nav bar is updated only when the sender is exactly a GridView. The two
            // CustomizeGrid calls run for any sender.
            if (sender.GetType() == typeof(GridView))
            {
                SetNavBarItems(((GridView)sender).Name);
            }
            CustomizeGrid(gridViewConnections, true);
            CustomizeGrid(gridViewDestinations, false);
        }

        private void nbItConfigMainExXmlSchemaAdd_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExXmlSchemaAdd_LinkClicked");
            AddNewXmlSchema();
            // After adding or removing a schema, SetNavBarItems is called with an empty name to
            // refresh item state; the edit handlers skip this step.
            SetNavBarItems("");
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExXmlSchemaAdd_LinkClicked");
        }

        private void nbItConfigMainExEDISchemaAdd_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExEDISchemaAdd_LinkClicked");
            AddNewEDISchema();
            SetNavBarItems("");
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExEDISchemaAdd_LinkClicked");
        }

        private void nbItConfigMainExXmlSchemaRemove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExXmlSchemaRemove_LinkClicked");
            RemoveXmlSchema();
            SetNavBarItems("");
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExXmlSchemaRemove_LinkClicked");
        }

        private void nbItConfigMainExXmlSchemaEditData_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExXmlSchemaEditData_LinkClicked");
            // Edits the data of the selected XML schema; the EDI counterpart below calls
            // EditEDIData the same way.
            EditXmlData();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExXmlSchemaEditData_LinkClicked");
        }

        private void nbItConfigMainExEDISchemaRemove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExEDISchemaRemove_LinkClicked");
            // Removes the selected EDI schema, then refreshes the nav bar in the same way as the
            // XML remove handler.
            RemoveEDISchema();
            SetNavBarItems("");
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExEDISchemaRemove_LinkClicked");
        }

        private void nbItConfigMainExEDISchemaEditData_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "nbItConfigMainExEDISchemaEditData_LinkClicked");
            EditEDIData();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "nbItConfigMainExEDISchemaEditData_LinkClicked");
        }

        #endregion
    }
}
