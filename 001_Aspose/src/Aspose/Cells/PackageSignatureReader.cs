/*
 * Reads digital signatures from a zip package when it is constructed. It parses the relationships
 * part, and for each relationship whose type ends with a given suffix it loads the referenced
 * signature XML. The XML is checked two ways: one check yields the certificate and the other
 * yields comments, signing time and XAdES type. Each loaded signature is added with a validity
 * flag that is false if either check failed. The archive reference is dropped once loading
 * finishes.
 */
using System;
using System.IO;

namespace Aspose.Cells
{
	internal sealed class PackageSignatureReader : hiy
	{
		private ZipArchive archive;

		public PackageSignatureReader(Stream stream)
		{
			ZipArchive zip = ZipArchive.Open(stream);
			archive = zip;
			// Loading runs inside the constructor, so a missing or malformed package fails at
			// construction time.
			LoadSignatures();
		}

		public PackageSignatureReader(ZipArchive zip)
		{
			archive = zip;
			LoadSignatures();
		}

		protected override bool VerifyDigests(Node node)
		{
			foreach (NamedValueNode reference in node.bcpp())
			{
				// Only reference nodes with the matching name are checked, and those whose target
				// attribute ends with the excluded suffix are skipped.
				if (reference.bcpo() == StringTable.xjd(-301383134) && !dqp.annl((Node)reference, StringTable.xjd(-301379897)).EndsWith(StringTable.xjd(-301383150)))
				{
					try
					{
						byte[] content = ReadPartBytes(reference.GetAttributeValue(StringTable.xjd(-301379897)));
						ayf transforms = biez(reference);
						// The part bytes and the transforms read from the reference go through
						// ixh.bqtd, and the result is compared with the base64-decoded value
						// stored in the reference.
						if (!biew(ixh.bqtd(content, transforms), System.Convert.FromBase64String(reference[StringTable.xjd(-301380035)].ajmv())))
						{
							return false;
						}
					}
					catch
					{
						// Any failure, including a missing part or bad base64, counts as a failed
						// verification rather than propagating.
						return false;
					}
				}
			}
			return true;
		}

		protected override bool LoadSignatures()
		{
			bool valid;
			string signatureXml;
			NamedValueNode root;
			Aspose.Cells.DigitalSignatures.DigitalSignature signature;
			ArchiveEntry entry = archive.GetEntry(StringTable.xjd(-301381422));
			StreamReader reader = new StreamReader(archive.OpenEntryStream(entry));
			string content = reader.ReadToEnd();
			reader.Close();
			ChartSheetTree tree = new ChartSheetTree();
			tree.bumx(content, false, false);
			root = tree.bumy();
			if (root != null)
			{
				foreach (Node relationship in root.bcpp())
				{
					if (dqp.annl(relationship, StringTable.xjd(-301383047)).EndsWith(StringTable.xjd(-301383057)))
					{
						ixh certificate = null;
						valid = true;
						signatureXml = ReadPartText(dqp.annl(relationship, StringTable.xjd(-301383098)));
						if (signatureXml != null)
						{
							// Both checks always run, so comments, time and type are still read
							// when the first check fails.
							if (!biew(signatureXml, out certificate))
							{
								valid = false;
							}
							string comments;
							DateTime signTime;
							Aspose.Cells.DigitalSignatures.XAdESType xadesType;
							if (!biew(signatureXml, out comments, out signTime, out xadesType))
							{
								valid = false;
							}
							signature = new Aspose.Cells.DigitalSignatures.DigitalSignature(certificate, comments, signTime, valid);
							// The XAdES type is applied after construction because the constructor
							// does not take it.
							signature.cdfz(xadesType);
							biex().Add(signature);
						}
					}
				}
			}
			archive = null;
			return true;
		}

		private byte[] ReadPartBytes(string path)
		{
			// Strips a leading slash and any query text: "/xl/workbook.xml?x" gives start 1 and
			// '?' at 16, so the length is 15 and the name is "xl/workbook.xml". An empty path
			// throws.
			int start = path[0] == '/' ? 1 : 0;
			int length = path.IndexOf('?');
			length = length == -1 ? path.Length - start : length - start;
			return PackageEntryHelper.ReadEntryBytesByName(archive, path.Substring(start, length), false);
		}

		private string ReadPartText(string path)
		{
			int start = path[0] == '/' ? 1 : 0;
			int length = path.IndexOf('?');
			length = length == -1 ? path.Length - start : length - start;
			ArchiveEntry entry = archive.GetEntry(path.Substring(start, length));
			if (entry == null)
			{
				// A missing entry yields null, which makes LoadSignatures skip that relationship.
				return null;
			}
			StreamReader reader = new StreamReader(archive.OpenEntryStream(entry));
			string text = reader.ReadToEnd();
			reader.Close();
			return text;
		}
	}
}
