/*
 * Shows how many licenses each licensed feature needs for the current configuration, and lets the
 * user test whether the license server can grant them. The constructor registers the assembly
 * resolver. It then builds one column per eColumnHeader value and one row per eKICEDFeatures
 * value, and fills the Needed column from the active connections and destinations in the
 * ConfigInfo. Clicking OK opens the license connection once. It then either marks every row as
 * evaluation, or requests the needed count per feature and records OK, skipped or Failed in the
 * Verified cell. On closing, rows that were not skipped are requested again with a count of zero,
 * which the code logs as releasing.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Galtarix.ASBU.ACLicClnt;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System.Net;
using System.Collections.Generic;
using lEnvironmentData = Galtarix.ASBU.ACLicClnt.EnvironmentData;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
   /// <summary>
   /// Dialog to get the license for PRINOLOR Import.
   /// </summary>
    public partial class frmLicenseCheck : Form
    {
        #region private fields

      /// <summary>
      /// Hashtable to hold license feature names.
      /// </summary>
      private System.Collections.Hashtable featureTable = new System.Collections.Hashtable();
      /// <summary>
      /// Source of the Connections and Destinations read by CalculateLicenseNeeded; the constructor
      /// stores it before anything else in the constructor runs.
      /// </summary>
      private ConfigInfo _configuration;
      /// <summary>
      /// Set only after Init succeeds on one of the two host names; it keeps InitLicenseConnection
      /// from connecting twice and gates the release loop in frmLicenseCheck_FormClosing.
      /// </summary>
      private bool bLicenseInitialized;
      /// <summary>
      /// Stays null until InitLicenseConnection runs, which happens on the first OK click rather
      /// than at construction.
      /// </summary>
      private LicClientClusteredConnection _licClusteredClientConnection;
      /// <summary>
      /// Error text from the last OK click; it is replaced at the start of each click and shown
      /// as-is by btnDetails_Click.
      /// </summary>
      private StringBuilder requestErrors = new StringBuilder();
        #endregion

        #region public methods

      public frmLicenseCheck(ConfigInfo configuration)
      {
          _configuration = configuration;
          // Hooks the assembly resolve event before the dialog does anything else, so that DLLs
          // that cannot be found normally are looked up in the path read from the registry.
          GARDANIXBinaryResolver.InitializeAssemblyLoader();
          InitializeComponent();

            // get column headers from enum
            foreach (eColumnHeader currentEnum in Enum.GetValues(typeof(eColumnHeader)))
            {
                ColumnHeader currentCol = new ColumnHeader();
                // Each column's Name is the enum name; cells are found later by row name plus this
                // name.
                currentCol.Name = currentEnum.ToString();
                // Verified has no case of its own and takes its header text from the default
                // branch.
                switch (currentEnum)
                {
                    case eColumnHeader.Name:
                        currentCol.Text = Resources.txtHeaderLicenseName;
                        break;
                    case eColumnHeader.Type:
                        currentCol.Text = Resources.txtHeaderLicenseType;
                        break;
                    case eColumnHeader.Needed:
                        currentCol.Text = Resources.txtHeaderLicenseNeeded;
                        break;
                    default:
                        currentCol.Text = Resources.txtHeaderLicenseVerified;
                        break;
                }
                if (currentEnum == eColumnHeader.Needed)
                {
                    currentCol.TextAlign = HorizontalAlignment.Center;
                }
                // Columns are added in enum order, so Name, Type, Needed and Verified end up at
                // indexes 0 to 3; the resize calls below and in btnOK_Click rely on those indexes.
                listView1.Columns.Add(currentCol);
            }

            // get features from enum of runtime services and fill row with headline - features - default for needed - not verified
            foreach (eKICEDFeatures currentEnum in Enum.GetValues(typeof(eKICEDFeatures)))
            {
                // The row shows the feature's description, while Name and Tag keep the enum value;
                // the other methods cast Tag back to eKICEDFeatures.
                ListViewItem rowItem = new ListViewItem(Util.GetEnumDescription(currentEnum));
                rowItem.Name = currentEnum.ToString();
                rowItem.Tag = currentEnum;
                listView1.Items.Add(rowItem);
                // VRS is labelled per plug-in station and every other feature per connector
                // station; this text is only shown, never parsed.
                string sEDNType = "per Message Connector station";
                if (currentEnum == eKICEDFeatures.VRS)
                {
                    sEDNType = "per KC Plug-In station";
                }
                ListViewItem.ListViewSubItem cellItem = new ListViewItem.ListViewSubItem(rowItem, sEDNType);
                // Sub-item keys join feature and column names; for the VRS row they are VRSType,
                // VRSNeeded and VRSVerified.
                cellItem.Name = currentEnum.ToString() + eColumnHeader.Type.ToString();
                rowItem.SubItems.Add(cellItem);
                // Needed starts at "0" so that CalculateLicenseNeeded can parse and increment it.
                cellItem = new ListViewItem.ListViewSubItem(rowItem, "0");
                cellItem.Name = currentEnum.ToString() + eColumnHeader.Needed.ToString();
                rowItem.SubItems.Add(cellItem);
                cellItem = new ListViewItem.ListViewSubItem(rowItem, "");
                cellItem.Name = currentEnum.ToString() + eColumnHeader.Verified.ToString();
                rowItem.SubItems.Add(cellItem);
            }
            // Only the name and type columns are sized to their content here; Verified is sized
            // only after an evaluation check fills it.
            listView1.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            listView1.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

            LocalizeForm();
            // Runs after the rows exist, because it writes into their Needed cells.
            CalculateLicenseNeeded();
      }
      #endregion
      #region private methods
      /// <summary>
      /// The order of these members fixes the column order and so the column indexes used elsewhere
      /// in the form.
      /// </summary>
      private enum eColumnHeader
      {
          Name,
          Type,
          Needed,
          Verified
      }
      /// <summary>
      /// Counts, for each feature, the distinct TWS hosts among the active connections that need
      /// it, and writes that count into the feature's Needed cell. Example: two active connections
      /// on host h1 needing A and B and needing A, plus one on h2 needing A, give A = 2 and B = 1.
      /// </summary>
      private void CalculateLicenseNeeded()
      {
          // create hashtable tw url ->  the list of prinolor used by the tw
          // count the number of prinolor used by the eDN services per tw
          // count the number of prinolor used by all tws

          // create hashtable per TWS nnn.nnn.nnn.nnn / list of string (ICD nnn nnn nnn nnn)
          Hashtable tws = new Hashtable();
          foreach (ConnectionConfig currentConnection in _configuration.Connections)
          {
              if (currentConnection.IsActive)
              {
                  // If the URL cannot be parsed, the error is logged and the host stays the empty
                  // string, so all such connections are grouped under one key.
                  string twHost = String.Empty;
                  try
                  {
                      Uri uri = new Uri(currentConnection.TwsUrl);
                      twHost = uri.Host;
                  }
                  catch (Exception ex)
                  {
                      string message = currentConnection.TwsUrl + " " + ex.Message;
                      LogRegistry.GetLoggerInstance().LogError(this.GetType(), message);
                  }
                  List<eKICEDFeatures> prinolorNeeded = currentConnection.LiceneNeeded();
                  // A repeated host only adds features not yet in its list, so two connections to
                  // one host needing the same feature count once.
                  if (tws.ContainsKey(twHost))
                  {
                      List<eKICEDFeatures> existingPRINOLOR = tws[twHost] as List<eKICEDFeatures>;
                      foreach (eKICEDFeatures feature in prinolorNeeded)
                      {
                          if (!existingPRINOLOR.Contains(feature))
                          {
                              // add prinolor to TW prinolor list
                              existingPRINOLOR.Add(feature);
                          }
                      }
                  }
                  else
                  {
                      // The list stored for a new host is the one returned by LiceneNeeded, and
                      // later connections to the same host add to that list.
                      tws.Add(twHost, prinolorNeeded);
                  }
              }
          }
          // for each tw add license for each prinolor
          // if prinolor is needed once increment the amount of every prinolor by 1
          foreach (string key in tws.Keys)
          {
              foreach (eKICEDFeatures prinolor in tws[key] as List<eKICEDFeatures>)
              {
                  // Finds the feature's row by comparing its Tag; rows without a Tag are passed
                  // over.
                  foreach (ListViewItem listFeaturesItem in this.listView1.Items)
                  {
                      if (listFeaturesItem.Tag != null)
                      {
                          eKICEDFeatures feature = (eKICEDFeatures)listFeaturesItem.Tag;
                          if (feature == prinolor)


                          {
                              ListViewItem.ListViewSubItem subItem = listFeaturesItem.SubItems[prinolor.ToString() + eColumnHeader.Needed];
                              int iCurrentValue;
                              // The cell is only incremented while it still holds a number; text
                              // that does not parse is left as it is.
                              if (subItem != null && int.TryParse(subItem.Text, out iCurrentValue))
                              {
                                  iCurrentValue = iCurrentValue + 1;
                                  subItem.Text = iCurrentValue.ToString();
                              }
                          }
                      }
                  }
              }
          }
          // check is VRSprocessing is requested
          // set needed=1 for VRS
          foreach (DestinationConfig currentDestination in _configuration.Destinations)
          {
              // Any destination with VRS processing sets the VRS Needed cell to exactly 1,
              // replacing a count from the connections, and the loop stops at the first match.
              if (currentDestination.VrsProcessing != eVRSProcessing.None)
              {
                  listView1.Items[eKICEDFeatures.VRS.ToString()].SubItems[eKICEDFeatures.VRS.ToString() + eColumnHeader.Needed].Text = "1";
                  break;
              }
          }
      }
      /// <summary>
      /// Localizes the form.
      /// </summary>
      private void LocalizeForm()
      {
          this.Text = Resources.frmLicenseCheck;
          this.btnOK.Text = Resources.btnTestLicense;
          this.btnClose.Text = Resources.btnClose;
      }
      /// <summary>
      /// Connects to the license client at most once per dialog. It first tries the machine name
      /// and, if construction or Init throws, retries with the host name DNS returns for localhost.
      /// If the retry fails too, the error is only logged and the flag stays false, so the next OK
      /// click tries again.
      /// </summary>
      private void InitLicenseConnection()
      {
          if (!bLicenseInitialized)
          {
              try
              {
                  LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Initializing license for " + System.Environment.MachineName);
                  try
                  {
                      _licClusteredClientConnection = new LicClientClusteredConnection(System.Environment.MachineName);

                      _licClusteredClientConnection.Init();

                  }
                  catch (Exception exception)
                  {
                      LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Failed to initialize license.", exception);
                      LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Retrying with FQDN " + Dns.GetHostEntry("localhost").HostName);
                      _licClusteredClientConnection = new LicClientClusteredConnection(Dns.GetHostEntry("localhost").HostName);

                      _licClusteredClientConnection.Init();
                  }
                  LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Initializing license successs ...");
                  bLicenseInitialized = true;

              }
              catch (Exception exception)
              {
                  LogRegistry.GetLoggerInstance().LogError(this.GetType(), exception.Message);
              }
          }

      }
      /// <summary>
      /// Called if the user clicked the Ok button.
      /// </summary>
      /// <param name="sender">sender of type <see cref="object"/>.</param>
      /// <param name="e">e of type <see cref="EventArgs"/>.</param>
      private void btnOK_Click(object sender, EventArgs e)
      {
            object objH = new object();
            int aquireCount = 0;
            // The wait cursor is reset in the outer catch and again after the lock, so it is
            // restored whether the check succeeds or throws.
            this.Cursor = Cursors.WaitCursor;
            // Errors from a previous click are dropped, and Details stays disabled until a new
            // failure enables it.
            requestErrors = new StringBuilder();
            btnDetails.Enabled = false;
            lock (objH)
            {
                try
                {
                    // Any exception from this block that is not caught inside it ends in the outer
                    // catch, which shows its message.
                    InitLicenseConnection();
                  // if license is an evaluation license nothing can be done ...
                  if (_licClusteredClientConnection.IsEvaluationMode())
                  {
                        try
                        {
                            // A pending background error is raised here, before the evaluation
                            // message, so it is shown as an error and no row is marked.
                            _licClusteredClientConnection.CheckForBackgroundException();
                            MessageBox.Show(Resources.txtEvalLicense, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            foreach (ListViewItem row in this.listView1.Items)
                            {
                                row.UseItemStyleForSubItems = false;
                                eKICEDFeatures itemTag = (eKICEDFeatures)row.Tag;
                                row.SubItems[itemTag.ToString() + eColumnHeader.Verified].ForeColor = System.Drawing.Color.Green;
                                row.SubItems[itemTag.ToString() + eColumnHeader.Verified].Text = "Evaluation";
                            }
                            // Index 3 is the Verified column, given the eColumnHeader order.
                            listView1.Columns[3].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                  }
                  else
                  {
                        foreach (ListViewItem row in this.listView1.Items)
                        {
                            row.UseItemStyleForSubItems = false;
                            eKICEDFeatures feature = (eKICEDFeatures)row.Tag;
                            int iNumberOfLicense = 0;
                            // Rows whose Needed text does not parse are left untouched and keep
                            // their Verified text from before.
                            if (int.TryParse(row.SubItems[feature.ToString() + eColumnHeader.Needed].Text, out iNumberOfLicense))
                            {
                                try
                                {
                                    // Only a positive count is requested; a zero count is marked
                                    // skipped in black, and frmLicenseCheck_FormClosing uses that
                                    // colour to leave the row out of the release.
                                    if (iNumberOfLicense > 0)
                                    {
                                        // Requests iNumberOfLicense licenses for the feature's
                                        // numeric enum value; the same aquireCount variable is
                                        // passed by reference for every row of this click.
                                        _licClusteredClientConnection.RequestClusteredFeatureLicenses((int)feature, iNumberOfLicense, ref aquireCount);
                                        row.SubItems[feature.ToString() + eColumnHeader.Verified].ForeColor = System.Drawing.Color.Green;
                                        row.SubItems[feature.ToString() + eColumnHeader.Verified].Text = "OK";
                                    }
                                    else
                                    {
                                        row.SubItems[feature.ToString() + eColumnHeader.Verified].ForeColor = System.Drawing.Color.Black;
                                        row.SubItems[feature.ToString() + eColumnHeader.Verified].Text = "skipped";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Each failure adds the feature description, its message and
                                    // blank lines to the Details text, so one click can report
                                    // several failed features.
                                    requestErrors.Append(Util.GetEnumDescription(feature));
                                    requestErrors.Append(":\n\r");
                                    requestErrors.Append(ex.Message);
                                    requestErrors.Append("\n\r\n\r");
                                    row.SubItems[feature.ToString() + eColumnHeader.Verified].ForeColor = System.Drawing.Color.Red;
                                    row.SubItems[feature.ToString() + eColumnHeader.Verified].Text = "Failed";
                                    btnDetails.Enabled = true;
                                }
                            }
                        }
                  }
                }
                catch (Exception ex)
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(ex.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            this.Cursor = Cursors.Default;
      }

      private void frmLicenseCheck_FormClosing(object sender, FormClosingEventArgs e)
      {
          // Nothing was requested if the connection never initialized or runs in evaluation mode,
          // so in those cases nothing is released.
          if (bLicenseInitialized && !_licClusteredClientConnection.IsEvaluationMode())
          {
              this.Cursor = Cursors.WaitCursor;
              foreach (ListViewItem row in this.listView1.Items)
              {
                  int iNumberOfLicense = 0;
                  if (row.Tag != null)
                  {
                      eKICEDFeatures feature = (eKICEDFeatures)row.Tag;
                      // Rows marked skipped are black and are left out; rows marked OK or Failed
                      // get a request for 0 licenses, which the log entry calls a release.
                      if (row.SubItems[feature.ToString() + eColumnHeader.Verified].ForeColor != System.Drawing.Color.Black)
                      {
                          // A failure here is only logged, so the remaining rows are still
                          // processed and the form still closes.
                          try
                          {
                              LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "releasing license for feature " + feature.ToString());
                              _licClusteredClientConnection.RequestClusteredFeatureLicenses((int)feature, 0, ref iNumberOfLicense);
                          }
                          catch (Exception exception)
                          {
                              LogRegistry.GetLoggerInstance().LogError(this.GetType(), exception.Message);
                          }
                      }
                  }
              }
          }
      }

      private void btnDetails_Click(object sender, EventArgs e)
      {
          // Shows the errors gathered by the last OK click; the button is only enabled after at
          // least one request in that click failed.
          MessageBox.Show(requestErrors.ToString(), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      #endregion
    }
}
