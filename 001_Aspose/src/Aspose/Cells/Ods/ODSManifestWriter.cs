/*
 * Serializes a list of ODSManifest entries into the package manifest, stored under
 * META-INF/manifest.xml, as a manifest:manifest root holding one file-entry per item. The
 * constructor fixes the namespace URI and the optional root version, and callers fill Manifests
 * before Write runs. For an entry that carries ODSCrypto data, Write nests an encryption-data
 * element with algorithm, key-derivation and start-key-generation children, and writes the byte
 * arrays as Base64.
 */
using Aspose.Cells.Encryption;
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.OpenXML;
using System;
using System.Collections;
using Aspose.Cells.Xml;

namespace Aspose.Cells.Ods
{
	internal class ODSManifestWriter : EntryWriter
	{
		private static readonly String PREFIX = "manifest" ;
		private String mXmlns;
		private String mVersion ;
		/// <summary>
		/// Items are cast to ODSManifest while writing, so any other element type throws
		/// InvalidCastException; list order becomes file-entry order.
		/// </summary>
		private ArrayList mManifests;
		internal ODSManifestWriter(String xmlns, String version)
		{
			EntryName = "META-INF/manifest.xml";
			mXmlns = xmlns ;
			mVersion = version;
			mManifests = new ArrayList();
		}
		internal ArrayList Manifests
		{
			get{return mManifests;}
			set{mManifests = value;}
		}
		internal override void Write(XmlTextWriter writer)
		{

          writer.WriteStartDocument();
          // The root is written under its literal prefixed name; the xmlns:manifest attribute
          // below binds that prefix to the URI given to the constructor.
          writer.WriteStartElement("manifest:manifest");
          writer.WriteAttributeString("xmlns", PREFIX, null, mXmlns);          
          // A null version leaves the root without a version attribute, and each entry's version
          // follows the same rule.
          if (mVersion != null)
          {
              writer.WriteAttributeString(PREFIX, "version", null, mVersion);
          }
            
			int k=0 ;
            for (k = 0; k < mManifests.Count; k++)
			{
				ODSManifest man = (ODSManifest)mManifests[k];
                writer.WriteStartElement(PREFIX, "file-entry", null);
                writer.WriteAttributeString(PREFIX, "media-type", null, man.MediaTtype);
                if (man.Version != null)
                {
                    writer.WriteAttributeString(PREFIX, "version", null, man.Version);
                }
                writer.WriteAttributeString(PREFIX, "full-path", null, man.FullPath);
                // A negative Size is left out of the output, while zero is still written as a size
                // attribute.
                if (man.Size >= 0)
                {
                    writer.WriteAttributeString(PREFIX, "size", null, OpenXMLUtil.CvtToString(man.Size));
                }
                // Checksum, InitVector and Salt go to Convert.ToBase64String, which throws on
                // null, so an ODSCrypto that reaches this point needs all three arrays set.
                if (man.Crypto != null)
                {
					
                    ODSCrypto odsCrypto = man.Crypto;
                    writer.WriteStartElement(PREFIX, "encryption-data", null);
                    
                    writer.WriteAttributeString(PREFIX, "checksum-type", null, odsCrypto.ChecksumType);
                    
                    writer.WriteAttributeString(PREFIX, "checksum", null, Convert.ToBase64String(odsCrypto.Checksum));
                    
                    writer.WriteStartElement(PREFIX, "algorithm", null);
                    
                    writer.WriteAttributeString(PREFIX, "algorithm-name", null, odsCrypto.AlgorithmName);
                    
                    writer.WriteAttributeString(PREFIX, "initialisation-vector", null, Convert.ToBase64String(odsCrypto.InitVector));
                    
                    // Each child is closed before the next one opens, so algorithm, key-derivation
                    // and start-key-generation stay siblings inside encryption-data.
                    writer.WriteEndElement();

                    writer.WriteStartElement(PREFIX, "key-derivation", null);
                    
                    writer.WriteAttributeString(PREFIX, "key-derivation-name", null, odsCrypto.KeyDerivationAlgorithmName);
                    
                    writer.WriteAttributeString(PREFIX, "key-size", null, OpenXMLUtil.CvtToString(odsCrypto.KeyDerivationSize));

                    writer.WriteAttributeString(PREFIX, "iteration-count", null, OpenXMLUtil.CvtToString(odsCrypto.keyDerivationIterationCount));
                    
                    writer.WriteAttributeString(PREFIX, "salt", null, Convert.ToBase64String(odsCrypto.Salt));
                    
                    writer.WriteEndElement();

                    writer.WriteStartElement(PREFIX, "start-key-generation", null);
                    
                    writer.WriteAttributeString(PREFIX, "start-key-generation-name", null, odsCrypto.StartKeyGenerationName);
                    
                    writer.WriteAttributeString(PREFIX, "key-size", null, OpenXMLUtil.CvtToString(odsCrypto.StartKeySize));
                    
                    writer.WriteEndElement();
                    
                    // Closes encryption-data; the next WriteEndElement closes the file-entry, so
                    // both must stay paired with their matching start calls.
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Formatting = Formatting.Indented;
        }
	}
}
