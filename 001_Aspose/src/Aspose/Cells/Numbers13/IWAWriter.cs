/*
 * Holds the document data and component reference used for writing .iwa entries. Writer resolves
 * entry paths the same way the reader does, as index/<name>.iwa, and returns early when no such
 * entry exists.
 */
using System.IO;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Snappy;
using Aspose.Cells.Tables;
using Aspose.Cells.Zip;

namespace Aspose.Cells.Numbers13
{
	internal class IwaWriter
	{
		internal IwaWriter()
		{
		}

		/// <summary>
		/// The parameterless constructor leaves both references null, so Writer needs the
		/// references set by this constructor.
		/// </summary>
		internal IwaWriter(Numbers13Data numbers35Data, TspComponentInfo refComponentInfo)
		{
			this.numbers35Data = numbers35Data;
			this.refComponentInfo = refComponentInfo;
		}

		internal void Writer(string name)
		{
			string entryName = "index/" + name + ".iwa";
			ZipEntry entry = this.numbers35Data._IndexedZipFile.GetEntry(entryName);
			if (entry == null)
			{
				return;
			}
			Stream inputStream = this.numbers35Data._IndexedZipFile.GetInputStream(entry);
			try
			{
			}
			finally
			{
				// The stream is closed in finally so that it is released even if an exception is
				// thrown.
				inputStream.Close();
			}
		}

		internal void WriteArchiveInfo(IProBufOutputStream output)
		{
			new TspArchiveInfo();
		}

		[CXXRawPointerMember]
		private Numbers13Data numbers35Data;

		[CXXRawPointerMember]
		private TspComponentInfo refComponentInfo;
	}
}
