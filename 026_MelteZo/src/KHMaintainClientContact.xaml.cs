/*
 * A WPF dialog that adds a copied contact to a client found by a search code and then lets the
 * user edit and save it. Each constructor resets state and calls DoNew, which looks up the client
 * code, has the database copy a contact matched by email into that client, builds the window and
 * fills it from the stored row. Pressing OK serialises every field into attributes of one CC
 * element and passes that XML to a save procedure. Cancelled starts true and is cleared only by
 * OK, so the Closing handler can tell a cancelled dialog from a saved one and call the delete
 * procedure for the contact number it holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace MelteZo
{
    public partial class KHMaintainClientContact : Window
    {
        /// <summary>
        /// Client code returned by the matter search in DoNew, and the CLCODE attribute sent on
        /// save; empty until that search finds a row.
        /// </summary>
        private string msClientCode;
        /// <summary>
        /// Contact number inside msClientCode: set from the copy procedure in DoNew or from the
        /// save result in btnOk; zero means no contact row is known yet.
        /// </summary>
        private int mnNumContact;
        /// <summary>
        /// Marital status code read from the fetched contact row; empty when the row has none, and
        /// then used as the lookup key that selects the combo item.
        /// </summary>
        private string msSelectedMaritalStatus;
        /// <summary>
        /// Marital statuses keyed by code, bound to cbMaritalStatus; rebuilt on each
        /// PopulateMaritalStatus call.
        /// </summary>
        private Dictionary<string, MaritalStatus> moMaritalStatuses;
        /// <summary>
        /// Set to true when either DoNew lookup yields no data set or no client code.
        /// </summary>
        private bool mbNewError;
        /// <summary>
        /// True from construction until OK is pressed; the Closing handler reads it to decide
        /// whether to call the delete procedure.
        /// </summary>
        public bool Cancelled;

        /// <summary>
        /// After a successful OK this is the number of the contact that was saved, whether it came
        /// from DoNew's copy or from a new insert.
        /// </summary>
        public int LastUpdatedContactNumber
        {
            get { return mnNumContact; }
        }

        /// <summary>
        /// Runs two database steps in order: a matter search for the client code, then a copy of
        /// the contact matching sEmailAddress into that client. Either step failing sets mbNewError
        /// and returns before the window's controls are created. Exceptions from the calls are
        /// swallowed, so failure shows up only as a null data set or an empty code.
        /// </summary>
        private void DoNew(string sCaseCode, int nNumContact, string sEmailAddress)
        {
            // Builds an XML tuple to search matter tables for related client

            XmlDocument oXML = new XmlDocument();

            // The search document has the shape search/andor/andorfield, with the field name, the
            // and/or joiner and the search text held as attributes of andorfield.
            XmlElement oRoot = oXML.CreateElement("search");
            oXML.AppendChild(oRoot);

            XmlElement moANDOR = oXML.CreateElement("andor");
            oRoot.AppendChild(moANDOR);

            XmlElement moANDORFIELD = oXML.CreateElement("andorfield");
            moANDOR.AppendChild(moANDORFIELD);

            XmlAttribute moAttr = oXML.CreateAttribute("name");
            moAttr.Value = "code";
            moANDORFIELD.Attributes.SetNamedItem(moAttr);

            moAttr = oXML.CreateAttribute("andor");
            moAttr.Value = "and";
            moANDORFIELD.Attributes.SetNamedItem(moAttr);

            moAttr = oXML.CreateAttribute("search");
            moAttr.Value = sCaseCode;
            moANDORFIELD.Attributes.SetNamedItem(moAttr);

            // The whole search XML travels as one VarChar parameter.
            OleDbParameter[] loParam = { new OleDbParameter("Search", OleDbType.VarChar) };
            loParam[0].Value = oXML.OuterXml;

            DataSet loDataSet = null;

            try
            {
                loDataSet = Globals.KHD.FillDataSetWithoutTransaction("[dbo].[ky_NETSPXMLMatterSearch2]", loParam, true);

            }
            catch
            {
            }

            // A thrown exception leaves loDataSet null, so this check also covers a failed call.
            if (loDataSet == null)
            {
                mbNewError = true;
                return;
            }

            try
            {
                // Reads the first row only; a result with no tables or rows throws here, is
                // swallowed, and leaves msClientCode empty for the check below.
                msClientCode = loDataSet.Tables[0].Rows[0]["ClientCode"].ToString().Trim();
            }
            catch
            {
            }

            try
            {
                loDataSet.Dispose();
            }
            catch
            {
            }

            loDataSet = null;

            if (string.IsNullOrEmpty(msClientCode))
            {
                mbNewError = true;
                return;
            }

            // The copy takes the email (up to 100 characters) and the found client code (up to 10)
            // and returns the number of the contact it added.
            OleDbParameter[] loParam1 =
                {
                    new OleDbParameter("EmailAddresss", OleDbType.VarChar, 100),
                    new OleDbParameter("NewCase", OleDbType.VarChar, 10)
                };

            loParam1[0].Value = sEmailAddress;
            loParam1[1].Value = msClientCode;

            try
            {
                loDataSet = Globals.KHD.FillDataSet("[dbo].[ky_NETSPCopyClientContactByEmailToNewClient]", loParam1, true);
            }
            catch
            {
            }

            if (loDataSet == null)
            {
                mbNewError = true;
                return;
            }

            try
            {
                // If the result has no row or the column does not convert, mnNumContact stays at
                // zero and PopulateDialog will not fetch any details.
                mnNumContact = Convert.ToInt32(loDataSet.Tables[0].Rows[0]["AddedClientContactNumber"]);
            }
            catch
            {
            }

            try
            {
                loDataSet.Dispose();
            }
            catch (Exception ex)
            {
            }

            loDataSet = null;

            // The named controls exist only after this call, so the email prefill and
            // PopulateDialog must come after it.
            this.InitializeComponent();

            // Prefill only when an address was given; when mnNumContact is nonzero, PopulateDialog
            // overwrites this with the stored EmailAddress.
            if (!string.IsNullOrEmpty(sEmailAddress))
            {
                tbEmailAddress.Text = sEmailAddress;
            }

            this.PopulateDialog();
        }

        /// <summary>
        /// Opens the dialog with no email, so the copy step is asked to match an empty address.
        /// </summary>
        public KHMaintainClientContact(string sClientCode)
        {
            this.Activated += new System.EventHandler(this.KHMaintainClientContact_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(KHMaintainClientContact_Closing);
            this.Loaded += new System.Windows.RoutedEventHandler(KHMaintainClientContact_Loaded);

            msClientCode = string.Empty;
            mnNumContact = 0;
            msSelectedMaritalStatus = string.Empty;
            mbNewError = false;
            Cancelled = true;
            DoNew(sClientCode, 0, string.Empty);
        }

        /// <summary>
        /// Like the one-argument form, with a contact number also passed to DoNew.
        /// </summary>
        public KHMaintainClientContact(string sClientCode, int nNumContact)
        {
            this.Activated += new System.EventHandler(this.KHMaintainClientContact_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(KHMaintainClientContact_Closing);
            this.Loaded += new System.Windows.RoutedEventHandler(KHMaintainClientContact_Loaded);

            msClientCode = string.Empty;
            mnNumContact = 0;
            msSelectedMaritalStatus = string.Empty;
            mbNewError = false;
            Cancelled = true;
            DoNew(sClientCode, nNumContact, string.Empty);
        }

        /// <summary>
        /// The email given here is both the match key for the copy procedure and the initial text
        /// of tbEmailAddress.
        /// </summary>
        public KHMaintainClientContact(string sClientCode, int nNumContact, string sEmailAddress)
        {
            this.Activated += new System.EventHandler(this.KHMaintainClientContact_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(KHMaintainClientContact_Closing);
            this.Loaded += new System.Windows.RoutedEventHandler(KHMaintainClientContact_Loaded);

            msClientCode = string.Empty;
            mnNumContact = 0;
            msSelectedMaritalStatus = string.Empty;
            mbNewError = false;
            Cancelled = true;
            DoNew(sClientCode, 0, sEmailAddress);
        }

        private void KHMaintainClientContact_Activated(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every close, including the one triggered by OK; only a close with Cancelled
        /// still true and a known contact number reaches the database.
        /// </summary>
        private void KHMaintainClientContact_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Cancelled == true && mnNumContact > 0)
            {
                // The third parameter is an output VarChar of up to 10 characters, seeded with an
                // empty string; its returned value is not read here.
                OleDbParameter[] loParam =
                    {
                        new OleDbParameter("@ClientCode", OleDbType.VarChar, 20),
                        new OleDbParameter("@ClientCode", OleDbType.Integer),
                        new OleDbParameter("@Result", OleDbType.VarChar, 10)
                    };

                loParam[0].Value = msClientCode;
                loParam[1].Value = mnNumContact;
                loParam[2].Value = string.Empty;
                loParam[2].Direction = System.Data.ParameterDirection.Output;

                Globals.KHD.ExecuteNonQuery("[dbo].[ky_NETCONDeleteOtherContacts]", loParam, true);
            }
        }

        private void KHMaintainClientContact_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Globals.DisableMinimizeButton(this);
        }

        /// <summary>
        /// Fills the controls from the stored contact when a number is known, then always builds
        /// the marital status list. A missing row, column or a bad cast stops the filling at that
        /// field without any message, leaving the fields already set in place.
        /// </summary>
        private void PopulateDialog()
        {
            if (mnNumContact != 0)
            {
                OleDbParameter[] loParam =
                    {
                        new OleDbParameter("ClientCode", OleDbType.VarChar, 10),
                        new OleDbParameter("CLNUMCONTACT", OleDbType.Integer)
                    };

                loParam[0].Value = msClientCode;
                loParam[1].Value = mnNumContact;

                DataSet loDataSet = null;

                try
                {
                    loDataSet = Globals.KHD.FillDataSetWithoutTransaction("[dbo].[ky_NETCONFetchOtherContactDetails2]", loParam, true);
                }
                catch
                {
                }

                if (loDataSet != null)
                {
                    try
                    {
                        // Only the first returned row is used.
                        DataRow loDataRow = loDataSet.Tables[0].Rows[0];

                        tbAddress.Text = loDataRow["Address"].ToString().Trim();
                        tbCLINITS.Text = loDataRow["Initials"].ToString().Trim();
                        tbCLNAMECON.Text = loDataRow["FullName"].ToString().Trim();
                        tbCLSALUTE.Text = loDataRow["Salutation"].ToString().Trim();
                        tbCLTITLE.Text = loDataRow["Title"].ToString().Trim();
                        tbCounty.Text = loDataRow["County"].ToString().Trim();
                        tbEmailAddress.Text = loDataRow["EmailAddress"].ToString().Trim();
                        tbFaxNumber.Text = loDataRow["FaxNumber"].ToString().Trim();
                        tbFIRSTNAME.Text = loDataRow["FirstName"].ToString().Trim();
                        tbHomePhone.Text = loDataRow["HomePhone"].ToString().Trim();
                        tbMobile.Text = loDataRow["Mobile"].ToString().Trim();
                        tbOccupation.Text = loDataRow["Occupation"].ToString().Trim();
                        tbPostalCode.Text = loDataRow["PostalCode"].ToString().Trim();
                        tbDXREF.Text = loDataRow["DXREF"].ToString().Trim();
                        tbPPSNo.Text = loDataRow["PPSNumber"].ToString().Trim();
                        tbSURNAME.Text = loDataRow["Surname"].ToString().Trim();
                        tbWorkPhone.Text = loDataRow["WorkPhone"].ToString().Trim();
                        tbBankName.Text = loDataRow["BankName"].ToString().Trim();
                        tbBankAddress.Text = loDataRow["BankAddress"].ToString().Trim();
                        tbBankSortCode.Text = loDataRow["BankSortCode"].ToString().Trim();
                        tbBankAccNo.Text = loDataRow["BankAccNo"].ToString().Trim();
                        tbIBAN.Text = loDataRow["IBAN"].ToString().Trim();
                        tbBIC.Text = loDataRow["BIC"].ToString().Trim();

                        if (loDataRow.IsNull("BankType"))
                        {
                            rbOther.IsChecked = true;
                        }
                        else
                        {
                            object oValue = loDataRow["BankType"];

                            if (oValue.ToString() == "B")
                            {
                                rbBOI.IsChecked = true;
                            }
                            else if (oValue.ToString() == "A")
                            {
                                rbAIB.IsChecked = true;
                            }
                            else if (oValue.ToString() == "E")
                            {
                                rbEBS.IsChecked = true;
                            }
                            else if (oValue.ToString() == "K")
                            {
                                rbKBC.IsChecked = true;
                            }
                            else if (oValue.ToString() == "I")
                            {
                                rbPTSB.IsChecked = true;
                            }
                            else if (oValue.ToString() == "U")
                            {
                                rbULS.IsChecked = true;
                            }
                            else
                            {
                                rbOther.IsChecked = true;
                            }
                        }

                        // Only a non-null status replaces the empty default, so
                        // PopulateMaritalStatus selects nothing when the column is null.
                        if (loDataRow.IsNull("MStatus") != true)
                        {
                            msSelectedMaritalStatus = loDataRow["MStatus"].ToString().Trim();
                        }

                        if (loDataRow.IsNull("DOB") != true)
                        {
                            // The direct cast requires the column to hold a DateTime; the IsNull
                            // guard keeps DBNull away from it.
                            dpDob.SelectedDate = (DateTime)loDataRow["DOB"];
                        }

                        if (loDataRow.IsNull("DateofDeath") != true)
                        {
                            dpDateofDeath.SelectedDate = (DateTime)loDataRow["DateofDeath"];
                        }

                        if (loDataRow.IsNull("MarriageDate") != true)
                        {
                            dpMarrigeDate.SelectedDate = (DateTime)loDataRow["MarriageDate"];
                        }

                        loDataRow = null;
                    }
                    catch
                    {
                    }

                    try
                    {
                        loDataSet.Dispose();
                    }
                    catch
                    {
                    }

                    loDataSet = null;
                }
            }

            // Runs whether or not a row was fetched, so the combo is always filled.
            this.PopulateMaritalStatus();
        }

        /// <summary>
        /// Binds the dictionary's values to the combo and selects the entry whose key equals
        /// msSelectedMaritalStatus; a code absent from the dictionary leaves the combo without a
        /// selection.
        /// </summary>
        private void PopulateMaritalStatus()
        {
            moMaritalStatuses = MaritalStatus.GetMaritalStatuses(msSelectedMaritalStatus);

            cbMaritalStatus.ItemsSource = this.moMaritalStatuses.Values;

            if (moMaritalStatuses.ContainsKey(msSelectedMaritalStatus))
            {
                cbMaritalStatus.SelectedItem = moMaritalStatuses[msSelectedMaritalStatus];
            }
        }

        /// <summary>
        /// Leaves Cancelled true and DialogResult unset, so the Closing handler may call the delete
        /// procedure.
        /// </summary>
        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        /// <summary>
        /// Builds one CC element whose attributes carry every field, then saves it. With no contact
        /// number the save returns a new number from a result set; otherwise CLNUMCONTACT is
        /// included and the same procedure runs without a result.
        /// </summary>
        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cleared first so the close that follows skips the delete in the Closing handler.
            Cancelled = false;

            XmlDocument oXML = new XmlDocument();
            XmlElement oRoot = oXML.CreateElement("CC");
            oXML.AppendChild(oRoot);

            this.SetXMLValue(oXML, oRoot, "CLCODE", this.msClientCode);

            if (mnNumContact > 0)
            {
                this.SetXMLValue(oXML, oRoot, "CLNUMCONTACT", this.mnNumContact.ToString());
            }

            // Attribute names come from the control names with their two-letter prefix removed, so
            // tbSURNAME becomes SURNAME and dpDob becomes Dob; renaming a control changes the XML
            // the save procedure receives.
            SetXMLValue(oXML, oRoot, this.tbAddress);
            SetXMLValue(oXML, oRoot, this.tbCLINITS);
            SetXMLValue(oXML, oRoot, this.tbCLNAMECON);
            SetXMLValue(oXML, oRoot, this.tbCLSALUTE);
            SetXMLValue(oXML, oRoot, this.tbCLTITLE);
            SetXMLValue(oXML, oRoot, this.tbCounty);
            SetXMLValue(oXML, oRoot, this.tbEmailAddress);
            SetXMLValue(oXML, oRoot, this.tbFaxNumber);
            SetXMLValue(oXML, oRoot, this.tbFIRSTNAME);
            SetXMLValue(oXML, oRoot, this.tbHomePhone);
            SetXMLValue(oXML, oRoot, this.tbMobile);
            SetXMLValue(oXML, oRoot, this.tbOccupation);
            SetXMLValue(oXML, oRoot, this.tbPostalCode);
            SetXMLValue(oXML, oRoot, this.tbDXREF);
            SetXMLValue(oXML, oRoot, this.tbPPSNo);
            SetXMLValue(oXML, oRoot, this.tbSURNAME);
            SetXMLValue(oXML, oRoot, this.tbWorkPhone);
            SetXMLValue(oXML, oRoot, this.dpDateofDeath);
            SetXMLValue(oXML, oRoot, this.dpDob);
            SetXMLValue(oXML, oRoot, this.dpMarrigeDate);
            SetXMLValue(oXML, oRoot, this.cbMaritalStatus);
            SetXMLValue(oXML, oRoot, this.tbBankName);
            SetXMLValue(oXML, oRoot, this.tbBankAddress);
            SetXMLValue(oXML, oRoot, this.tbBankSortCode);
            SetXMLValue(oXML, oRoot, this.tbBankAccNo);
            SetXMLValue(oXML, oRoot, this.tbIBAN);
            SetXMLValue(oXML, oRoot, this.tbBIC);

            // Reverses the mapping used in PopulateDialog; when none of the six banks is checked,
            // including when rbOther is, the code written is "O".
            if (rbBOI.IsChecked == true)
            {
                SetXMLValue(oXML, oRoot, "BankType", "B");
            }
            else if (rbAIB.IsChecked == true)
            {
                SetXMLValue(oXML, oRoot, "BankType", "A");
            }
            else if (rbEBS.IsChecked == true)
            {
                SetXMLValue(oXML, oRoot, "BankType", "E");
            }
            else if (rbKBC.IsChecked == true)
            {
                SetXMLValue(oXML, oRoot, "BankType", "K");
            }
            else if (rbPTSB.IsChecked == true)
            {
                SetXMLValue(oXML, oRoot, "BankType", "I");
            }
            else if (rbULS.IsChecked == true)
            {
                SetXMLValue(oXML, oRoot, "BankType", "U");
            }
            else
            {
                SetXMLValue(oXML, oRoot, "BankType", "O");
            }

            DataSet loDataSet = null;

            OleDbParameter[] loParam = { new OleDbParameter("XML", OleDbType.VarChar) };
            loParam[0].Value = oXML.OuterXml;

            // Zero means no contact exists yet, so the save must report the number it assigns.
            if (mnNumContact == 0)
            {
                try
                {
                    loDataSet = Globals.KHD.FillDataSet("[dbo].[ky_NETSPXMLSaveClientContact]", loParam, true);
                }
                catch (Exception ex)
                {
                }

                if (loDataSet != null)
                {
                    try
                    {
                        mnNumContact = Convert.ToInt32(loDataSet.Tables[0].Rows[0]["AddedClientContactNumber"]);
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        loDataSet.Dispose();
                    }
                    catch
                    {
                    }

                    loDataSet = null;

                    // A result without a usable number keeps the window open, with Cancelled
                    // already false.
                    if (mnNumContact == 0)
                    {
                        return;
                    }
                }
            }
            else
            {
                Globals.KHD.ExecuteNonQuery("[dbo].[ky_NETSPXMLSaveClientContact]", loParam, true);
            }

            // DialogResult is set before Close so the caller of ShowDialog gets true.
            Window.GetWindow(this).DialogResult = true;
            Window.GetWindow(this).Close();
        }

        /// <summary>
        /// Writes one attribute on the root. A null value writes nothing, an empty string writes an
        /// empty attribute, and a repeated name replaces the earlier attribute because SetNamedItem
        /// replaces matches by name.
        /// </summary>
        private void SetXMLValue(XmlDocument oXML, XmlElement oRoot, string sFieldName, string sValue)
        {
            if (sValue != null)
            {
                XmlAttribute moAttr = oXML.CreateAttribute(sFieldName);
                moAttr.Value = sValue;
                oRoot.Attributes.SetNamedItem(moAttr);
            }
        }

        /// <summary>
        /// Turns a control into an attribute according to its type. A TextBox is always written
        /// with its trimmed text, even when empty; a DatePicker only when a date is chosen; the
        /// marital status combo only when its selection is a MaritalStatus. Any other object writes
        /// nothing.
        /// </summary>
        private void SetXMLValue(XmlDocument oXML, XmlElement oRoot, object oControl)
        {
            TextBox tbText = oControl as TextBox;

            if (tbText != null)
            {
                string sFieldName = tbText.Name.Substring(2);

                SetXMLValue(oXML, oRoot, sFieldName, tbText.Text.ToString().Trim());
                return;
            }

            DatePicker dpDate = oControl as DatePicker;

            if (dpDate != null)
            {
                if (dpDate.SelectedDate != null)
                {
                    string sFieldName = dpDate.Name.Substring(2);

                    // Dates are sent as eight digits, year then month then day, with no
                    // separators.
                    SetXMLValue(oXML, oRoot, sFieldName, ((DateTime)dpDate.SelectedDate).ToString("yyyyMMdd"));
                }

                return;
            }

            ComboBox cbBox = oControl as ComboBox;

            // A control that is not a ComboBox gives a null cbBox, which never equals the combo,
            // so only cbMaritalStatus reaches this branch.
            if (cbBox == cbMaritalStatus)
            {
                MaritalStatus oItem = cbMaritalStatus.SelectedItem as MaritalStatus;

                if (oItem != null)
                {
                    // The attribute name is written exactly as the save procedure reads it, and
                    // the value is the item's Code.
                    SetXMLValue(oXML, oRoot, "MartialStatus", oItem.Code);
                }
            }
        }
    }
}
