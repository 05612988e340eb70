/*
 * Loads, verifies and holds a product license read from XML, and answers license status and
 * edition checks for the rest of the library. LoadLicense runs ReadLicenseXml, which takes the
 * product codes, edition, licensee and dates from the data element and passes its markup and the
 * signature text to VerifySignature. LoadLicense then rejects blocked licensees. Only when the
 * signature step left ConfigStore.CheckLevel at zero does it go on to the product and date checks
 * and store itself in the static current. GetLicenseStatus and CheckEdition read that static, so
 * they report evaluation until a load through LoadLicense succeeds.
 */
using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;
using System.Diagnostics;
using System.Reflection;
using System.Collections;
using Aspose.Diagram;

internal sealed class LicenseManager
{
	/// <summary>
	/// Filled by ReadLicenseXml from the product elements after alias resolution; it stays null
	/// until a license with a products element is read.
	/// </summary>
	private string[] productCodes;

	private LicenseEdition edition;

	private string licenseeName;

	private DateTime expiryDate;

	private DateTime supportExpiryDate;

	/// <summary>
	/// Only LoadLicense sets this, to Licensed, and only after every check has passed; otherwise it
	/// keeps its default.
	/// </summary>
	private LicenseStatus status;

	/// <summary>
	/// The instance that last passed LoadLicense; GetLicenseStatus and CheckEdition read it.
	/// </summary>
	private static LicenseManager current;

	/// <summary>
	/// Filled on the first LoadLicense from an embedded resource and reused afterwards; keys are
	/// licensee names and values are null.
	/// </summary>
	private static Hashtable blockedLicensees;

	private struct NameAlias
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal string EncodedName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal string DecodedName;

		internal NameAlias(string encodedName, string decodedName)
		{
			this.EncodedName = encodedName;
			this.DecodedName = decodedName;
		}
	}

	/// <summary>
	/// Pairs used by ResolveAlias: a product code equal to EncodedName is replaced by DecodedName.
	/// </summary>
	private static NameAlias[] nameAliases = new NameAlias[] 
    {
        new NameAlias(pt.gpa(-231374369), pt.gpa(-231374423)),
        new NameAlias(pt.gpa(-231374412), pt.gpa(-231374457)),
        new NameAlias(pt.gpa(-231374446), pt.gpa(-231374727)),
        new NameAlias(pt.gpa(-231374773), pt.gpa(-231374765)),
        new NameAlias(pt.gpa(-231374785), pt.gpa(-231374844))
    };

	public LicenseManager()
	{
	}

	/// <summary>
	/// Only paid subscriptions change the product code. No plan, or a plan that is not a plugin
	/// product, sets -1; a plugin plan sets the code looked up for its product name. Unpaid
	/// subscriptions leave the current code as it is.
	/// </summary>
	internal static void ApplyPaymentPlan(UserSubscription subscription)
	{
		if (!subscription.IsPaid)
		{
			return;
		}
		if (subscription.PaymentPlan == null)
		{
			Diagram.SetProductCode(-1);
			return;
		}
		if (!subscription.PaymentPlan.IsPluginProduct)
		{
			Diagram.SetProductCode(-1);
			return;
		}
		Diagram.SetProductCode(GetPluginProductCode(subscription.PaymentPlan.ProductName));
	}

	internal static void ApplyEmptyLicense(ServiceProxy proxy)
	{
	}

	private static int GetPluginProductCode(string productName)
	{
		// Calls a method resolved at run time through ResourceLoader and unboxes the result, so
		// that method must return an int.
		return (int)ResourceLoader.GetInstance().InvokeStatic(ResourceLoader.OpenResourceStream(), "a", new object[]
		{
			productName
		});
	}

	internal void RegisterAssembly(string licensePath, Assembly assembly)
	{
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "^k[SsJqJU?", new object[]
		{
			this,
			licensePath,
			assembly
		});
	}

	/// <summary>
	/// Order matters: parse and signature step first, then the blocklist, then the remaining checks
	/// only if ConfigStore.CheckLevel is zero. A failing check throws InvalidOperationException. A
	/// positive level returns quietly. In both cases current is left unchanged.
	/// </summary>
	internal void LoadLicense(Stream stream)
	{
		if (stream == null)
		{
			throw new ArgumentNullException(pt.gpa(-231374663));
		}
		ReadLicenseXml(stream);
		Hashtable hashtable = LicenseManager.blockedLicensees;
		if (hashtable == null)
		{
			// The blocklist is read once and cached in the static field for later loads.
			hashtable = LoadBlockedLicensees();
			LicenseManager.blockedLicensees = hashtable;
			if (hashtable == null)
			{
				throw new InvalidOperationException(pt.gpa(-231374708));
			}
		}
		// licenseeName comes from ReadLicenseXml; Hashtable.ContainsKey throws
		// ArgumentNullException if the license had no licensee element.
		if (hashtable.ContainsKey(licenseeName))
		{
			throw new InvalidOperationException(pt.gpa(-231358630));
		}
		// A positive level means VerifySignature did not accept the license, so nothing is marked
		// licensed.
		if (ConfigStore.CheckLevel > 0)
		{
			return;
		}
		// At least one product code must equal one of the accepted values; the first match ends
		// the loop.
		bool flag = false;
		foreach (string code in productCodes)
		{
			if (code.Equals(pt.gpa(-231358487)) || code.Equals(pt.gpa(-231358476)) || code.Equals(pt.gpa(-231358504)))
			{
				flag = true;
				break;
			}
			else if (code.Equals(pt.gpa(-231358534)) || code.Equals(pt.gpa(-231358566)))
			{
				flag = true;
				break;
			}
			else if (code.Equals(pt.gpa(-231358864)))
			{
				flag = true;
				break;
			}
			else if (code.Equals(pt.gpa(-231358932)))
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			throw new InvalidOperationException(pt.gpa(-231358926));
		}
		// A fixed date is compared with the license expiry. A license whose expiry is earlier than
		// that date is rejected, and both dates are put in the message.
		DateTime dateTime = DateTime.ParseExact(pt.gpa(-231358749), pt.gpa(-231358772), CultureInfo.InvariantCulture);
		if (dateTime > expiryDate)
		{
			throw new InvalidOperationException(string.Format(pt.gpa(-231358755), expiryDate.ToString(pt.gpa(-231359214), CultureInfo.InvariantCulture), dateTime.ToString(pt.gpa(-231359214), CultureInfo.InvariantCulture)));
		}
		// Support expiry is checked against the local clock at load time; GetLicenseStatus repeats
		// this check on every call.
		if (DateTime.Now > supportExpiryDate)
		{
			throw new InvalidOperationException(pt.gpa(-231358980));
		}
		status = LicenseStatus.Licensed;
		// On success the product code is reset to -1 before this instance becomes current.
		Diagram.SetProductCode(-1);
		LicenseManager.current = this;
	}

	/// <summary>
	/// Evaluation is returned when there is no current license, its status is Evaluation,
	/// ReaderSettings.GetBufferSize() returns 4096, or its support expiry has passed; otherwise the
	/// result is Licensed.
	/// </summary>
	internal static LicenseStatus GetLicenseStatus()
	{
		if (LicenseManager.current == null || LicenseManager.current.status == LicenseStatus.Evaluation || ReaderSettings.GetBufferSize() == 4096 || LicenseManager.current.GetSupportExpiryDate() < DateTime.Now)
		{
			return LicenseStatus.Evaluation;
		}
		return LicenseStatus.Licensed;
	}

	/// <summary>
	/// Does nothing in evaluation mode. Otherwise both editions are turned into display names, and
	/// an edition other than Standard or Enterprise throws. The call then fails when the required
	/// edition's enum value is greater than the licensed one's, and the message names the feature
	/// and both editions.
	/// </summary>
	internal static void CheckEdition(LicenseEdition requiredEdition, string featureName)
	{
		if (LicenseManager.GetLicenseStatus() == LicenseStatus.Evaluation)
		{
			return;
		}
		string str;
		switch (requiredEdition)
		{
			case LicenseEdition.Standard:
				{
					str = pt.gpa(-231374543);
					break;
				}
			case LicenseEdition.Enterprise:
				{
					str = pt.gpa(-231374564);
					break;
				}
			default:
				{
					throw new InvalidOperationException(pt.gpa(-231374355));
				}
		}
		string str2;
		switch (LicenseManager.current.GetEdition())
		{
			case LicenseEdition.Standard:
				{
					str2 = pt.gpa(-231374543);
					break;
				}
			case LicenseEdition.Enterprise:
				{
					str2 = pt.gpa(-231374564);
					break;
				}
			default:
				{
					throw new InvalidOperationException(pt.gpa(-231374355));
				}
		}
		if (requiredEdition > LicenseManager.current.GetEdition())
		{
			throw new InvalidOperationException(string.Format(pt.gpa(-231359037), featureName, str, str2));
		}
	}

	internal string[] GetProductCodes()
	{
		return productCodes;
	}

	internal LicenseEdition GetEdition()
	{
		return edition;
	}

	internal string GetLicenseeName()
	{
		return licenseeName;
	}

	internal DateTime GetExpiryDate()
	{
		return expiryDate;
	}

	internal DateTime GetSupportExpiryDate()
	{
		return supportExpiryDate;
	}

	/// <summary>
	/// Among the root's children, the last element with each of two names is kept: one holds the
	/// signed data, the other the signature text. The data element must exist, because its children
	/// are walked directly. Its OuterXml is what gets checked, so any change to its markup changes
	/// the result.
	/// </summary>
	internal void ReadLicenseXml(Stream stream)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, external DTDs and entities referenced by the document are not fetched.
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(stream);
		XmlElement documentElement = xmlDocument.DocumentElement;
		XmlElement xmlElement = null;
		XmlElement xmlElement2 = null;
		for (XmlNode firstChild = documentElement.FirstChild; firstChild != null; firstChild = firstChild.NextSibling)
		{
			string localName = firstChild.LocalName;
			if (localName != null)
			{
				if (localName == pt.gpa(-231368177))
				{
					xmlElement = (XmlElement)firstChild;
				}
				else if (localName == pt.gpa(-231359449))
				{
					xmlElement2 = (XmlElement)firstChild;
				}
			}
		}
		string outerXml = (xmlElement != null) ? xmlElement.OuterXml : string.Empty;
		string text = (xmlElement2 != null) ? xmlElement2.InnerText : string.Empty;
		int num = 0;
		string text2 = null;
		string text3 = null;
		for (XmlNode firstChild2 = xmlElement.FirstChild; firstChild2 != null; firstChild2 = firstChild2.NextSibling)
		{
			string localName = firstChild2.LocalName;
			if (localName != null)
			{
				if (localName == pt.gpa(-231359433))
				{
					XmlElement productsElement = (XmlElement)firstChild2;
					XmlNodeList elementsByTagName = productsElement.GetElementsByTagName(pt.gpa(-231359280));
					productCodes = new string[elementsByTagName.Count];
					for (int i = 0; i < elementsByTagName.Count; i++)
					{
						productCodes[i] = ResolveAlias(elementsByTagName[i].InnerText);
						// A product code with a particular prefix switches VerifySignature to its
						// second key set (keyIndex 1).
						if (productCodes[i].StartsWith(pt.gpa(-231359322)))
						{
							num = 1;
						}
					}
				}
				else if (localName == pt.gpa(-231359482))
				{
					string text4 = firstChild2.InnerText;
					if (text4.Equals(pt.gpa(-231374543)))
					{
						edition = LicenseEdition.Standard;
					}
					else if (text4.Equals(pt.gpa(-231374564)))
					{
						edition = LicenseEdition.Enterprise;
					}
					else
					{
						// An edition text other than the two known ones aborts the whole read.
						throw new InvalidOperationException(pt.gpa(-231374355));
					}
				}
				else if (localName == pt.gpa(-231359472))
				{
					licenseeName = firstChild2.InnerText;
				}
				else if (localName == pt.gpa(-231359261))
				{
					text2 = firstChild2.InnerText;
				}
				else if (localName == pt.gpa(-231359292))
				{
					text3 = firstChild2.InnerText;
				}
			}
		}
		// Dates are parsed after the signature step. An empty or missing date becomes
		// DateTime.MaxValue, meaning no limit, and a malformed one throws FormatException from
		// ParseExact.
		VerifySignature(outerXml, text, num);
		expiryDate = ((string.IsNullOrEmpty(text2) ? DateTime.MaxValue : DateTime.ParseExact(text2, pt.gpa(-231359312), CultureInfo.InvariantCulture)));
		supportExpiryDate = ((string.IsNullOrEmpty(text3) ? DateTime.MaxValue : DateTime.ParseExact(text3, pt.gpa(-231359312), CultureInfo.InvariantCulture)));
	}

	/// <summary>
	/// Linear search over nameAliases; a name with no alias is returned unchanged.
	/// </summary>
	private static string ResolveAlias(string name)
	{
		for (int i = 0; i < LicenseManager.nameAliases.Length; i++)
		{
			if (name.Equals(LicenseManager.nameAliases[i].EncodedName))
			{
				return LicenseManager.nameAliases[i].DecodedName;
			}
		}
		return name;
	}

	/// <summary>
	/// Only parses and runs the signature step. None of LoadLicense's blocklist, product or date
	/// checks run, and current is not changed.
	/// </summary>
	internal void LoadLicenseFile(string path)
	{
		using (Stream stream = File.OpenRead(path))
		{
			ReadLicenseXml(stream);
		}
	}

	/// <summary>
	/// Turns the data into UTF-16 bytes and the signature from Base64, picks the first or second
	/// key by keyIndex, and runs ByteArrayTransformer.Combine on both arrays. When
	/// ConfigStore.CheckLevel is positive and keyIndex is not negative, an RSA public key is built
	/// from a stored modulus, with the IV bytes as its exponent. A successful VerifyData sets
	/// CheckLevel to 0, and a failed one leaves it as it was. Malformed Base64 throws
	/// FormatException.
	/// </summary>
	private static void VerifySignature(string data, string signature, int keyIndex)
	{
		byte[] buffer = Encoding.Unicode.GetBytes(data);
		byte[] bytes = Convert.FromBase64String(signature);
		string s = pt.gpa(-231359353);
		if (keyIndex == 1)
		{
			s = pt.gpa(-231359502);
		}
		byte[] rgbKey = Convert.FromBase64String(s);
		byte[] rgbIV = Convert.FromBase64String(pt.gpa(-231359939));
		ByteArrayTransformer transformer = new ByteArrayTransformer(rgbKey, rgbIV);
		transformer.Combine(buffer, bytes);
		if (ConfigStore.CheckLevel > 0 && keyIndex >= 0)
		{
			string s2 = pt.gpa(-231359952);
			if (keyIndex == 1)
			{
				s2 = pt.gpa(-231360041);
			}
			byte[] modulus = Convert.FromBase64String(s2);
			RSAParameters parameters = default(RSAParameters);
			parameters.Modulus = modulus;
			parameters.Exponent = rgbIV;
			RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
			rSACryptoServiceProvider.ImportParameters(parameters);
			if (rSACryptoServiceProvider.VerifyData(buffer, pt.gpa(-231438811), bytes))
			{
				ConfigStore.CheckLevel = 0;
			}
		}
	}

	/// <summary>
	/// Search order is the path as given, then next to this library, then next to the given
	/// assembly, then next to the entry assembly when there is one, then an embedded resource of
	/// the given assembly. FileNotFoundException is thrown when all of these fail.
	/// </summary>
	private static Stream OpenLicenseStream(string fileName, Assembly assembly)
	{
		string text = fileName;
		if (File.Exists(text))
		{
			return File.OpenRead(text);
		}
		text = CombineWithAssemblyDirectory(fileName, Assembly.GetExecutingAssembly());
		if (File.Exists(text))
		{
			return File.OpenRead(text);
		}
		text = CombineWithAssemblyDirectory(fileName, assembly);
		if (File.Exists(text))
		{
			return File.OpenRead(text);
		}
		Assembly entryAssembly = Assembly.GetEntryAssembly();
		if (entryAssembly != null)
		{
			text = CombineWithAssemblyDirectory(fileName, entryAssembly);
			if (File.Exists(text))
			{
				return File.OpenRead(text);
			}
		}
		Stream stream = FindManifestResource(assembly, fileName);
		if (stream != null)
		{
			return stream;
		}
		throw new FileNotFoundException(string.Format(pt.gpa(-231360650), fileName));
	}

	internal static string CombineWithAssemblyDirectory(string fileName, Assembly assembly)
	{
		string text = GetAssemblyDirectory(assembly);
		if (text == null)
		{
			return fileName;
		}
		return Path.Combine(text, fileName);
	}

	private static string GetAssemblyDirectory(Assembly assembly)
	{
		// CodeBase is a URI, so it is parsed and its LocalPath is used to get a file system
		// directory.
		Uri uri = new Uri(assembly.CodeBase);
		return Path.GetDirectoryName(uri.LocalPath);
	}

	private static Stream FindManifestResource(Assembly assembly, string name)
	{
		string[] manifestResourceNames = assembly.GetManifestResourceNames();
		string[] array = manifestResourceNames;
		for (int i = 0; i < array.Length; i++)
		{
			string text = array[i];
			// This is a substring match: the first resource name that contains the file name wins,
			// in the order the assembly lists them.
			if (text.IndexOf(name) != -1)
			{
				return assembly.GetManifestResourceStream(text);
			}
		}
		return null;
	}

	private static Stream GetManifestResource(Assembly assembly, string name)
	{
		return assembly.GetManifestResourceStream(name);
	}

	/// <summary>
	/// Reads the embedded blocklist and passes it through VerifySignature with keyIndex -1, which
	/// leaves out the RSA step. The text of each child of the data element is collected as a key.
	/// The stream is closed even if parsing throws.
	/// </summary>
	private static Hashtable LoadBlockedLicensees()
	{
		Stream stream = GetManifestResource(Assembly.GetExecutingAssembly(), pt.gpa(-231360681));
		if (stream == null)
		{
			throw new InvalidOperationException(pt.gpa(-231374708));
		}
		Hashtable result;
		try
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(stream);
			XmlElement documentElement = xmlDocument.DocumentElement;
			XmlElement xmlElement = null;
			XmlElement xmlElement2 = null;
			for (XmlNode firstChild = documentElement.FirstChild; firstChild != null; firstChild = firstChild.NextSibling)
			{
				string localName = firstChild.LocalName;
				if (localName != null)
				{
					if (localName == pt.gpa(-231368177))
					{
						xmlElement = (XmlElement)firstChild;
					}
					else if (localName == pt.gpa(-231359449))
					{
						xmlElement2 = (XmlElement)firstChild;
					}
				}
			}
			string text = (xmlElement != null) ? xmlElement.OuterXml : string.Empty;
			string signature = (xmlElement2 != null) ? xmlElement2.InnerText : string.Empty;
			VerifySignature(text, signature, -1);
			Hashtable hashtable = new Hashtable();
			for (XmlNode firstChild2 = xmlElement.FirstChild; firstChild2 != null; firstChild2 = firstChild2.NextSibling)
			{
				hashtable[firstChild2.InnerText] = null;
			}
			result = hashtable;
		}
		finally
		{
			stream.Close();
		}
		return result;
	}

	private static string GetElementText(XmlElement parent, string tagName)
	{
		XmlElement xmlElement = FindElement(parent, tagName);
		if (xmlElement == null)
		{
			return string.Empty;
		}
		return xmlElement.InnerText;
	}

	/// <summary>
	/// Empty or missing text gives DateTime.MaxValue, the same no-limit rule that ReadLicenseXml
	/// uses.
	/// </summary>
	private static DateTime GetElementDate(XmlElement parent, string tagName)
	{
		string text = GetElementText(parent, tagName);
		if (!text.Equals(string.Empty))
		{
			return DateTime.ParseExact(text, pt.gpa(-231359312), CultureInfo.InvariantCulture);
		}
		return DateTime.MaxValue;
	}

	private static XmlElement FindElement(XmlElement parent, string tagName)
	{
		// GetElementsByTagName searches all descendants, so the first match in document order is
		// returned, which need not be a direct child.
		XmlNodeList elementsByTagName = parent.GetElementsByTagName(tagName);
		if (elementsByTagName.Count <= 0)
		{
			return null;
		}
		return (XmlElement)elementsByTagName[0];
	}
}
