/*
 * Part of the AdHoc web control: helpers that move, reorder and sort ListBox items in place, wrap
 * script text in script tags and register it with the page, event delegate types, a resource
 * lookup for localized alert text, and a license class. The list helpers take controls by ref and
 * change their Items directly. ListPos and ListPosAll report an empty selection through WriteJava,
 * using a string from AssemblyResourceManager. License.SetLicense loads a signed XML document and
 * checks its signature, then the blacklist, product, subscription and expiry. Only when all of
 * these pass does it store itself in the static field that CheckEdition and IsEval read.
 */
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CompilerServices = Microsoft.VisualBasic.CompilerServices;

namespace Aspose.AdHoc
{
	public partial class AdHoc : WebControl, INamingContainer
	{

		/// <summary>
		/// Moves every item of lstFrom to the end of lstTo, taking one at a time from index 0 and
		/// keeping each value. With bRemoveToken, a trailing sToken is cut from each text that ends
		/// with it (case-sensitive compare), and other texts move unchanged. Without it, sToken is
		/// appended, so ("Name", " *") becomes "Name *".
		/// </summary>
		private void ListMoveAll(ref ListBox lstFrom, ref ListBox lstTo, string sToken, bool bRemoveToken)
		{
			// Runs until the source is empty. Any exception, such as a null sToken, ends the loop
			// early and leaves the remaining items in lstFrom.
			while (true)
			{
				try
				{
					if (lstFrom.Items.Count > 0)
					{
						// Selecting index 0 lets the rest of the body read the item through
						// SelectedItem.
						lstFrom.SelectedIndex = 0;
					}
					else
					{
						break;
					}

					if (bRemoveToken)
						if (CompilerServices.StringType.StrCmp(Strings.Right(lstFrom.SelectedItem.Text, sToken.Length), sToken, false) == 0)
							lstTo.Items.Add(new ListItem(Strings.Left(lstFrom.SelectedItem.Text, lstFrom.SelectedItem.Text.Length - sToken.Length), lstFrom.SelectedItem.Value));
						else
					{
						lstTo.Items.Add(new ListItem(lstFrom.SelectedItem.Text, lstFrom.SelectedItem.Value));
					}
					else
					{
						lstTo.Items.Add(new ListItem(lstFrom.SelectedItem.Text + sToken, lstFrom.SelectedItem.Value));
					}

					// Removing index 0 shifts the next item into place for the following pass.
					lstFrom.Items.RemoveAt(0);
				}
				catch (Exception exp)
				{
					// The exception is recorded and cleared at once, so it never reaches the
					// caller.
					CompilerServices.ProjectData.SetProjectError(exp);
					CompilerServices.ProjectData.ClearProjectError();
					break;
				}
			}
		}
		/// <summary>
		/// Moves the selected item one place up or down by inserting a copy and removing the
		/// original, then selects the moved item. With [A,B,C] and B selected (i = 1), up inserts
		/// at 0 to give [B,A,B,C], removes index 2 and selects 0. Down inserts at 3 to give
		/// [A,B,C,B], removes index 1 and selects 2.
		/// </summary>
		private void ListPos(ref ListBox lstTarget, bool bUp)
		{
			if (lstTarget.SelectedIndex == -1)
			{
				// Page is a property, so it is copied to a local to be passed by ref and assigned
				// back afterwards.
				Page pgCurrent = Page;
				WriteJava(ref pgCurrent, string.Format("alert('{0}');", AssemblyResourceManager.GetString("No_item", CultureInfo)), "UserError");
				Page = pgCurrent;
			}
			else
			{
				// Reads as (index > 0 and up) or (index before the last and down). A request to
				// move the first item up or the last item down does nothing.
				if (lstTarget.SelectedIndex > 0 & bUp | lstTarget.SelectedIndex < lstTarget.Items.Count - 1 & !bUp)
				{
					int i = lstTarget.SelectedIndex;
					lstTarget.Items.Insert(CompilerServices.Conversions.ToInteger(Interaction.IIf(bUp, i - 1, i + 2)), new ListItem(lstTarget.SelectedItem.Text, lstTarget.SelectedItem.Value));
					lstTarget.Items.RemoveAt(CompilerServices.Conversions.ToInteger(Interaction.IIf(bUp, i + 1, i)));
					lstTarget.SelectedIndex = CompilerServices.Conversions.ToInteger(Interaction.IIf(bUp, i - 1, i + 1));
				}
			}
		}
		/// <summary>
		/// Same as ListPos, but moves the selected item to the top or bottom. With [A,B,C] and B
		/// selected, up inserts at 0 and removes index 2. Down appends at index 3, removes index 1
		/// and selects index 2.
		/// </summary>
		private void ListPosAll(ref ListBox lstTarget, bool bUp)
		{
			if (lstTarget.SelectedIndex == -1)
			{
				Page pgCurrent = Page;
				WriteJava(ref pgCurrent, string.Format("alert('{0}');", AssemblyResourceManager.GetString("No_item", CultureInfo)), "UserError");
				Page = pgCurrent;
			}
			else
			{
				if (lstTarget.SelectedIndex > 0 & bUp | lstTarget.SelectedIndex < lstTarget.Items.Count - 1 & !bUp)
				{
					int i = lstTarget.SelectedIndex;
					lstTarget.Items.Insert(CompilerServices.Conversions.ToInteger(Interaction.IIf(bUp, 0, lstTarget.Items.Count)), new ListItem(lstTarget.SelectedItem.Text, lstTarget.SelectedItem.Value));
					lstTarget.Items.RemoveAt(CompilerServices.Conversions.ToInteger(Interaction.IIf(bUp, i + 1, i)));
					// Count is read after the removal, so Count - 1 is the index of the moved
					// item.
					lstTarget.SelectedIndex = CompilerServices.Conversions.ToInteger(Interaction.IIf(bUp, 0, lstTarget.Items.Count - 1));
				}
			}
		}
		private void SortListBox(ref ListControl oLst)
		{
			SortListBox(ref oLst, false, false);
		}
		private void SortListBox(ref ListControl oLst, bool bDesc)
		{
			SortListBox(ref oLst, bDesc, false);
		}
		/// <summary>
		/// Sorts by value or by text. The two shorter overloads sort ascending by text.
		/// </summary>
		private void SortListBox(ref ListControl oLst, bool bDesc, bool bByVal)
		{
			if (bByVal)
				SortListBoxByVal(ref oLst, bDesc);
			else
			{
				SortListBoxByText(ref oLst, bDesc);
			}
		}
		/// <summary>
		/// Rebuilds the list sorted by text, using ArrayList.Sort's default string comparison. Each
		/// sorted text gets its value through FindByText, which returns the first match, so items
		/// that share a text all get the first such item's value. An empty list stays empty.
		/// </summary>
		private void SortListBoxByText(ref ListControl oLst, bool bDesc = false)
		{
			ArrayList alVals = new ArrayList();
			ArrayList alTexts = new ArrayList();
			int i;
			// iDir is 1 for ascending and -1 for descending; each loop below uses only the half of
			// its condition that matches iDir.
			int iDir = CompilerServices.Conversions.ToInteger(Interaction.IIf(bDesc, -1, 1));
			var loopTo = oLst.Items.Count - 1;
			for (i = 0; i <= loopTo; i++)
				alVals.Add(oLst.Items[i].Text);
			alVals.Sort();
			var loopTo1 = alVals.Count - 1;
			for (i = 0; i <= loopTo1; i++)
				alTexts.Add(oLst.Items.FindByText(CompilerServices.StringType.FromObject(alVals[i])).Value);
			// Clearing waits until every value has been collected, because FindByText needs the
			// original items.
			oLst.Items.Clear();
			if (iDir > 0)
			{
				var loopTo2 = alVals.Count - 1;
				for (i = 0; (iDir >= 0 & i <= loopTo2) | (iDir < 0 & i >= loopTo2); i += iDir)
					oLst.Items.Add(new ListItem(CompilerServices.StringType.FromObject(alVals[i]), CompilerServices.StringType.FromObject(alTexts[i]))); // Reload sorted in ListBox
			}
			else
			{
				var loopTo3 = alVals.Count - 1;
				// Descending order walks the ascending arrays backwards, from the last index down
				// to 0.
				for (i = loopTo3; (iDir >= 0 & i <= loopTo3) | (iDir < 0 & i >= 0); i += iDir)
					oLst.Items.Add(new ListItem(CompilerServices.StringType.FromObject(alVals[i]), CompilerServices.StringType.FromObject(alTexts[i]))); // Reload sorted in ListBox
			}
			alVals.Clear(); // clear memory
			alTexts.Clear(); // clear memory
			alVals = null;
			alTexts = null;
		}
		/// <summary>
		/// Mirror of SortListBoxByText keyed on Value. Values sort as strings, so "10" comes before
		/// "9". Items that share a value all take the text of the first item with that value.
		/// </summary>
		private void SortListBoxByVal(ref ListControl oLst, bool bDesc = false)
		{
			ArrayList alVals = new ArrayList();
			ArrayList alTexts = new ArrayList();
			int i;
			int iDir = CompilerServices.Conversions.ToInteger(Interaction.IIf(bDesc, -1, 1));
			var loopTo = oLst.Items.Count - 1;
			for (i = 0; i <= loopTo; i++)
				alVals.Add(oLst.Items[i].Value);
			alVals.Sort();
			var loopTo1 = alVals.Count - 1;
			for (i = 0; i <= loopTo1; i++)
				alTexts.Add(oLst.Items.FindByValue(CompilerServices.StringType.FromObject(alVals[i])).Text);
			oLst.Items.Clear();
			if (iDir > 0)
			{
				var loopTo2 = alVals.Count - 1;
				for (i = 0; (iDir >= 0 & i <= loopTo2) | (iDir < 0 & i >= loopTo2); i += iDir)
					oLst.Items.Add(new ListItem(CompilerServices.StringType.FromObject(alTexts[i]), CompilerServices.StringType.FromObject(alVals[i]))); // Reload sorted in ListBox
			}
			else
			{
				var loopTo3 = alVals.Count - 1;
				for (i = loopTo3; (iDir >= 0 & i <= loopTo3) | (iDir < 0 & i >= 0); i += iDir)
					oLst.Items.Add(new ListItem(CompilerServices.StringType.FromObject(alTexts[i]), CompilerServices.StringType.FromObject(alVals[i]))); // Reload sorted in ListBox
			}
			alVals.Clear(); // clear memory
			alTexts.Clear(); // clear memory
			alVals = null;
			alTexts = null;
		}
		/// <summary>
		/// Wraps sJava in a script element and registers it as a startup script under sBlockName.
		/// Empty or null text registers nothing. A script already registered under the same block
		/// name in the request is not added again.
		/// </summary>
		private void WriteJava(ref Page pgSender, string sJava, string sBlockName = "CommonJava")
		{
			string sHtml = default;
			if (Strings.Len(sJava) > 0)
			{
				sHtml += "<script language='javascript'>";
				sHtml += sJava;
				sHtml += "</script>";
				pgSender.RegisterStartupScript(sBlockName, sHtml);
			}
		}
		/// <summary>
		/// Same wrapping as WriteJava, but registers a client script block, which the page emits
		/// near the start of the form instead of at its end.
		/// </summary>
		private void WriteJavaFunction(ref Page pgSender, string sJava, string sBlockName = "CommonJava")
		{
			string sHtml = default;
			if (Strings.Len(sJava) > 0)
			{
				sHtml += "<script language='javascript'>";
				sHtml += sJava;
				sHtml += "</script>";
				pgSender.RegisterClientScriptBlock(sBlockName, sHtml);
			}
		}

		/// <summary>
		/// Parameterless handler signature for the control's cancel event; FinishEventHandler below
		/// has the same shape.
		/// </summary>
		public delegate void CanceledEventHandler();

		public delegate void FinishEventHandler();

		/// <summary>
		/// Integer positions for the parts of a field description: display name 0, name 1, type 2,
		/// order 3, visibility 4.
		/// </summary>
		private enum KeyValType : int
		{
			FIELD_DISP_NAME = 0,
			FIELD_NAME = 1,
			FIELD_TYPE = 2,
			ORD = 3,
			VISIBLE = 4
		}

		public delegate void PageChangedEventHandler();

		/// <summary>
		/// itemThreshold is passed by ref so a handler can change the caller's value.
		/// </summary>
		public delegate void SelectableItemBoundEventHandler(string columnName, ref int itemThreshold);

		public delegate void ValueRequestEventHandler(string field, string SQL);
	}

	/// <summary>
	/// Static access to strings and objects in the assembly's "Resource" resources, with the
	/// manager created on first use.
	/// </summary>
	sealed class AssemblyResourceManager
	{
		private static ResourceManager _resource;

		public AssemblyResourceManager()
		{
		}

		/// <summary>
		/// Creates the ResourceManager once. If creation fails, the error is swallowed and
		/// _resource stays null, so the next call tries again.
		/// </summary>
		private static void EnsureResource()
		{
			if (_resource is null)
			{
				try
				{
					// Type.GetType with the full type name locates this assembly, whose manifest
					// holds the resources.
					_resource = new ResourceManager("Resource", Type.GetType("Aspose.AdHoc.AssemblyResourceManager").Assembly);
				}
				catch (Exception exp)
				{
					CompilerServices.ProjectData.SetProjectError(exp);
					CompilerServices.ProjectData.ClearProjectError();
				}
			}

		}

		/// <summary>
		/// Returns the named resource for the culture, or null when the manager could not be
		/// created.
		/// </summary>
		public static object GetObject(string name, CultureInfo culture)
		{
			EnsureResource();
			object retValue = default;
			if (_resource is object)
				retValue = _resource.GetObject(name, culture);
			else
			{
			}

			return retValue;
		}

		/// <summary>
		/// Returns null instead of throwing when the manager is missing, so a caller such as
		/// ListPos formats an alert with empty text.
		/// </summary>
		public static string GetString(string name, CultureInfo culture)
		{
			EnsureResource();
			string retValue = default;
			if (_resource is object)
				retValue = _resource.GetString(name, culture);
			else
			{
			}

			return retValue;
		}
	}
	
	
	/// <summary>
	/// Holds one license loaded from signed XML, plus the static checks applied to it. The last
	/// instance accepted by SetLicense becomes the active license for the process.
	/// </summary>
	public class License
	{
		/// <summary>
		/// Serial numbers read from the signed blacklist resource, loaded on first use and kept for
		/// the process.
		/// </summary>
		private static StringCollection gBlackList;
		/// <summary>
		/// The active license, set only after every check in SetLicense passes and cleared when no
		/// license is given.
		/// </summary>
		private static License gLicense;
		private DateTime m_licenseExpiry;
		private string m_oemPublicKeyToken;
		private string[] m_products;
		/// <summary>
		/// RSA public key in XML key format, used to check both the license and the blacklist
		/// signatures.
		/// </summary>
		const string PublicKey = "<RSAKeyValue><Modulus>0nRuwNEddXwLfXB7pw66G71MS93gW8mNzJ7vuh3Sf4VAEOBfpxtHLCotymv1PoeukxYe31K441Ivq0Pkvx1yZZG4O1KCv3Omdbs7uqzUB4xXHlOub4VsTODzDJ5MWHqlRCB1HHcGjlyT2sVGiovLt0Grvqw5+QXBuinoBY0suX0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
		private string m_serialNumber;
		private DateTime m_subscriptionExpiry;
		private EditionType m_editionType;
		/// <summary>
		/// Calls the runtime's strong-name verifier, which returns true when the file's strong-name
		/// signature checks out.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("mscoree.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
		static extern bool StrongNameSignatureVerificationEx(string filePath, bool forceVerification, ref bool wasVerified);


		static License()
		{
			gLicense = null;
			gBlackList = null;
		}
		public License()
		{
		}

		/// <summary>
		/// Throws if the serial number equals any blacklisted entry, compared case-sensitively.
		/// </summary>
		static void CheckBlackList(string licenseSerialNumber)
		{
			// If loading throws, gBlackList stays null and loading is tried again on the next
			// check.
			if (gBlackList is null)
				LoadBlackList();
			var loopTo = gBlackList.Count - 1;
			for (int i = 0; i <= loopTo; i++)
			{
				if (gBlackList[i].Equals(licenseSerialNumber))
				{
					throw new Exception("This license is disabled, please contact Aspose to obtain a new license.");
				}
			}

		}

		/// <summary>
		/// With a license set, compares editions by their numeric enum order and throws if the
		/// wanted edition is higher. Without one, the check goes to the Win32 LicenseController
		/// with the mapped edition. Editions other than Professional or Enterprise throw from the
		/// mapping or naming helpers.
		/// </summary>
		internal static void CheckEdition(EditionType wantEditionType, string message)
		{
			if (gLicense is object)
			{
				if (wantEditionType > gLicense.EditionType)
					throw new Exception(string.Format("{0} Unfortunately, this feature is only available in {1} Edition, but your license is for {2} Edition. Please contact Aspose to upgrade your license.", message, EditionTypeToString(wantEditionType), EditionTypeToString(gLicense.EditionType)));
			}
			else
			{
				Aspose.Win32.LicenseController.CheckEdition((Aspose.Win32.EditionType)EditionTypeToOldEditionType(wantEditionType), message);
			}
		}

		static void CheckLicenseExpiry(DateTime licenseExpiry)
		{
			// Fails only once the current local time is past the expiry. A license without an
			// expiry date carries DateTime.MaxValue and never fails here.
			if (DateTime.Compare(DateTime.Now, licenseExpiry) > 0)
				throw new Exception("The license has expired.");
		}

		/// <summary>
		/// Accepts the license if any entry exactly matches this assembly's AssemblyProduct name
		/// or, ignoring case, names the suite-wide product. An empty product list always throws.
		/// </summary>
		static void CheckProduct(string[] licenseProducts)
		{
			AssemblyProductAttribute assemblyProduct = (AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute));
			if (assemblyProduct is null)
				throw new Exception("AssemblyProduct attribute is not defined on the assembly. Please report this error to Aspose.");

			var loopTo = licenseProducts.Length - 1;
			for (int i = 0; i <= loopTo; i++)
			{
				string licenseProduct = licenseProducts[i];
				if (licenseProduct.Equals(assemblyProduct.Product))
				{
					return;
				}

				if (licenseProduct.ToLower().Equals("aspose.total"))
				{   // Aspose.Total license
					return;
				}
			}

			throw new Exception("The license is not valid for this product.");
		}

		/// <summary>
		/// Walks every frame of the current call stack. It accepts when a frame's declaring
		/// assembly has a public key token equal to the license's token and passes strong-name
		/// verification. Tokens are compared as lowercase hex from TokenToString, so a token
		/// written in uppercase in the license never matches.
		/// </summary>
		static void CheckRedistribution(string licenseOemPublicKeyToken)
		{
			var st = new StackTrace();
			var loopTo = st.FrameCount - 1;
			for (int i = 0; i <= loopTo; i++)
			{
				var frame = st.GetFrame(i);
				var method = frame.GetMethod();
				var assembly = method.DeclaringType.Assembly;
				string publicKeyToken = TokenToString(assembly.GetName().GetPublicKeyToken());
				if (licenseOemPublicKeyToken.Equals(publicKeyToken))
				{
					bool wasVerified = false;
					if (StrongNameSignatureVerificationEx(assembly.Location, true, ref wasVerified))
					{
						return;
					}
				}
			}

			throw new Exception(string.Format("This is a redistribution license and requires a strongly named assembly with public key token '{0}' to be on the call stack.", licenseOemPublicKeyToken));
		}

		/// <summary>
		/// Reads the product release date from the informational version, which must have the form
		/// yyyy.MM.dd or ParseExact throws. The license is rejected when the release is later than
		/// the subscription end. A missing subscription date gives DateTime.MaxValue, which always
		/// passes.
		/// </summary>
		static void CheckSubscriptionExpiry(DateTime subscriptionExpiry)
		{
			AssemblyInformationalVersionAttribute assemblyVersion = (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyInformationalVersionAttribute));
			if (assemblyVersion is null)
				throw new Exception("AssemblyInformationalVersionAttribute attribute is not defined on the assembly. Please report this error to Aspose.");

			var productRelease = DateTime.ParseExact(assemblyVersion.InformationalVersion, "yyyy.MM.dd", null);
			if (DateTime.Compare(productRelease, subscriptionExpiry) > 0)
				throw new Exception(string.Format("The subscription included in this license allows free upgrades until {0}, but this version of the product was released on {1}. Please renew the subscription or use a previous version of the product.", subscriptionExpiry.ToShortDateString(), productRelease.ToShortDateString()));
		}

		/// <summary>
		/// Converts the edition before CheckEdition casts it to the Win32 EditionType. Professional
		/// and Enterprise map to themselves; anything else throws.
		/// </summary>
		static EditionType EditionTypeToOldEditionType(EditionType value)
		{
			switch (value)
			{
				case EditionType.Professional:
					{
						return EditionType.Professional;
					}

				case EditionType.Enterprise:
					{
						return EditionType.Enterprise;
					}

				default:
					{
						throw new Exception("Invalid edition type.");
					}
			}
		}

		/// <summary>
		/// Display names for the error message in CheckEdition.
		/// </summary>
		static string EditionTypeToString(EditionType value)
		{
			switch (value)
			{
				case EditionType.Professional:
					{
						return "Professional";
					}

				case EditionType.Enterprise:
					{
						return "Enterprise";
					}

				default:
					{
						throw new Exception("Invalid edition type.");
					}
			}
		}

		/// <summary>
		/// Directory of the assembly's CodeBase location, used as a search folder by ProbeLicense.
		/// </summary>
		static string GetAssemblyPath(Assembly assembly1)
		{
			var u = new Uri(assembly1.CodeBase, true);
			return System.IO.Path.GetDirectoryName(u.AbsolutePath);
		}

		/// <summary>
		/// Parses an eight-digit yyyyMMdd value. An absent or empty node yields DateTime.MaxValue,
		/// which the expiry checks treat as no limit.
		/// </summary>
		static DateTime GetDateValue(System.Xml.XmlDocument doc, string xPath)
		{
			string value = GetStringValue(doc, xPath);
			if (value is object && value.Length > 0)
				return DateTime.ParseExact(value, "yyyyMMdd", null);
			else
			{
				return DateTime.MaxValue;
			}
		}

		/// <summary>
		/// Returns the stream of the first manifest resource whose name contains partialName, or
		/// null when none does.
		/// </summary>
		static System.IO.Stream GetResourceByPartialName(Assembly assembly1, string partialName)
		{
			var resources = assembly1.GetManifestResourceNames();
			var loopTo = resources.Length - 1;
			for (int i = 0; i <= loopTo; i++)
			{
				string resource = resources[i];
				if (resource.IndexOf(partialName) != -1)
					return assembly1.GetManifestResourceStream(resource);
			}

			return null;
		}

		/// <summary>
		/// Returns the element's text, or an empty string when the XPath selects nothing.
		/// </summary>
		static string GetStringValue(System.Xml.XmlDocument doc, string xPath)
		{
			var node = (System.Xml.XmlElement)doc.SelectSingleNode(xPath);
			if (node is null)
				return "";
			else
				return node.InnerText;
		}

		/// <summary>
		/// True only when no license is set here and the LicenseController also reports evaluation
		/// mode.
		/// </summary>
		internal static bool IsEval()
		{
			return gLicense is null && Aspose.Win32.LicenseController.IsEval();
		}

		/// <summary>
		/// Loads the embedded blacklist, checks the signature over its BlackList/Data element, then
		/// collects the text of each SN element.
		/// </summary>
		static void LoadBlackList()
		{
			var stream = GetResourceByPartialName(Assembly.GetExecutingAssembly(), "Aspose.License.BlackList.xml");
			if (stream is null)
				throw new Exception("Cannot find black listed licenses resource. Please report this error to Aspose.");


			var doc = new System.Xml.XmlDocument();
			// With no resolver, external resources referenced by the document are not fetched.
			doc.XmlResolver = null;
			doc.Load(stream);
			VerifySignature(doc.SelectSingleNode("BlackList/Data"), doc.SelectSingleNode("BlackList/Signature"));

			gBlackList = new StringCollection();
			var nodes = doc.SelectNodes("BlackList/Data/SN");
			var loopTo = nodes.Count - 1;
			for (int i = 0; i <= loopTo; i++)
				gBlackList.Add(nodes[i].InnerText);
		}

		/// <summary>
		/// Verifies the signature before reading anything, so every field comes from the signed
		/// Data element. An unknown or missing EditionType throws from StringToEditionType. Missing
		/// date elements become DateTime.MaxValue.
		/// </summary>
		internal void LoadLicense(System.Xml.XmlDocument doc)
		{
			VerifySignature(doc.SelectSingleNode("License/Data"), doc.SelectSingleNode("License/Signature"));

			var nodes = doc.SelectNodes("License/Data/Products/Product");
			// Sized to the node count. Entries are written through the Products property, which
			// returns this same array.
			m_products = new string[nodes.Count - 1 + 1];
			var loopTo = nodes.Count - 1;
			for (int i = 0; i <= loopTo; i++)
				Products[i] = nodes[i].InnerText;

			m_editionType = StringToEditionType(GetStringValue(doc, "License/Data/EditionType"));
			m_serialNumber = GetStringValue(doc, "License/Data/SerialNumber");
			m_subscriptionExpiry = GetDateValue(doc, "License/Data/SubscriptionExpiry");
			m_licenseExpiry = GetDateValue(doc, "License/Data/LicenseExpiry");
			m_oemPublicKeyToken = GetStringValue(doc, "License/Data/OemPublicKeyToken");
		}

		/// <summary>
		/// Searches for the license in this order: the path as given, then the folders of the
		/// executing, calling and entry assemblies, then manifest resources of the calling assembly
		/// whose names contain licenseName. The first match wins, and it throws if nothing is
		/// found.
		/// </summary>
		static System.IO.Stream ProbeLicense(string licenseName, Assembly callingAssembly)
		{

			// Check the path as given.
			string fname = licenseName;
			if (System.IO.File.Exists(fname))
				return System.IO.File.OpenRead(fname);
			else
			{
			}
			// Check the directory of the containing assembly.
			fname = System.IO.Path.Combine(GetAssemblyPath(Assembly.GetExecutingAssembly()), licenseName);
			if (System.IO.File.Exists(fname))
				return System.IO.File.OpenRead(fname);
			else
			{
			}
			// Check the directory of the calling assembly.
			fname = System.IO.Path.Combine(GetAssemblyPath(callingAssembly), licenseName);
			if (System.IO.File.Exists(fname))
				return System.IO.File.OpenRead(fname);
			else
			{
			}
			// Check the directory of the starting assembly.
			var assembly = Assembly.GetEntryAssembly();
			// GetEntryAssembly can return null, for example when the process was not started from
			// a managed executable, so that folder is skipped.
			if (assembly is object)
			{
				fname = System.IO.Path.Combine(GetAssemblyPath(assembly), licenseName);
				if (System.IO.File.Exists(fname))
					return System.IO.File.OpenRead(fname);
			}
			// Check the assembly resource.
			System.IO.Stream resource = GetResourceByPartialName(callingAssembly, licenseName);
			if (resource is null)
				throw new Exception(string.Format("Cannot find license '{0}'.", licenseName));
			return resource;
		}

		/// <summary>
		/// Checks run in this order: blacklist, product, subscription, expiry. The first failure
		/// throws and leaves the active license unchanged. A null stream clears the active license.
		/// </summary>
		public void SetLicense(System.IO.Stream stream)
		{
			if (stream is object)
			{
				var doc = new System.Xml.XmlDocument();
				doc.XmlResolver = null;
				doc.Load(stream);
				LoadLicense(doc);
				CheckBlackList(SerialNumber);
				CheckProduct(Products);
				CheckSubscriptionExpiry(SubscriptionExpiry);
				CheckLicenseExpiry(LicenseExpiry);
				gLicense = this;
			}
			else
			{
				gLicense = null;
			}
		}

		/// <summary>
		/// A non-empty name is resolved by ProbeLicense relative to the assembly that called this
		/// method. An empty name clears the license, and a null name throws when Length is read.
		/// </summary>
		public void SetLicense(string licenseName)
		{
			if (licenseName.Length > 0)
			{
				System.IO.Stream licenseStream = ProbeLicense(licenseName, Assembly.GetCallingAssembly());
				SetLicense(licenseStream);
			}
			else
			{
				SetLicense((System.IO.Stream)null);
			}
		}

		/// <summary>
		/// Accepts only the exact, case-sensitive names Professional and Enterprise.
		/// </summary>
		static EditionType StringToEditionType(string value)
		{
			if (string.Compare(value, "Professional") == 0)
				return EditionType.Professional;
			else if (string.Compare(value, "Enterprise") == 0)
				return EditionType.Enterprise;
			else
			{
				throw new Exception("Invalid edition type.");
			}
		}

		/// <summary>
		/// Formats each byte as two lowercase hex digits, so bytes 0x0A and 0xFF give "0aff". A
		/// null token gives an empty string.
		/// </summary>
		static string TokenToString(byte[] token)
		{
			if (token is null)
				return "";
			var sb = new System.Text.StringBuilder();
			var loopTo = token.Length - 1;
			for (int i = 0; i <= loopTo; i++)
				sb.AppendFormat("{0:x2}", token[i]);
			return sb.ToString();
		}

		/// <summary>
		/// Hashes the data element's OuterXml, encoded as UTF-16, with SHA-1. It then checks the
		/// Base64 signature text against that hash with RSA PKCS#1 and the embedded public key. Any
		/// change to the data element changes the hash. An invalid signature throws, and a missing
		/// or non-Base64 signature element also ends in an exception.
		/// </summary>
		static void VerifySignature(System.Xml.XmlNode dataElem, System.Xml.XmlNode signatureElem)
		{
			string inner = "";
			if (dataElem is object)
				inner = dataElem.OuterXml;
			var sha1 = new System.Security.Cryptography.SHA1Managed();
			var data1 = System.Text.Encoding.Unicode.GetBytes(inner);
			byte[] data2 = sha1.ComputeHash(data1);
			string txt = "";
			if (signatureElem is object)
				txt = signatureElem.InnerText;
			var signature = Convert.FromBase64String(txt);
			var cspParams = new System.Security.Cryptography.CspParameters();
			// Makes the crypto provider use the machine key store instead of the current user's
			// profile.
			cspParams.Flags = System.Security.Cryptography.CspProviderFlags.UseMachineKeyStore;
			var rsa = new System.Security.Cryptography.RSACryptoServiceProvider(cspParams);
			rsa.FromXmlString(PublicKey);
			var deformatter = new System.Security.Cryptography.RSAPKCS1SignatureDeformatter(rsa);
			deformatter.SetHashAlgorithm("SHA1");
			if (!deformatter.VerifySignature(data2, signature))
				throw new Exception("The signature is invalid.");
		}

		/// <summary>
		/// These read-only properties expose the fields filled by LoadLicense to the static checks.
		/// </summary>
		internal EditionType EditionType
		{
			get
			{
				return m_editionType;
			}
		}

		internal DateTime LicenseExpiry
		{
			get
			{
				return m_licenseExpiry;
			}
		}

		internal string OemPublicKeyToken
		{
			get
			{
				return m_oemPublicKeyToken;
			}
		}

		internal string[] Products
		{
			get
			{
				return m_products;
			}
		}

		internal string SerialNumber
		{
			get
			{
				return m_serialNumber;
			}
		}

		internal DateTime SubscriptionExpiry
		{
			get
			{
				return m_subscriptionExpiry;
			}
		}
	}
}
