namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  partial class frmConfigMainEx
  {
    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigMainEx));
      this.gridViewDestinationMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumnDestinationMappingName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationMappingId = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationMappingService = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationMappingRecipientList = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationMappingAddress = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationId = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationMappingXmlType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationMappingSubject = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationMappingOriginator = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationMappingInputSourceName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridConfigMainExConnections = new DevExpress.XtraGrid.GridControl();
      this.gridViewConnections = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumnConnectionIsActive = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnConnectionName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnConnectionTwsUrl = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnConnectionDefaultDestination = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnConnectionUnbounded = new DevExpress.XtraGrid.Columns.GridColumn();
      this.splitConfigMainEx = new System.Windows.Forms.SplitContainer();
      this.split2ConfigMainEx = new System.Windows.Forms.SplitContainer();
      this.xtraTabCtrlConfigMainEx = new DevExpress.XtraTab.XtraTabControl();
      this.xtraTabPageConfigMainExConnections = new DevExpress.XtraTab.XtraTabPage();
      this.xtraTabPageConfigMainExXmlTypes = new DevExpress.XtraTab.XtraTabPage();
      this.gridConfigMainExXmlTypes = new DevExpress.XtraGrid.GridControl();
      this.gridViewXmlSchemas = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumnNamespace = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnRootElement = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnRenderingSupport = new DevExpress.XtraGrid.Columns.GridColumn();
      this.xtraTabPageConfigMainExEDITypes = new DevExpress.XtraTab.XtraTabPage();
      this.gridConfigMainExEDITypes = new DevExpress.XtraGrid.GridControl();
      this.gridViewEDISchemas = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumnEDINamespace = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnEDIRootElement = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridConfigMainExDestinations = new DevExpress.XtraGrid.GridControl();
      this.gridViewDestinations = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumnDestinationName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationDescription = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationBatchClass = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDestinationXmlType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.navbarConfigMainEx = new Galtarix.PRINOLOR.ImportConnector.Config.NavbarControlEx();
      this.navbarGroupConfigMainExConnections = new DevExpress.XtraNavBar.NavBarGroup();
      this.nbItConfigMainExConnectionAdd = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExConnectionEdit = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExConnectionRemove = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExDestimappingAdd = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExDestimappingUp = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExDestimappingDown = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExDestimappingEdit = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExDestimappingRemove = new DevExpress.XtraNavBar.NavBarItem();
      this.navbarGroupConfigMainExXmlTypes = new DevExpress.XtraNavBar.NavBarGroup();
      this.nbItConfigMainExXmlSchemaAdd = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExXmlSchemaRemove = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExXmlSchemaEditData = new DevExpress.XtraNavBar.NavBarItem();
      this.navbarGroupConfigMainExEDITypes = new DevExpress.XtraNavBar.NavBarGroup();
      this.nbItConfigMainExEDISchemaAdd = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExEDISchemaRemove = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExEDISchemaEditData = new DevExpress.XtraNavBar.NavBarItem();
      this.navbarGroupConfigMainExDestinations = new DevExpress.XtraNavBar.NavBarGroup();
      this.nbItConfigMainExDestinationAdd = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExDestinationEdit = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExDestinationRemove = new DevExpress.XtraNavBar.NavBarItem();
      this.navBarGroupAssistance = new DevExpress.XtraNavBar.NavBarGroup();
      this.nbItConfigWebservices = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExGeneralSettings = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExStartService = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExStopService = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExRestartService = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExTestLicense = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExHelp = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExAbout = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExDone = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExLanguage = new DevExpress.XtraNavBar.NavBarItem();
      this.nbItConfigMainExService = new DevExpress.XtraNavBar.NavBarItem();
      this.imgListConfigMainEx = new System.Windows.Forms.ImageList();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabelServiceStatus = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabelLastError = new System.Windows.Forms.ToolStripStatusLabel();
      this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewDestinationMappings)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridConfigMainExConnections)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewConnections)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitConfigMainEx)).BeginInit();
      this.splitConfigMainEx.Panel1.SuspendLayout();
      this.splitConfigMainEx.Panel2.SuspendLayout();
      this.splitConfigMainEx.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.split2ConfigMainEx)).BeginInit();
      this.split2ConfigMainEx.Panel1.SuspendLayout();
      this.split2ConfigMainEx.Panel2.SuspendLayout();
      this.split2ConfigMainEx.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabCtrlConfigMainEx)).BeginInit();
      this.xtraTabCtrlConfigMainEx.SuspendLayout();
      this.xtraTabPageConfigMainExConnections.SuspendLayout();
      this.xtraTabPageConfigMainExXmlTypes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridConfigMainExXmlTypes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewXmlSchemas)).BeginInit();
      this.xtraTabPageConfigMainExEDITypes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridConfigMainExEDITypes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewEDISchemas)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridConfigMainExDestinations)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewDestinations)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.navbarConfigMainEx)).BeginInit();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // gridViewDestinationMappings
      // 
      this.gridViewDestinationMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDestinationMappingName,
            this.gridColumnDestinationMappingId,
            this.gridColumnDestinationMappingService,
            this.gridColumnDestinationMappingRecipientList,
            this.gridColumnDestinationMappingAddress,
            this.gridColumnDestinationId,
            this.gridColumnDestinationMappingXmlType,
            this.gridColumnDestinationMappingSubject,
            this.gridColumnDestinationMappingOriginator,
            this.gridColumnDestinationMappingInputSourceName});
      this.gridViewDestinationMappings.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
      this.gridViewDestinationMappings.GridControl = this.gridConfigMainExConnections;
      this.gridViewDestinationMappings.Name = Galtarix.PRINOLOR.ImportConnector.Config.frmConfigMainEx.GRID_DESTINATIONMAPPING;
      this.gridViewDestinationMappings.OptionsCustomization.AllowFilter = false;
      this.gridViewDestinationMappings.OptionsCustomization.AllowGroup = false;
      this.gridViewDestinationMappings.OptionsCustomization.AllowSort = false;
      this.gridViewDestinationMappings.OptionsMenu.EnableColumnMenu = false;
      this.gridViewDestinationMappings.OptionsMenu.EnableFooterMenu = false;
      this.gridViewDestinationMappings.OptionsMenu.EnableGroupPanelMenu = false;
      this.gridViewDestinationMappings.OptionsNavigation.UseTabKey = false;
      this.gridViewDestinationMappings.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewDestinationMappings.OptionsView.ShowGroupPanel = false;
      this.gridViewDestinationMappings.OptionsView.ShowIndicator = false;
      this.gridViewDestinationMappings.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewDestinationMappings_RowStyle);
      this.gridViewDestinationMappings.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView5_CustomUnboundColumnData);
      this.gridViewDestinationMappings.DoubleClick += new System.EventHandler(this.gridViewDestinationMappings_DoubleClick);
      this.gridViewDestinationMappings.LostFocus += new System.EventHandler(this.gridViewDestinationMappings_LostFocus);
      this.gridViewDestinationMappings.GotFocus += new System.EventHandler(this.gridViewDestinationMappings_GotFocus);
      // 
      // gridColumnDestinationMappingName
      // 
      this.gridColumnDestinationMappingName.Caption = "#Destination";
      this.gridColumnDestinationMappingName.FieldName = "DestinationUnbounded";
      this.gridColumnDestinationMappingName.Name = "gridColumnDestinationMappingName";
      this.gridColumnDestinationMappingName.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnDestinationMappingName.UnboundType = DevExpress.Data.UnboundColumnType.String;
      this.gridColumnDestinationMappingName.Visible = true;
      this.gridColumnDestinationMappingName.VisibleIndex = 4;
      this.gridColumnDestinationMappingName.Width = 303;
      // 
      // gridColumnDestinationMappingId
      // 
      this.gridColumnDestinationMappingId.Caption = "#Id";
      this.gridColumnDestinationMappingId.FieldName = "Id";
      this.gridColumnDestinationMappingId.Name = "gridColumnDestinationMappingId";
      this.gridColumnDestinationMappingId.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingId.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      // 
      // gridColumnDestinationMappingService
      // 
      this.gridColumnDestinationMappingService.Caption = "#Service";
      this.gridColumnDestinationMappingService.FieldName = "Service";
      this.gridColumnDestinationMappingService.Name = "gridColumnDestinationMappingService";
      this.gridColumnDestinationMappingService.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingService.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnDestinationMappingService.Visible = true;
      this.gridColumnDestinationMappingService.VisibleIndex = 0;
      this.gridColumnDestinationMappingService.Width = 180;
      // 
      // gridColumnDestinationMappingRecipientList
      // 
      this.gridColumnDestinationMappingRecipientList.Caption = "gridColumn1";
      this.gridColumnDestinationMappingRecipientList.FieldName = "RecipientList";
      this.gridColumnDestinationMappingRecipientList.Name = "gridColumnDestinationMappingRecipientList";
      this.gridColumnDestinationMappingRecipientList.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingRecipientList.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnDestinationMappingRecipientList.Visible = true;
      this.gridColumnDestinationMappingRecipientList.VisibleIndex = 1;
      this.gridColumnDestinationMappingRecipientList.Width = 171;
      // 
      // gridColumnDestinationMappingAddress
      // 
      this.gridColumnDestinationMappingAddress.Caption = "#Address";
      this.gridColumnDestinationMappingAddress.FieldName = "Address";
      this.gridColumnDestinationMappingAddress.Name = "gridColumnDestinationMappingAddress";
      this.gridColumnDestinationMappingAddress.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingAddress.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnDestinationMappingAddress.Visible = true;
      this.gridColumnDestinationMappingAddress.VisibleIndex = 2;
      this.gridColumnDestinationMappingAddress.Width = 171;
      // 
      // gridColumnDestinationId
      // 
      this.gridColumnDestinationId.Caption = "#DestinationId";
      this.gridColumnDestinationId.FieldName = "DestinationId";
      this.gridColumnDestinationId.Name = "gridColumnDestinationId";
      this.gridColumnDestinationId.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationId.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      // 
      // gridColumnDestinationMappingXmlType
      // 
      this.gridColumnDestinationMappingXmlType.Caption = "#Xml Type";
      this.gridColumnDestinationMappingXmlType.FieldName = "XmlTypeUnbounded";
      this.gridColumnDestinationMappingXmlType.Name = "gridColumnDestinationMappingXmlType";
      this.gridColumnDestinationMappingXmlType.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingXmlType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnDestinationMappingXmlType.UnboundType = DevExpress.Data.UnboundColumnType.String;
      this.gridColumnDestinationMappingXmlType.Visible = true;
      this.gridColumnDestinationMappingXmlType.VisibleIndex = 3;
      this.gridColumnDestinationMappingXmlType.Width = 177;
      // 
      // gridColumnDestinationMappingSubject
      // 
      this.gridColumnDestinationMappingSubject.Caption = "#Subject";
      this.gridColumnDestinationMappingSubject.FieldName = "Subject";
      this.gridColumnDestinationMappingSubject.Name = "gridColumnDestinationMappingSubject";
      this.gridColumnDestinationMappingSubject.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingSubject.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnDestinationMappingSubject.Visible = true;
      this.gridColumnDestinationMappingSubject.VisibleIndex = 5;
      this.gridColumnDestinationMappingSubject.Width = 258;
      // 
      // gridColumnDestinationMappingOriginator
      // 
      this.gridColumnDestinationMappingOriginator.Caption = "#Originator";
      this.gridColumnDestinationMappingOriginator.FieldName = "Originator";
      this.gridColumnDestinationMappingOriginator.Name = "gridColumnDestinationMappingOriginator";
      this.gridColumnDestinationMappingOriginator.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingOriginator.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnDestinationMappingOriginator.Visible = true;
      this.gridColumnDestinationMappingOriginator.VisibleIndex = 6;
      this.gridColumnDestinationMappingOriginator.Width = 248;
      // 
      // gridColumnDestinationMappingInputSourceName
      // 
      this.gridColumnDestinationMappingInputSourceName.Caption = "#InputSourceName";
      this.gridColumnDestinationMappingInputSourceName.FieldName = "InputSourceName";
      this.gridColumnDestinationMappingInputSourceName.Name = "gridColumnDestinationMappingInputSourceName";
      this.gridColumnDestinationMappingInputSourceName.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationMappingInputSourceName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnDestinationMappingInputSourceName.Visible = true;
      this.gridColumnDestinationMappingInputSourceName.VisibleIndex = 7;
      // 
      // gridConfigMainExConnections
      // 
      this.gridConfigMainExConnections.Dock = System.Windows.Forms.DockStyle.Fill;
      gridLevelNode1.LevelTemplate = this.gridViewDestinationMappings;
      gridLevelNode1.RelationName = "DesinationMappings";
      this.gridConfigMainExConnections.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
      this.gridConfigMainExConnections.Location = new System.Drawing.Point(0, 0);
      this.gridConfigMainExConnections.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
      this.gridConfigMainExConnections.LookAndFeel.UseDefaultLookAndFeel = false;
      this.gridConfigMainExConnections.MainView = this.gridViewConnections;
      this.gridConfigMainExConnections.Name = "gridConfigMainExConnections";
      this.gridConfigMainExConnections.Size = new System.Drawing.Size(686, 271);
      this.gridConfigMainExConnections.TabIndex = 0;
      this.gridConfigMainExConnections.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewConnections,
            this.gridViewDestinationMappings});
      this.gridConfigMainExConnections.ViewRegistered += new DevExpress.XtraGrid.ViewOperationEventHandler(this.gridConfigMainExConnections_ViewRegistered);
      this.gridConfigMainExConnections.SizeChanged += new System.EventHandler(this.gridConfigMainExConnections_SizeChanged);
      // 
      // gridViewConnections
      // 
      this.gridViewConnections.ActiveFilterEnabled = false;
      this.gridViewConnections.Appearance.Empty.BackColor = System.Drawing.Color.Gray;
      this.gridViewConnections.Appearance.Empty.Options.UseBackColor = true;
      this.gridViewConnections.Appearance.EvenRow.BackColor = System.Drawing.Color.Lavender;
      this.gridViewConnections.Appearance.EvenRow.Options.UseBackColor = true;
      this.gridViewConnections.Appearance.OddRow.BackColor = System.Drawing.Color.LightSteelBlue;
      this.gridViewConnections.Appearance.OddRow.Options.UseBackColor = true;
      this.gridViewConnections.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnConnectionIsActive,
            this.gridColumnConnectionName,
            this.gridColumnConnectionTwsUrl,
            this.gridColumnConnectionDefaultDestination,
            this.gridColumnConnectionUnbounded});
      this.gridViewConnections.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
      this.gridViewConnections.GridControl = this.gridConfigMainExConnections;
      this.gridViewConnections.Name = Galtarix.PRINOLOR.ImportConnector.Config.frmConfigMainEx.GRID_CONNECTIONS;
      this.gridViewConnections.OptionsCustomization.AllowColumnMoving = false;
      this.gridViewConnections.OptionsCustomization.AllowFilter = false;
      this.gridViewConnections.OptionsCustomization.AllowGroup = false;
      this.gridViewConnections.OptionsDetail.ShowDetailTabs = false;
      this.gridViewConnections.OptionsMenu.EnableColumnMenu = false;
      this.gridViewConnections.OptionsMenu.EnableFooterMenu = false;
      this.gridViewConnections.OptionsMenu.EnableGroupPanelMenu = false;
      this.gridViewConnections.OptionsNavigation.UseTabKey = false;
      this.gridViewConnections.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewConnections.OptionsView.EnableAppearanceEvenRow = true;
      this.gridViewConnections.OptionsView.EnableAppearanceOddRow = true;
      this.gridViewConnections.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewConnections.OptionsView.ShowGroupPanel = false;
      this.gridViewConnections.OptionsView.ShowIndicator = false;
      this.gridViewConnections.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewConnections_CustomDrawCell);
      this.gridViewConnections.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridView1_MasterRowExpanded);
      this.gridViewConnections.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gridViewConnections_ColumnWidthChanged);
      this.gridViewConnections.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewConnections_CellValueChanged);
      this.gridViewConnections.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
      this.gridViewConnections.DoubleClick += new System.EventHandler(this.gridViewConnections_DoubleClick);
      this.gridViewConnections.GotFocus += new System.EventHandler(this.gridViewConnections_GotFocus);
      // 
      // gridColumnConnectionIsActive
      // 
      this.gridColumnConnectionIsActive.Caption = "IsActive";
      this.gridColumnConnectionIsActive.FieldName = "IsActive";
      this.gridColumnConnectionIsActive.Name = "gridColumnConnectionIsActive";
      this.gridColumnConnectionIsActive.Visible = true;
      this.gridColumnConnectionIsActive.VisibleIndex = 0;
      this.gridColumnConnectionIsActive.Width = 61;
      // 
      // gridColumnConnectionName
      // 
      this.gridColumnConnectionName.Caption = "ConnectionName";
      this.gridColumnConnectionName.FieldName = "ConnectionName";
      this.gridColumnConnectionName.Name = "gridColumnConnectionName";
      this.gridColumnConnectionName.OptionsColumn.AllowEdit = false;
      this.gridColumnConnectionName.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
      this.gridColumnConnectionName.Width = 217;
      // 
      // gridColumnConnectionTwsUrl
      // 
      this.gridColumnConnectionTwsUrl.Caption = "TwsUrl";
      this.gridColumnConnectionTwsUrl.FieldName = "TwsUrl";
      this.gridColumnConnectionTwsUrl.Name = "gridColumnConnectionTwsUrl";
      this.gridColumnConnectionTwsUrl.OptionsColumn.AllowEdit = false;
      this.gridColumnConnectionTwsUrl.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
      this.gridColumnConnectionTwsUrl.Width = 217;
      // 
      // gridColumnConnectionDefaultDestination
      // 
      this.gridColumnConnectionDefaultDestination.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.gridColumnConnectionDefaultDestination.AppearanceCell.Options.UseFont = true;
      this.gridColumnConnectionDefaultDestination.Caption = "DefaultDestination";
      this.gridColumnConnectionDefaultDestination.FieldName = "DefaultDestinationUnbounded";
      this.gridColumnConnectionDefaultDestination.Name = "gridColumnConnectionDefaultDestination";
      this.gridColumnConnectionDefaultDestination.OptionsColumn.AllowEdit = false;
      this.gridColumnConnectionDefaultDestination.UnboundType = DevExpress.Data.UnboundColumnType.String;
      this.gridColumnConnectionDefaultDestination.Visible = true;
      this.gridColumnConnectionDefaultDestination.VisibleIndex = 2;
      this.gridColumnConnectionDefaultDestination.Width = 166;
      // 
      // gridColumnConnectionUnbounded
      // 
      this.gridColumnConnectionUnbounded.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.gridColumnConnectionUnbounded.AppearanceCell.Options.UseFont = true;
      this.gridColumnConnectionUnbounded.Caption = "#Connection";
      this.gridColumnConnectionUnbounded.FieldName = "gridColumnConnectionUnbounded";
      this.gridColumnConnectionUnbounded.Name = "gridColumnConnectionUnbounded";
      this.gridColumnConnectionUnbounded.OptionsColumn.AllowEdit = false;
      this.gridColumnConnectionUnbounded.UnboundType = DevExpress.Data.UnboundColumnType.String;
      this.gridColumnConnectionUnbounded.Visible = true;
      this.gridColumnConnectionUnbounded.VisibleIndex = 1;
      this.gridColumnConnectionUnbounded.Width = 454;
      // 
      // splitConfigMainEx
      // 
      this.splitConfigMainEx.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitConfigMainEx.Location = new System.Drawing.Point(0, 0);
      this.splitConfigMainEx.Name = "splitConfigMainEx";
      // 
      // splitConfigMainEx.Panel1
      // 
      this.splitConfigMainEx.Panel1.Controls.Add(this.split2ConfigMainEx);
      // 
      // splitConfigMainEx.Panel2
      // 
      this.splitConfigMainEx.Panel2.Controls.Add(this.navbarConfigMainEx);
      this.splitConfigMainEx.Size = new System.Drawing.Size(994, 609);
      this.splitConfigMainEx.SplitterDistance = 690;
      this.splitConfigMainEx.TabIndex = 0;
      // 
      // split2ConfigMainEx
      // 
      this.split2ConfigMainEx.Dock = System.Windows.Forms.DockStyle.Fill;
      this.split2ConfigMainEx.Location = new System.Drawing.Point(0, 0);
      this.split2ConfigMainEx.Name = "split2ConfigMainEx";
      this.split2ConfigMainEx.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // split2ConfigMainEx.Panel1
      // 
      this.split2ConfigMainEx.Panel1.Controls.Add(this.xtraTabCtrlConfigMainEx);
      // 
      // split2ConfigMainEx.Panel2
      // 
      this.split2ConfigMainEx.Panel2.Controls.Add(this.gridConfigMainExDestinations);
      this.split2ConfigMainEx.Size = new System.Drawing.Size(690, 609);
      this.split2ConfigMainEx.SplitterDistance = 297;
      this.split2ConfigMainEx.TabIndex = 1;
      // 
      // xtraTabCtrlConfigMainEx
      // 
      this.xtraTabCtrlConfigMainEx.Dock = System.Windows.Forms.DockStyle.Fill;
      this.xtraTabCtrlConfigMainEx.Location = new System.Drawing.Point(0, 0);
      this.xtraTabCtrlConfigMainEx.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
      this.xtraTabCtrlConfigMainEx.LookAndFeel.UseDefaultLookAndFeel = false;
      this.xtraTabCtrlConfigMainEx.Name = "xtraTabCtrlConfigMainEx";
      this.xtraTabCtrlConfigMainEx.SelectedTabPage = this.xtraTabPageConfigMainExConnections;
      this.xtraTabCtrlConfigMainEx.ShowHeaderFocus = DevExpress.Utils.DefaultBoolean.True;
      this.xtraTabCtrlConfigMainEx.Size = new System.Drawing.Size(690, 297);
      this.xtraTabCtrlConfigMainEx.TabIndex = 3;
      this.xtraTabCtrlConfigMainEx.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageConfigMainExConnections,
            this.xtraTabPageConfigMainExXmlTypes,
            this.xtraTabPageConfigMainExEDITypes});
      this.xtraTabCtrlConfigMainEx.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabCtrlConfigMainEx_SelectedPageChanged);
      // 
      // xtraTabPageConfigMainExConnections
      // 
      this.xtraTabPageConfigMainExConnections.Controls.Add(this.gridConfigMainExConnections);
      this.xtraTabPageConfigMainExConnections.Name = "xtraTabPageConfigMainExConnections";
      this.xtraTabPageConfigMainExConnections.Size = new System.Drawing.Size(686, 271);
      this.xtraTabPageConfigMainExConnections.Text = "#Connections";
      // 
      // xtraTabPageConfigMainExXmlTypes
      // 
      this.xtraTabPageConfigMainExXmlTypes.Controls.Add(this.gridConfigMainExXmlTypes);
      this.xtraTabPageConfigMainExXmlTypes.Name = "xtraTabPageConfigMainExXmlTypes";
      this.xtraTabPageConfigMainExXmlTypes.Size = new System.Drawing.Size(686, 259);
      this.xtraTabPageConfigMainExXmlTypes.Text = "#Xml Types";
      // 
      // gridConfigMainExXmlTypes
      // 
      this.gridConfigMainExXmlTypes.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridConfigMainExXmlTypes.Location = new System.Drawing.Point(0, 0);
      this.gridConfigMainExXmlTypes.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
      this.gridConfigMainExXmlTypes.LookAndFeel.UseDefaultLookAndFeel = false;
      this.gridConfigMainExXmlTypes.MainView = this.gridViewXmlSchemas;
      this.gridConfigMainExXmlTypes.Name = "gridConfigMainExXmlTypes";
      this.gridConfigMainExXmlTypes.Size = new System.Drawing.Size(686, 259);
      this.gridConfigMainExXmlTypes.TabIndex = 0;
      this.gridConfigMainExXmlTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewXmlSchemas});
      // 
      // gridViewXmlSchemas
      // 
      this.gridViewXmlSchemas.Appearance.Empty.BackColor = System.Drawing.Color.Gray;
      this.gridViewXmlSchemas.Appearance.Empty.Options.UseBackColor = true;
      this.gridViewXmlSchemas.Appearance.EvenRow.BackColor = System.Drawing.Color.Lavender;
      this.gridViewXmlSchemas.Appearance.EvenRow.Options.UseBackColor = true;
      this.gridViewXmlSchemas.Appearance.OddRow.BackColor = System.Drawing.Color.LightSteelBlue;
      this.gridViewXmlSchemas.Appearance.OddRow.Options.UseBackColor = true;
      this.gridViewXmlSchemas.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNamespace,
            this.gridColumnRootElement,
            this.gridColumnRenderingSupport});
      this.gridViewXmlSchemas.GridControl = this.gridConfigMainExXmlTypes;
      this.gridViewXmlSchemas.Name = Galtarix.PRINOLOR.ImportConnector.Config.frmConfigMainEx.GRID_XMLSCHEMAS;
      this.gridViewXmlSchemas.OptionsCustomization.AllowFilter = false;
      this.gridViewXmlSchemas.OptionsCustomization.AllowGroup = false;
      this.gridViewXmlSchemas.OptionsMenu.EnableColumnMenu = false;
      this.gridViewXmlSchemas.OptionsMenu.EnableFooterMenu = false;
      this.gridViewXmlSchemas.OptionsMenu.EnableGroupPanelMenu = false;
      this.gridViewXmlSchemas.OptionsNavigation.UseTabKey = false;
      this.gridViewXmlSchemas.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewXmlSchemas.OptionsView.EnableAppearanceEvenRow = true;
      this.gridViewXmlSchemas.OptionsView.EnableAppearanceOddRow = true;
      this.gridViewXmlSchemas.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewXmlSchemas.OptionsView.ShowGroupPanel = false;
      this.gridViewXmlSchemas.OptionsView.ShowIndicator = false;
      this.gridViewXmlSchemas.GotFocus += new System.EventHandler(this.gridViewXmlSchemas_GotFocus);
      // 
      // gridColumnNamespace
      // 
      this.gridColumnNamespace.Caption = "#Namespace";
      this.gridColumnNamespace.FieldName = "Namespace";
      this.gridColumnNamespace.Name = "gridColumnNamespace";
      this.gridColumnNamespace.OptionsColumn.AllowEdit = false;
      this.gridColumnNamespace.Visible = true;
      this.gridColumnNamespace.VisibleIndex = 0;
      this.gridColumnNamespace.Width = 267;
      // 
      // gridColumnRootElement
      // 
      this.gridColumnRootElement.Caption = "#Rootelement";
      this.gridColumnRootElement.FieldName = "RootElement";
      this.gridColumnRootElement.Name = "gridColumnRootElement";
      this.gridColumnRootElement.OptionsColumn.AllowEdit = false;
      this.gridColumnRootElement.Visible = true;
      this.gridColumnRootElement.VisibleIndex = 1;
      this.gridColumnRootElement.Width = 267;
      // 
      // gridColumnRenderingSupport
      // 
      this.gridColumnRenderingSupport.Caption = "#Rendering Support";
      this.gridColumnRenderingSupport.FieldName = "gridColumnRenderingSupport";
      this.gridColumnRenderingSupport.Name = "gridColumnRenderingSupport";
      this.gridColumnRenderingSupport.OptionsColumn.AllowEdit = false;
      this.gridColumnRenderingSupport.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
      // 
      // xtraTabPageConfigMainExEDITypes
      // 
      this.xtraTabPageConfigMainExEDITypes.Controls.Add(this.gridConfigMainExEDITypes);
      this.xtraTabPageConfigMainExEDITypes.Name = "xtraTabPageConfigMainExEDITypes";
      this.xtraTabPageConfigMainExEDITypes.Size = new System.Drawing.Size(686, 259);
      this.xtraTabPageConfigMainExEDITypes.Text = "#EDI Types";
      // 
      // gridConfigMainExEDITypes
      // 
      this.gridConfigMainExEDITypes.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridConfigMainExEDITypes.Location = new System.Drawing.Point(0, 0);
      this.gridConfigMainExEDITypes.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
      this.gridConfigMainExEDITypes.LookAndFeel.UseDefaultLookAndFeel = false;
      this.gridConfigMainExEDITypes.MainView = this.gridViewEDISchemas;
      this.gridConfigMainExEDITypes.Name = "gridConfigMainExEDITypes";
      this.gridConfigMainExEDITypes.Size = new System.Drawing.Size(686, 259);
      this.gridConfigMainExEDITypes.TabIndex = 1;
      this.gridConfigMainExEDITypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewEDISchemas});
      // 
      // gridViewEDISchemas
      // 
      this.gridViewEDISchemas.Appearance.Empty.BackColor = System.Drawing.Color.Gray;
      this.gridViewEDISchemas.Appearance.Empty.Options.UseBackColor = true;
      this.gridViewEDISchemas.Appearance.EvenRow.BackColor = System.Drawing.Color.Lavender;
      this.gridViewEDISchemas.Appearance.EvenRow.Options.UseBackColor = true;
      this.gridViewEDISchemas.Appearance.OddRow.BackColor = System.Drawing.Color.LightSteelBlue;
      this.gridViewEDISchemas.Appearance.OddRow.Options.UseBackColor = true;
      this.gridViewEDISchemas.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnEDINamespace,
            this.gridColumnEDIRootElement,
            this.gridColumn3});
      this.gridViewEDISchemas.GridControl = this.gridConfigMainExEDITypes;
      this.gridViewEDISchemas.Name = Galtarix.PRINOLOR.ImportConnector.Config.frmConfigMainEx.GRID_EDISCHEMAS;
      this.gridViewEDISchemas.OptionsCustomization.AllowFilter = false;
      this.gridViewEDISchemas.OptionsCustomization.AllowGroup = false;
      this.gridViewEDISchemas.OptionsMenu.EnableColumnMenu = false;
      this.gridViewEDISchemas.OptionsMenu.EnableFooterMenu = false;
      this.gridViewEDISchemas.OptionsMenu.EnableGroupPanelMenu = false;
      this.gridViewEDISchemas.OptionsNavigation.UseTabKey = false;
      this.gridViewEDISchemas.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewEDISchemas.OptionsView.EnableAppearanceEvenRow = true;
      this.gridViewEDISchemas.OptionsView.EnableAppearanceOddRow = true;
      this.gridViewEDISchemas.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewEDISchemas.OptionsView.ShowGroupPanel = false;
      this.gridViewEDISchemas.OptionsView.ShowIndicator = false;
      this.gridViewEDISchemas.GotFocus += new System.EventHandler(this.gridViewEDISchemas_GotFocus);
      // 
      // gridColumnEDINamespace
      // 
      this.gridColumnEDINamespace.Caption = "#Namespace";
      this.gridColumnEDINamespace.FieldName = "Namespace";
      this.gridColumnEDINamespace.Name = "gridColumnEDINamespace";
      this.gridColumnEDINamespace.OptionsColumn.AllowEdit = false;
      this.gridColumnEDINamespace.Visible = true;
      this.gridColumnEDINamespace.VisibleIndex = 0;
      this.gridColumnEDINamespace.Width = 267;
      // 
      // gridColumnEDIRootElement
      // 
      this.gridColumnEDIRootElement.Caption = "#Rootelement";
      this.gridColumnEDIRootElement.FieldName = "RootElement";
      this.gridColumnEDIRootElement.Name = "gridColumnEDIRootElement";
      this.gridColumnEDIRootElement.OptionsColumn.AllowEdit = false;
      this.gridColumnEDIRootElement.Visible = true;
      this.gridColumnEDIRootElement.VisibleIndex = 1;
      this.gridColumnEDIRootElement.Width = 267;
      // 
      // gridColumn3
      // 
      this.gridColumn3.Caption = "#Rendering Support";
      this.gridColumn3.FieldName = "gridColumnRenderingSupport";
      this.gridColumn3.Name = "gridColumn3";
      this.gridColumn3.OptionsColumn.AllowEdit = false;
      this.gridColumn3.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
      // 
      // gridConfigMainExDestinations
      // 
      this.gridConfigMainExDestinations.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridConfigMainExDestinations.Location = new System.Drawing.Point(0, 0);
      this.gridConfigMainExDestinations.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
      this.gridConfigMainExDestinations.LookAndFeel.UseDefaultLookAndFeel = false;
      this.gridConfigMainExDestinations.MainView = this.gridViewDestinations;
      this.gridConfigMainExDestinations.Name = "gridConfigMainExDestinations";
      this.gridConfigMainExDestinations.Size = new System.Drawing.Size(690, 308);
      this.gridConfigMainExDestinations.TabIndex = 1;
      this.gridConfigMainExDestinations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDestinations});
      // 
      // gridViewDestinations
      // 
      this.gridViewDestinations.Appearance.Empty.BackColor = System.Drawing.Color.Gray;
      this.gridViewDestinations.Appearance.Empty.Options.UseBackColor = true;
      this.gridViewDestinations.Appearance.EvenRow.BackColor = System.Drawing.Color.Lavender;
      this.gridViewDestinations.Appearance.EvenRow.Options.UseBackColor = true;
      this.gridViewDestinations.Appearance.OddRow.BackColor = System.Drawing.Color.LightSteelBlue;
      this.gridViewDestinations.Appearance.OddRow.Options.UseBackColor = true;
      this.gridViewDestinations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDestinationName,
            this.gridColumnDestinationDescription,
            this.gridColumnDestinationBatchClass,
            this.gridColumnDestinationXmlType});
      this.gridViewDestinations.GridControl = this.gridConfigMainExDestinations;
      this.gridViewDestinations.Name = Galtarix.PRINOLOR.ImportConnector.Config.frmConfigMainEx.GRID_DESTINATIONS;
      this.gridViewDestinations.OptionsCustomization.AllowColumnMoving = false;
      this.gridViewDestinations.OptionsCustomization.AllowFilter = false;
      this.gridViewDestinations.OptionsCustomization.AllowGroup = false;
      this.gridViewDestinations.OptionsMenu.EnableColumnMenu = false;
      this.gridViewDestinations.OptionsMenu.EnableFooterMenu = false;
      this.gridViewDestinations.OptionsMenu.EnableGroupPanelMenu = false;
      this.gridViewDestinations.OptionsNavigation.UseTabKey = false;
      this.gridViewDestinations.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewDestinations.OptionsView.EnableAppearanceEvenRow = true;
      this.gridViewDestinations.OptionsView.EnableAppearanceOddRow = true;
      this.gridViewDestinations.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewDestinations.OptionsView.ShowFooter = true;
      this.gridViewDestinations.OptionsView.ShowGroupPanel = false;
      this.gridViewDestinations.OptionsView.ShowIndicator = false;
      this.gridViewDestinations.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewDestinations_CustomUnboundColumnData);
      this.gridViewDestinations.DoubleClick += new System.EventHandler(this.gridViewDestinations_DoubleClick);
      this.gridViewDestinations.GotFocus += new System.EventHandler(this.gridViewDestinations_GotFocus);
      // 
      // gridColumnDestinationName
      // 
      this.gridColumnDestinationName.Caption = "#Destination Name";
      this.gridColumnDestinationName.FieldName = "DestinationName";
      this.gridColumnDestinationName.Name = "gridColumnDestinationName";
      this.gridColumnDestinationName.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationName.Visible = true;
      this.gridColumnDestinationName.VisibleIndex = 0;
      // 
      // gridColumnDestinationDescription
      // 
      this.gridColumnDestinationDescription.Caption = "#Description";
      this.gridColumnDestinationDescription.FieldName = "DestinationDescription";
      this.gridColumnDestinationDescription.Name = "gridColumnDestinationDescription";
      this.gridColumnDestinationDescription.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationDescription.Visible = true;
      this.gridColumnDestinationDescription.VisibleIndex = 1;
      // 
      // gridColumnDestinationBatchClass
      // 
      this.gridColumnDestinationBatchClass.Caption = "#Batchclass";
      this.gridColumnDestinationBatchClass.FieldName = "BatchClass";
      this.gridColumnDestinationBatchClass.Name = "gridColumnDestinationBatchClass";
      this.gridColumnDestinationBatchClass.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationBatchClass.Visible = true;
      this.gridColumnDestinationBatchClass.VisibleIndex = 2;
      // 
      // gridColumnDestinationXmlType
      // 
      this.gridColumnDestinationXmlType.Caption = "#Xml Type";
      this.gridColumnDestinationXmlType.FieldName = "XmlTypeUnbound";
      this.gridColumnDestinationXmlType.Name = "gridColumnDestinationXmlType";
      this.gridColumnDestinationXmlType.OptionsColumn.AllowEdit = false;
      this.gridColumnDestinationXmlType.UnboundType = DevExpress.Data.UnboundColumnType.String;
      this.gridColumnDestinationXmlType.Visible = true;
      this.gridColumnDestinationXmlType.VisibleIndex = 3;
      // 
      // navbarConfigMainEx
      // 
      this.navbarConfigMainEx.ActiveGroup = this.navbarGroupConfigMainExConnections;
      this.navbarConfigMainEx.Appearance.Background.BackColor = System.Drawing.Color.Gray;
      this.navbarConfigMainEx.Appearance.Background.Options.UseBackColor = true;
      this.navbarConfigMainEx.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
      this.navbarConfigMainEx.Dock = System.Windows.Forms.DockStyle.Fill;
      this.navbarConfigMainEx.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navbarGroupConfigMainExConnections,
            this.navbarGroupConfigMainExXmlTypes,
            this.navbarGroupConfigMainExEDITypes,
            this.navbarGroupConfigMainExDestinations,
            this.navBarGroupAssistance});
      this.navbarConfigMainEx.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbItConfigMainExConnectionAdd,
            this.nbItConfigMainExConnectionEdit,
            this.nbItConfigMainExConnectionRemove,
            this.nbItConfigMainExDestimappingAdd,
            this.nbItConfigMainExDestimappingEdit,
            this.nbItConfigMainExDestimappingRemove,
            this.nbItConfigMainExDestimappingUp,
            this.nbItConfigMainExDestimappingDown,
            this.nbItConfigMainExXmlSchemaAdd,
            this.nbItConfigMainExXmlSchemaRemove,
            this.nbItConfigMainExXmlSchemaEditData,
            this.nbItConfigMainExDestinationAdd,
            this.nbItConfigMainExDestinationEdit,
            this.nbItConfigMainExDestinationRemove,
            this.nbItConfigMainExService,
            this.nbItConfigMainExHelp,
            this.nbItConfigMainExGeneralSettings,
            this.nbItConfigMainExDone,
            this.nbItConfigMainExAbout,
            this.nbItConfigWebservices,
            this.nbItConfigMainExStartService,
            this.nbItConfigMainExStopService,
            this.nbItConfigMainExRestartService,
            this.nbItConfigMainExTestLicense,
            this.nbItConfigMainExLanguage,
            this.nbItConfigMainExEDISchemaAdd,
            this.nbItConfigMainExEDISchemaRemove,
            this.nbItConfigMainExEDISchemaEditData});
      this.navbarConfigMainEx.LinkSelectionMode = DevExpress.XtraNavBar.LinkSelectionModeType.OneInGroup;
      this.navbarConfigMainEx.Location = new System.Drawing.Point(0, 0);
      this.navbarConfigMainEx.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
      this.navbarConfigMainEx.LookAndFeel.UseDefaultLookAndFeel = false;
      this.navbarConfigMainEx.Name = "navbarConfigMainEx";
      this.navbarConfigMainEx.OptionsNavPane.ExpandedWidth = 300;
      this.navbarConfigMainEx.Size = new System.Drawing.Size(300, 609);
      this.navbarConfigMainEx.SmallImages = this.imgListConfigMainEx;
      this.navbarConfigMainEx.TabIndex = 2;
      this.navbarConfigMainEx.TabStop = true;
      this.navbarConfigMainEx.Text = "navBarControl1";
      this.navbarConfigMainEx.View = new DevExpress.XtraNavBar.ViewInfo.ExplorerBarViewInfoRegistrator();
      this.navbarConfigMainEx.Enter += new System.EventHandler(this.navbarConfigMainEx_Enter);
      // 
      // navbarGroupConfigMainExConnections
      // 
      this.navbarGroupConfigMainExConnections.Caption = "#Connection Tasks";
      this.navbarGroupConfigMainExConnections.Expanded = true;
      this.navbarGroupConfigMainExConnections.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
      this.navbarGroupConfigMainExConnections.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(nbItConfigMainExConnectionAdd),
            new DevExpress.XtraNavBar.NavBarItemLink(nbItConfigMainExConnectionEdit),
            new DevExpress.XtraNavBar.NavBarItemLink(nbItConfigMainExConnectionRemove),
            new DevExpress.XtraNavBar.NavBarItemLink(nbItConfigMainExDestimappingAdd),
            new DevExpress.XtraNavBar.NavBarItemLink(nbItConfigMainExDestimappingUp),
            new DevExpress.XtraNavBar.NavBarItemLink(nbItConfigMainExDestimappingDown),
            new DevExpress.XtraNavBar.NavBarItemLink(nbItConfigMainExDestimappingEdit),
            new DevExpress.XtraNavBar.NavBarItemLink(nbItConfigMainExDestimappingRemove)});
      this.navbarGroupConfigMainExConnections.Name = "navbarGroupConfigMainExConnections";
      // 
      // nbItConfigMainExConnectionAdd
      // 
      this.nbItConfigMainExConnectionAdd.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExConnectionAdd.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExConnectionAdd.Caption = "#Add Connection";
      this.nbItConfigMainExConnectionAdd.ImageOptions.SmallImageIndex = 1;
      this.nbItConfigMainExConnectionAdd.Name = "nbItConfigMainExConnectionAdd";
      this.nbItConfigMainExConnectionAdd.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExConnectionAdd_LinkClicked);
      // 
      // nbItConfigMainExConnectionEdit
      // 
      this.nbItConfigMainExConnectionEdit.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExConnectionEdit.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExConnectionEdit.Caption = "#Edit Connection";
      this.nbItConfigMainExConnectionEdit.ImageOptions.SmallImageIndex = 0;
      this.nbItConfigMainExConnectionEdit.Name = "nbItConfigMainExConnectionEdit";
      this.nbItConfigMainExConnectionEdit.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExConnectionEdit_LinkClicked);
      // 
      // nbItConfigMainExConnectionRemove
      // 
      this.nbItConfigMainExConnectionRemove.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExConnectionRemove.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExConnectionRemove.Caption = "#Remove Connection";
      this.nbItConfigMainExConnectionRemove.ImageOptions.SmallImageIndex = 2;
      this.nbItConfigMainExConnectionRemove.Name = "nbItConfigMainExConnectionRemove";
      this.nbItConfigMainExConnectionRemove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExConnectionRemove_LinkClicked);
      // 
      // nbItConfigMainExDestimappingAdd
      // 
      this.nbItConfigMainExDestimappingAdd.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDestimappingAdd.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDestimappingAdd.Caption = "#Add Destination Mapping";
      this.nbItConfigMainExDestimappingAdd.ImageOptions.SmallImageIndex = 4;
      this.nbItConfigMainExDestimappingAdd.Name = "nbItConfigMainExDestimappingAdd";
      this.nbItConfigMainExDestimappingAdd.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDestimappingAdd_LinkClicked);
      // 
      // nbItConfigMainExDestimappingUp
      // 
      this.nbItConfigMainExDestimappingUp.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDestimappingUp.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDestimappingUp.Caption = "#Move Destination Mapping Up";
      this.nbItConfigMainExDestimappingUp.ImageOptions.SmallImageIndex = 7;
      this.nbItConfigMainExDestimappingUp.Name = "nbItConfigMainExDestimappingUp";
      this.nbItConfigMainExDestimappingUp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDestimappingUp_LinkClicked);
      // 
      // nbItConfigMainExDestimappingDown
      // 
      this.nbItConfigMainExDestimappingDown.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDestimappingDown.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDestimappingDown.AppearancePressed.Font = new System.Drawing.Font("Tahoma", 8F);
      this.nbItConfigMainExDestimappingDown.AppearancePressed.Options.UseFont = true;
      this.nbItConfigMainExDestimappingDown.Caption = "#Move Destination Mapping Down";
      this.nbItConfigMainExDestimappingDown.ImageOptions.SmallImageIndex = 6;
      this.nbItConfigMainExDestimappingDown.Name = "nbItConfigMainExDestimappingDown";
      this.nbItConfigMainExDestimappingDown.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDestimappingDown_LinkClicked);
      // 
      // nbItConfigMainExDestimappingEdit
      // 
      this.nbItConfigMainExDestimappingEdit.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDestimappingEdit.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDestimappingEdit.Caption = "#Edit Destination Mapping";
      this.nbItConfigMainExDestimappingEdit.ImageOptions.SmallImageIndex = 3;
      this.nbItConfigMainExDestimappingEdit.Name = "nbItConfigMainExDestimappingEdit";
      this.nbItConfigMainExDestimappingEdit.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDestimappingEdit_LinkClicked);
      // 
      // nbItConfigMainExDestimappingRemove
      // 
      this.nbItConfigMainExDestimappingRemove.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDestimappingRemove.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDestimappingRemove.Caption = "#Remove Destination Mapping";
      this.nbItConfigMainExDestimappingRemove.ImageOptions.SmallImageIndex = 5;
      this.nbItConfigMainExDestimappingRemove.Name = "nbItConfigMainExDestimappingRemove";
      this.nbItConfigMainExDestimappingRemove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDestimappingRemove_LinkClicked);
      // 
      // navbarGroupConfigMainExXmlTypes
      // 
      this.navbarGroupConfigMainExXmlTypes.Caption = "#Xml Tags";
      this.navbarGroupConfigMainExXmlTypes.Expanded = true;
      this.navbarGroupConfigMainExXmlTypes.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
      this.navbarGroupConfigMainExXmlTypes.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExXmlSchemaAdd),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExXmlSchemaRemove),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExXmlSchemaEditData)});
      this.navbarGroupConfigMainExXmlTypes.Name = "navbarGroupConfigMainExXmlTypes";
      // 
      // nbItConfigMainExXmlSchemaAdd
      // 
      this.nbItConfigMainExXmlSchemaAdd.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExXmlSchemaAdd.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExXmlSchemaAdd.Caption = "#Add XML Type";
      this.nbItConfigMainExXmlSchemaAdd.ImageOptions.SmallImageIndex = 9;
      this.nbItConfigMainExXmlSchemaAdd.Name = "nbItConfigMainExXmlSchemaAdd";
      this.nbItConfigMainExXmlSchemaAdd.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExXmlSchemaAdd_LinkClicked);
      // 
      // nbItConfigMainExXmlSchemaRemove
      // 
      this.nbItConfigMainExXmlSchemaRemove.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExXmlSchemaRemove.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExXmlSchemaRemove.Caption = "#Remove XML Type";
      this.nbItConfigMainExXmlSchemaRemove.ImageOptions.SmallImageIndex = 10;
      this.nbItConfigMainExXmlSchemaRemove.Name = "nbItConfigMainExXmlSchemaRemove";
      this.nbItConfigMainExXmlSchemaRemove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExXmlSchemaRemove_LinkClicked);
      // 
      // nbItConfigMainExXmlSchemaEditData
      // 
      this.nbItConfigMainExXmlSchemaEditData.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExXmlSchemaEditData.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExXmlSchemaEditData.Caption = "#Edit Sample Data";
      this.nbItConfigMainExXmlSchemaEditData.ImageOptions.SmallImageIndex = 14;
      this.nbItConfigMainExXmlSchemaEditData.Name = "nbItConfigMainExXmlSchemaEditData";
      this.nbItConfigMainExXmlSchemaEditData.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExXmlSchemaEditData_LinkClicked);
      // 
      // navbarGroupConfigMainExEDITypes
      // 
      this.navbarGroupConfigMainExEDITypes.Caption = "#EDI Tags";
      this.navbarGroupConfigMainExEDITypes.Expanded = true;
      this.navbarGroupConfigMainExEDITypes.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
      this.navbarGroupConfigMainExEDITypes.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExEDISchemaAdd),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExEDISchemaRemove),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExEDISchemaEditData)});
      this.navbarGroupConfigMainExEDITypes.Name = "navbarGroupConfigMainExEDITypes";
      // 
      // nbItConfigMainExEDISchemaAdd
      // 
      this.nbItConfigMainExEDISchemaAdd.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExEDISchemaAdd.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExEDISchemaAdd.Caption = "#Add EDI Type";
      this.nbItConfigMainExEDISchemaAdd.ImageOptions.SmallImageIndex = 9;
      this.nbItConfigMainExEDISchemaAdd.Name = "nbItConfigMainExEDISchemaAdd";
      this.nbItConfigMainExEDISchemaAdd.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExEDISchemaAdd_LinkClicked);
      // 
      // nbItConfigMainExEDISchemaRemove
      // 
      this.nbItConfigMainExEDISchemaRemove.Caption = "#Remove EDI Type";
      this.nbItConfigMainExEDISchemaRemove.ImageOptions.SmallImageIndex = 10;
      this.nbItConfigMainExEDISchemaRemove.Name = "nbItConfigMainExEDISchemaRemove";
      this.nbItConfigMainExEDISchemaRemove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExEDISchemaRemove_LinkClicked);
      // 
      // nbItConfigMainExEDISchemaEditData
      // 
      this.nbItConfigMainExEDISchemaEditData.Caption = "#Edit Sample Data";
      this.nbItConfigMainExEDISchemaEditData.ImageOptions.SmallImageIndex = 14;
      this.nbItConfigMainExEDISchemaEditData.Name = "nbItConfigMainExEDISchemaEditData";
      this.nbItConfigMainExEDISchemaEditData.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExEDISchemaEditData_LinkClicked);
      // 
      // navbarGroupConfigMainExDestinations
      // 
      this.navbarGroupConfigMainExDestinations.Caption = "#Destination Tasks";
      this.navbarGroupConfigMainExDestinations.Expanded = true;
      this.navbarGroupConfigMainExDestinations.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
      this.navbarGroupConfigMainExDestinations.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExDestinationAdd),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExDestinationEdit),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExDestinationRemove)});
      this.navbarGroupConfigMainExDestinations.Name = "navbarGroupConfigMainExDestinations";
      // 
      // nbItConfigMainExDestinationAdd
      // 
      this.nbItConfigMainExDestinationAdd.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDestinationAdd.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDestinationAdd.Caption = "#Add Destination";
      this.nbItConfigMainExDestinationAdd.ImageOptions.SmallImageIndex = 12;
      this.nbItConfigMainExDestinationAdd.Name = "nbItConfigMainExDestinationAdd";
      this.nbItConfigMainExDestinationAdd.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDestinationAdd_LinkClicked);
      // 
      // nbItConfigMainExDestinationEdit
      // 
      this.nbItConfigMainExDestinationEdit.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDestinationEdit.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDestinationEdit.Caption = "#Edit Destination";
      this.nbItConfigMainExDestinationEdit.ImageOptions.SmallImageIndex = 8;
      this.nbItConfigMainExDestinationEdit.Name = "nbItConfigMainExDestinationEdit";
      this.nbItConfigMainExDestinationEdit.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDestinationEdit_LinkClicked);
      // 
      // nbItConfigMainExDestinationRemove
      // 
      this.nbItConfigMainExDestinationRemove.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDestinationRemove.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDestinationRemove.Caption = "#Remove Destination";
      this.nbItConfigMainExDestinationRemove.ImageOptions.SmallImageIndex = 13;
      this.nbItConfigMainExDestinationRemove.Name = "nbItConfigMainExDestinationRemove";
      this.nbItConfigMainExDestinationRemove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDestinationRemove_LinkClicked);
      // 
      // navBarGroupAssistance
      // 
      this.navBarGroupAssistance.Caption = "#Assistance Tasks";
      this.navBarGroupAssistance.Expanded = true;
      this.navBarGroupAssistance.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
      this.navBarGroupAssistance.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigWebservices),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExGeneralSettings),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExStartService),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExStopService),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExRestartService),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExTestLicense),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExHelp),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExAbout),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExDone),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExLanguage)});
      this.navBarGroupAssistance.Name = "navBarGroupAssistance";
      // 
      // nbItConfigWebservices
      // 
      this.nbItConfigWebservices.Appearance.Options.UseTextOptions = true;
      this.nbItConfigWebservices.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigWebservices.Caption = "#Webservices Configuration";
      this.nbItConfigWebservices.ImageOptions.SmallImageIndex = 21;
      this.nbItConfigWebservices.Name = "nbItConfigWebservices";
      this.nbItConfigWebservices.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigWebservices_LinkClicked);
      // 
      // nbItConfigMainExGeneralSettings
      // 
      this.nbItConfigMainExGeneralSettings.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExGeneralSettings.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExGeneralSettings.Caption = "#General Settings";
      this.nbItConfigMainExGeneralSettings.ImageOptions.SmallImageIndex = 18;
      this.nbItConfigMainExGeneralSettings.Name = "nbItConfigMainExGeneralSettings";
      this.nbItConfigMainExGeneralSettings.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExGeneralSettings_LinkClicked);
      // 
      // nbItConfigMainExStartService
      // 
      this.nbItConfigMainExStartService.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExStartService.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExStartService.Caption = "#Start Service";
      this.nbItConfigMainExStartService.ImageOptions.SmallImageIndex = 24;
      this.nbItConfigMainExStartService.Name = "nbItConfigMainExStartService";
      this.nbItConfigMainExStartService.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExStartService_LinkClicked);
      // 
      // nbItConfigMainExStopService
      // 
      this.nbItConfigMainExStopService.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExStopService.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExStopService.Caption = "#Stop Service";
      this.nbItConfigMainExStopService.ImageOptions.SmallImageIndex = 25;
      this.nbItConfigMainExStopService.Name = "nbItConfigMainExStopService";
      this.nbItConfigMainExStopService.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExStopService_LinkClicked);
      // 
      // nbItConfigMainExRestartService
      // 
      this.nbItConfigMainExRestartService.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExRestartService.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExRestartService.Caption = "#Restart Service";
      this.nbItConfigMainExRestartService.ImageOptions.SmallImageIndex = 23;
      this.nbItConfigMainExRestartService.Name = "nbItConfigMainExRestartService";
      this.nbItConfigMainExRestartService.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExRestartService_LinkClicked);
      // 
      // nbItConfigMainExTestLicense
      // 
      this.nbItConfigMainExTestLicense.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExTestLicense.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExTestLicense.Caption = "#Test license features";
      this.nbItConfigMainExTestLicense.ImageOptions.SmallImageIndex = 26;
      this.nbItConfigMainExTestLicense.Name = "nbItConfigMainExTestLicense";
      this.nbItConfigMainExTestLicense.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExTestLicense_LinkClicked);
      // 
      // nbItConfigMainExHelp
      // 
      this.nbItConfigMainExHelp.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExHelp.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExHelp.Caption = "#Help";
      this.nbItConfigMainExHelp.ImageOptions.SmallImageIndex = 17;
      this.nbItConfigMainExHelp.Name = "nbItConfigMainExHelp";
      this.nbItConfigMainExHelp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExHelp_LinkClicked);
      // 
      // nbItConfigMainExAbout
      // 
      this.nbItConfigMainExAbout.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExAbout.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExAbout.Caption = "#&About";
      this.nbItConfigMainExAbout.ImageOptions.SmallImageIndex = 20;
      this.nbItConfigMainExAbout.Name = "nbItConfigMainExAbout";
      this.nbItConfigMainExAbout.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExAbout_LinkClicked);
      // 
      // nbItConfigMainExDone
      // 
      this.nbItConfigMainExDone.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExDone.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExDone.Caption = "#Exit";
      this.nbItConfigMainExDone.ImageOptions.SmallImageIndex = 19;
      this.nbItConfigMainExDone.Name = "nbItConfigMainExDone";
      this.nbItConfigMainExDone.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExDone_LinkClicked);
      // 
      // nbItConfigMainExLanguage
      // 
      this.nbItConfigMainExLanguage.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExLanguage.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExLanguage.Caption = "#Language";
      this.nbItConfigMainExLanguage.ImageOptions.SmallImageIndex = 27;
      this.nbItConfigMainExLanguage.Name = "nbItConfigMainExLanguage";
      this.nbItConfigMainExLanguage.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbItConfigMainExLanguage_LinkClicked);
      // 
      // nbItConfigMainExService
      // 
      this.nbItConfigMainExService.Appearance.Options.UseTextOptions = true;
      this.nbItConfigMainExService.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
      this.nbItConfigMainExService.Caption = "#Start KC Plug-In Service";
      this.nbItConfigMainExService.ImageOptions.SmallImageIndex = 22;
      this.nbItConfigMainExService.Name = "nbItConfigMainExService";
      this.nbItConfigMainExService.Tag = ((short)(0));
      // 
      // imgListConfigMainEx
      // 
      this.imgListConfigMainEx.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListConfigMainEx.ImageStream")));
      this.imgListConfigMainEx.TransparentColor = System.Drawing.Color.Transparent;
      this.imgListConfigMainEx.Images.SetKeyName(0, "connectionEdit.png");
      this.imgListConfigMainEx.Images.SetKeyName(1, "connectionAdd.png");
      this.imgListConfigMainEx.Images.SetKeyName(2, "connectionDelete.png");
      this.imgListConfigMainEx.Images.SetKeyName(3, "destimappingEdit.png");
      this.imgListConfigMainEx.Images.SetKeyName(4, "destimappingAdd.png");
      this.imgListConfigMainEx.Images.SetKeyName(5, "destimappingDelete.png");
      this.imgListConfigMainEx.Images.SetKeyName(6, "destimappingDown.png");
      this.imgListConfigMainEx.Images.SetKeyName(7, "destimappingUp.png");
      this.imgListConfigMainEx.Images.SetKeyName(8, "destinationEdit.png");
      this.imgListConfigMainEx.Images.SetKeyName(9, "xmlschemaAdd.png");
      this.imgListConfigMainEx.Images.SetKeyName(10, "xmlschemaDelete.png");
      this.imgListConfigMainEx.Images.SetKeyName(11, "xmlschemaEdit.png");
      this.imgListConfigMainEx.Images.SetKeyName(12, "destinationAdd.png");
      this.imgListConfigMainEx.Images.SetKeyName(13, "destinationDelete.png");
      this.imgListConfigMainEx.Images.SetKeyName(14, "xmlSampleDataEdit.png");
      this.imgListConfigMainEx.Images.SetKeyName(15, "StatusStopped.png");
      this.imgListConfigMainEx.Images.SetKeyName(16, "StatusbarConnected.png");
      this.imgListConfigMainEx.Images.SetKeyName(17, "Help.png");
      this.imgListConfigMainEx.Images.SetKeyName(18, "Galtarix32x32_16x16.ico");
      this.imgListConfigMainEx.Images.SetKeyName(19, "exit.png");
      this.imgListConfigMainEx.Images.SetKeyName(20, "about.png");
      this.imgListConfigMainEx.Images.SetKeyName(21, "webcomponent.png");
      this.imgListConfigMainEx.Images.SetKeyName(22, "service.png");
      this.imgListConfigMainEx.Images.SetKeyName(23, "RestartService.png");
      this.imgListConfigMainEx.Images.SetKeyName(24, "StartService.png");
      this.imgListConfigMainEx.Images.SetKeyName(25, "StopService.png");
      this.imgListConfigMainEx.Images.SetKeyName(26, "license.png");
      this.imgListConfigMainEx.Images.SetKeyName(27, "Language.png");
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelServiceStatus,
            this.toolStripStatusLabelLastError});
      this.statusStrip1.Location = new System.Drawing.Point(0, 584);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.ShowItemToolTips = true;
      this.statusStrip1.Size = new System.Drawing.Size(994, 25);
      this.statusStrip1.TabIndex = 1;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolStripStatusLabelServiceStatus
      // 
      this.toolStripStatusLabelServiceStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
      this.toolStripStatusLabelServiceStatus.Image = global::Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.StatusStopped;
      this.toolStripStatusLabelServiceStatus.Name = "toolStripStatusLabelServiceStatus";
      this.toolStripStatusLabelServiceStatus.Size = new System.Drawing.Size(114, 20);
      this.toolStripStatusLabelServiceStatus.Text = "#Unknown State";
      // 
      // toolStripStatusLabelLastError
      // 
      this.toolStripStatusLabelLastError.Name = "toolStripStatusLabelLastError";
      this.toolStripStatusLabelLastError.Size = new System.Drawing.Size(0, 20);
      // 
      // navBarGroup1
      // 
      this.navBarGroup1.Caption = "#Xml Tags";
      this.navBarGroup1.Expanded = true;
      this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
      this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExXmlSchemaAdd),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExXmlSchemaRemove),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbItConfigMainExXmlSchemaEditData)});
      this.navBarGroup1.Name = "navBarGroup1";
      // 
      // frmConfigMainEx
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(994, 609);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.splitConfigMainEx);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Name = "frmConfigMainEx";
      this.Text = "frmConfigMainEx";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmConfigMainEx_FormClosing);
      this.Load += new System.EventHandler(this.frmConfigMainEx_Load);
      this.Shown += new System.EventHandler(this.frmConfigMainEx_Shown);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmConfigMainEx_HelpRequested);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfigMainEx_KeyDown);
      ((System.ComponentModel.ISupportInitialize)(this.gridViewDestinationMappings)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridConfigMainExConnections)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewConnections)).EndInit();
      this.splitConfigMainEx.Panel1.ResumeLayout(false);
      this.splitConfigMainEx.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitConfigMainEx)).EndInit();
      this.splitConfigMainEx.ResumeLayout(false);
      this.split2ConfigMainEx.Panel1.ResumeLayout(false);
      this.split2ConfigMainEx.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.split2ConfigMainEx)).EndInit();
      this.split2ConfigMainEx.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabCtrlConfigMainEx)).EndInit();
      this.xtraTabCtrlConfigMainEx.ResumeLayout(false);
      this.xtraTabPageConfigMainExConnections.ResumeLayout(false);
      this.xtraTabPageConfigMainExXmlTypes.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridConfigMainExXmlTypes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewXmlSchemas)).EndInit();
      this.xtraTabPageConfigMainExEDITypes.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridConfigMainExEDITypes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewEDISchemas)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridConfigMainExDestinations)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewDestinations)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.navbarConfigMainEx)).EndInit();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
  #endregion
}
