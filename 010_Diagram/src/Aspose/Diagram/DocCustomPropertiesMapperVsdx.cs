/*
 * Reads the VSDX document custom-properties part into the diagram's DocumentProps and Metric. The
 * constructor binds short element keys to handlers on this instance. Load checks the root's scoped
 * attribute and then lets the base mapper walk the elements, calling the bound handler for each
 * key. LoadCustomProperty either runs a built-in handler for a known N name or builds a
 * CustomProp, typed by StringToEnum and filled by SetValue. The reader is disposed when Load ends,
 * whether it succeeds or throws.
 */
using System;
using Aspose.Diagram.Saving;
using Aspose.Diagram.Vsdx.Xml;
using XmlReaderVSDX = Aspose.Diagram.Vsdx.Xml.XmlReaderVSDX;

namespace Aspose.Diagram
{
	/// <summary>
	/// See 2.2.3.2 Document Custom Properties Part
	/// </summary>
	internal class DocCustomPropertiesMapperVsdx : XmlDataMapperVsdx
	{
		/// <summary>
		/// Target diagram; the handlers write into its DocumentProps and, for the metric flag, into
		/// the diagram itself.
		/// </summary>
		private Diagram m_diagram;

		public DocCustomPropertiesMapperVsdx(Diagram diagram, XmlHelperVsdx xmlHelper) : base(diagram.DocumentProps.DocumentPropertiesNode, xmlHelper)
		{
			m_diagram = diagram;
			FillKeyFunc();
		}

		/// <summary>
		/// Each entry binds a key to a KeyFunction on this instance. LoadCustomProperty looks up
		/// the same map by the N attribute, so these keys also act as reserved names that are never
		/// stored as custom properties.
		/// </summary>
		protected void FillKeyFunc()
		{
			keyFuncMap["si"] = new KeyFunction[] { new KeyFunction(this, "CustomProperty") };
			keyFuncMap["dp"] = new KeyFunction[] { new KeyFunction(this, "AlternateNames") };
			keyFuncMap["evr"] = new KeyFunction[] { new KeyFunction(this, "TimeEdited") };
			keyFuncMap["c4"] = new KeyFunction[] { new KeyFunction(this, "BuildNumberCreated") };
			keyFuncMap["afj"] = new KeyFunction[] { new KeyFunction(this, "BuildNumberEdited") };
			keyFuncMap["gnh"] = new KeyFunction[] { new KeyFunction(this, "IsMetric") };
		}

		public override void Load()
		{
			if (Reader != null)
			{
				try
				{
					XmlHelperVsdx.XmlAttrItem attrName = new XmlHelperVsdx.XmlAttrItem();
					attrName.Value = string.Empty;
					// The attribute must be exactly "common". A missing attribute or any other
					// value, including "Common", throws before any element is read.
					if (!Reader.TryScopedLookupAttr(attrName) || attrName.Value != "common")
					{
						throw new Exception(string.Format("Doc properties with common {0} doc properties not supported", "common"));
					}

					base.Load();
				}
				finally
				{
					// Runs on success and on failure, so the reader is released either way.
					Reader.Dispose();
				}
			}
		}

		public void LoadCustomProperty()
		{
			// An absent N attribute gives an empty string; if no handler is found for it, the
			// length check below drops it.
			string name = Reader.MoveToAttrScopedLookup("N", string.Empty);
			KeyFunction[] kf = keyFuncMap[name];
			// A name that matches a bound key goes to that handler instead of becoming a custom
			// property. Only the first KeyFunction in the array is invoked, by reflection on its
			// stored object.
			if (kf != null)
			{
				try
				{
					kf[0].Method.Invoke(kf[0].ObjectRef, null);
				}
				catch (Exception e)
				{
					throw e;
				}
			}
			else
			{
				if (name != null && name.Length > 0)
				{
					AddCustomProp(name);
				}
			}
		}

		public void LoadAlternateNames()
		{
			if (Reader.IsElement("0"))
			{
				m_diagram.DocumentProps.AlternateNames = Reader.ReadContentAsString();
			}
		}

		public void LoadBuildNumberCreated()
		{
			if (Reader.IsElement("3"))
			{
				// Convert.ToInt32 throws on non-numeric text, which aborts the whole load.
				m_diagram.DocumentProps.BuildNumberCreated = Convert.ToInt32(Reader.ReadElementContentAsString());
			}
		}

		public void LoadBuildNumberEdited()
		{
			if (Reader.IsElement("3"))
			{
				m_diagram.DocumentProps.BuildNumberEdited = Convert.ToInt32(Reader.ReadElementContentAsString());
			}
		}

		public void LoadTimeEdited()
		{
			if (Reader.IsElement("2"))
			{
				m_diagram.DocumentProps.TimeEdited = Reader.ReadContentAs(m_diagram.DocumentProps.TimeEdited);
			}
		}

		public void LoadIsMetric()
		{
			if (Reader.IsElement("1"))
			{
				// Stored on the diagram itself rather than on DocumentProps.
				m_diagram.Metric = Reader.ReadElementContentAsBool();
			}
		}

		public void AddCustomProp(string name)
		{
			CustomProp newCustomProp = new CustomProp();
			newCustomProp.Name = name;
			XmlHelperVsdx.XmlAttrItem attrType = new XmlHelperVsdx.XmlAttrItem();
			attrType.Value = string.Empty;
			// Entries without a type attribute are skipped entirely, so only typed values reach
			// CustomProps.
			if (Reader.TryScopedLookupAttr(attrType))
			{
				newCustomProp.PropType = StringToEnum(attrType.Value);
				String value = Reader.ReadContentAsString();
				SetValue(newCustomProp, value);
				// Added only after SetValue returns, so a value that fails to parse leaves no
				// half-filled entry in the collection.
				m_diagram.DocumentProps.CustomProps.Add(newCustomProp);
			}
		}

		public PropType StringToEnum(string proptype)
		{
			// Unknown codes fall back to String: "7" gives PropType.String, while "3" gives
			// Number.
			PropType type = PropType.String;
			switch (proptype)
			{
				case "0":
					type = PropType.String;
					break;
				case "1":
					type = PropType.Bool;
					break;
				case "2":
					type = PropType.Date;
					break;
				case "3":
					type = PropType.Number;
					break;
			}
			return type;
		}

		[XmlDataMapperIgnore(true)]
		public void SetValue(CustomProp prop, string value)
		{
			switch (prop.PropType)
			{
				case PropType.String:
					prop.CustomValue.ValueString = value;
					break;
				case PropType.Bool:
					prop.CustomValue.ValueBool = XmlHelperVsdx.ConvertBool(value);
					break;
				case PropType.Number:
					// Parsed with the invariant culture; text that is not a number throws
					// FormatException and stops the load.
					prop.CustomValue.ValueNumber = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case PropType.Date:
					// Dates are parsed with the invariant culture, and bad text throws, stopping
					// the whole load.
					prop.CustomValue.ValueDate = DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				default:
					break;
			}
		}
	}

}
