/*
 * Opens a CHM container from a seekable stream and serves its internal objects by path. The
 * constructor's steps depend on each other in order: the directory listing fills _DirMap, which
 * the reset-table, control-data and #SYSTEM lookups resolve against, and the window size must be
 * read before the LZX inflator is built. RetrieveObject copies uncompressed objects straight from
 * the stream and decompresses compressed ones block by block through DecompressRegion and
 * DecompressBlock, which share one inflator whose history carries from block to block. GetTopic
 * parses the contents object into a cached ChmTopic tree.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Xml;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Cells.CHM
{

	internal class ChmFile
	{
		public const int CHM_ENUMERATE_NORMAL = 1;
		public const int CHM_ENUMERATE_META = 2;
		public const int CHM_ENUMERATE_SPECIAL = 4;
		public const int CHM_ENUMERATE_FILES = 8;
		public const int CHM_ENUMERATE_DIRS = 16;
		/// <summary>
		/// 25 combines NORMAL, FILES and DIRS (1 + 8 + 16); ALL sets all five flags.
		/// </summary>
		public const int CHM_ENUMERATE_USER = 25;
		public const int CHM_ENUMERATE_ALL = 31;

		private const int FTS_HEADER_LEN = 130;

		private const int CHM_LZXC_RESETTABLE_V1_LEN = 40;

		private const int CHM_ITSF_V3_LEN = 96;

		private const int CHM_ITSP_V1_LEN = 84;

		private const int CHM_COMPRESSED = 1;
		private const int CHM_UNCOMPRESSED = 0;

		private const string CHMU_RESET_TABLE = "::DataSpace/Storage/MSCompressed/Transform/{7FC28940-9D31-11D0-9B27-00A0C91E9C7C}/InstanceData/ResetTable";
		private const string CHMU_LZXC_CONTROLDATA = "::DataSpace/Storage/MSCompressed/ControlData";
		private const string CHMU_CONTENT = "::DataSpace/Storage/MSCompressed/Content";

		/// <summary>
		/// Absolute stream position that uncompressed unit start offsets and reset-table entries
		/// are based on.
		/// </summary>
		private long _DataOffset;
		private uint _BlockUncompressedLen;
		/// <summary>
		/// Blocks per inflator reset; DecompressBlock replays from the last multiple of it.
		/// </summary>
		private uint _ResetBlockCount;
		/// <summary>
		/// Absolute stream offsets of each compressed block plus one end sentinel, so block i spans
		/// entries i to i + 1.
		/// </summary>
		private long[] _ResetTable;
		private uint _WindowSize;
		private LzxInflator _LzxInflator;
		private Stream _Stream;

		/// <summary>
		/// Keyed by lower-cased unit path, so lookups through resolveObject ignore case.
		/// </summary>
		internal System.Collections.Hashtable _DirMap = new System.Collections.Hashtable();
		private System.Collections.Hashtable pathToTitle;
		private string homeFile;
		private string topicsFile;
		private string indexFile;
		private string title;
		private string generator;
		private int langIDInItsfHeader;

		private int detectedLCID = - 1;

		public bool CompressionEnabled = false;
		private ChmTopic Topic;

		public ChmFile(Stream stream)
		{
			_Stream = stream;

			ReadHeaderAndDirectory();
			ReadResetTable();
			ReadControlData();
			InitInflator(); 
			initMiscFiles(String.Empty);
		}

		
		private void ReadHeaderAndDirectory()
		{
			byte[] CHM_ITSF_V3 = FetchBytes(0, CHM_ITSF_V3_LEN);

			ChmItsfHeader header = new ChmItsfHeader(CHM_ITSF_V3);
			_DataOffset = header.data_offset;

			int dir_offset = (int)header.dir_offset;

			byte[] CHM_ITSP_V1 = FetchBytes(dir_offset, CHM_ITSP_V1_LEN);
			chmItspHeader dir_header = new chmItspHeader(CHM_ITSP_V1);

			// Listing blocks follow the directory header, each block_len bytes long, so block n
			// starts at dir_offset + n * block_len; index_head names the first and each block's
			// blockNext the next, until -1.
			dir_offset += dir_header.header_len;
			int nextBlock = dir_header.index_head;
			int pmgl_len = (int)dir_header.block_len;

			while (nextBlock != -1)
			{
				byte[] pmgl = FetchBytes((dir_offset + nextBlock * pmgl_len), pmgl_len);
				ChmPmglHeader pmgl_header = new ChmPmglHeader(pmgl);

				// Skip the header.
				int pos = ChmPmglHeader.CHM_PMGL_LEN;
				// Stop before the free space at the end of the block.
				int leng = pmgl_len - pmgl_header.freeSpace;
				// Entries run from the 20-byte block header up to the trailing free space;
				// ChmUnitInfo moves pos past each entry it parses.
				while (pos < leng)
				{
					ChmUnitInfo ui = new ChmUnitInfo(pmgl, ref pos);
					String unitPath = ui.Path;
					// A path seen twice makes Hashtable.Add throw, which aborts construction.
					_DirMap.Add(unitPath.ToLower(), ui);

					// The first unit whose path ends in .hhc, compared case-sensitively, is also
					// stored under /@contents for GetTopic.
					if (unitPath.EndsWith(".hhc") && !_DirMap.ContainsKey("/@contents"))
					{
						_DirMap.Add("/@contents", ui);
					}
				}
				nextBlock = pmgl_header.blockNext;
			}
		}

		private void ReadResetTable()
		{
			// Compression stays enabled only if all three LZX metadata units exist and are stored
			// uncompressed, because they are read raw here before the inflator exists.
			CompressionEnabled = true;
			ChmUnitInfo uiCT = resolveObject(CHMU_RESET_TABLE);
			ChmUnitInfo uiCN = resolveObject(CHMU_CONTENT);
			ChmUnitInfo uiCD = resolveObject(CHMU_LZXC_CONTROLDATA);

			if ((uiCT == null || uiCT.Space == CHM_COMPRESSED) || 
				(uiCN == null || uiCN.Space == CHM_COMPRESSED) ||
				(uiCD == null) || (uiCD.Space == CHM_COMPRESSED))
			{
				CompressionEnabled = false;
				return;
			}
			var data = RetrieveObject(uiCT, 0, uiCT.Length);

			if (data == null || data.Length < CHM_LZXC_RESETTABLE_V1_LEN)
			{
				CompressionEnabled = false;
				return;
			}

			ChmLzxcResetTable rt = new ChmLzxcResetTable(data);
			_BlockUncompressedLen = (uint)rt.blockLen;
			int block_count = (int)rt.blockCount;

			// The table holds blockCount 8-byte offsets starting at tableOffset; a table running
			// past the data is rejected.
			if ((long)rt.tableOffset > data.Length || data.Length - (long)rt.tableOffset < (long)rt.blockCount * 8)
			{
				throw new IOException("Reset table is corrupted.");
			}

			int cn_start = (int)uiCN.Start;
			_ResetTable = new long[block_count + 1];
			for (int i = 0; i < (int)rt.blockCount; i++)
			{
				// Entries are relative to the content unit, so its start and _DataOffset are added
				// to get stream positions.
				_ResetTable[i] = _DataOffset + cn_start + BitConverter.ToInt64(data, (int)rt.tableOffset + i * 8);
			}
			// The sentinel adds the total compressed length, so with entries 0 and 30000 and
			// compressedLen 52000 the last block is 22000 bytes.
			_ResetTable[(int)rt.blockCount] = _DataOffset + cn_start + rt.compressedLen;
		}

		private void ReadControlData()
		{
			ChmUnitInfo uiCD = resolveObject(CHMU_LZXC_CONTROLDATA);
			if (uiCD == null)
			{
				CompressionEnabled = false;
				return;
			}
			var data = RetrieveObject(uiCD, 0, uiCD.Length);
			if (data == null)
			{
				CompressionEnabled = false;
				return;
			}

			ChmLzxcControlData cnt = new ChmLzxcControlData(data);

			// N.B. Since data.window_size is in bytes, there's no need
			// to divide anything by CHM_DATA_BLOCK_LEN as in xCHM.
			_ResetBlockCount = cnt.resetInterval / (cnt.windowSize / 2) * cnt.windowsPerReset;
			_WindowSize = cnt.windowSize;
		}

		private void InitInflator()
		{
			// ffs gives the 1-based lowest set bit, so a 0x10000-byte window yields 17 - 1 = 16
			// window bits.
			int windowBits = ffs((int)_WindowSize) - 1;
			_LzxInflator = new LzxInflator(windowBits); 
		}

		private void initMiscFiles(String filename)
		{
			// Any error while reading #SYSTEM is logged and swallowed; fields already set are kept
			// and the null checks below fill empty defaults.
			try
			{
				InitMiscFilesWithoutCatch();
			}
			catch (Exception e)
			{
				PalDebugUtil.Debug(e);
			}

			if (topicsFile == null)
			{
				topicsFile = "";
			}
			if (indexFile == null)
			{
				indexFile = "";
			}
			if (homeFile == null)
			{
				homeFile = "";
			}
			// A home entry that is just "/", as an empty #SYSTEM home record produces, is replaced
			// by the first of these pages found in the directory.
			if (homeFile == "/")
			{
				if (resolveObject("/cover.html") != null)
				{
					homeFile = "/cover.html";
				}
				else if (resolveObject("/cover.htm") != null)
				{
					homeFile = "/cover.htm";
				}
				else if (resolveObject("/index.html") != null)
				{
					homeFile = "/index.html";
				}
				else if (resolveObject("/index.htm") != null)
				{
					homeFile = "/index.htm";
				}
			}
			if (title == null || title.Length == 0)
			{
				// Drops the last extension and then everything up to the last slash or backslash,
				// so C:\docs\help.chm becomes help.
				title = Regex.Replace(filename, "[.][^.]+$", "", RegexOptions.None);
				title = Regex.Replace(title, ".*[\\\\/]|\\\\.[^.]*$", "", RegexOptions.None);
			}
			if (generator == null)
			{
				generator = "";
			}
		}

		private void InitMiscFilesWithoutCatch()
		{
			ChmUnitInfo system = resolveObject("/#SYSTEM");
			if (system == null)
			{
				return;
			}
			byte[] buffer = RetrieveObject(system, 0, system.Length);
			if (buffer == null)
			{
				return;
			}

			// #SYSTEM is a 4-byte version followed by records of a 16-bit code, a 16-bit length
			// and that many bytes; every case must advance numread by exactly len to stay aligned.
			int numread = 0;
			// read version
			numread += 4;
			while (numread < buffer.Length)
			{
				// A record cut off at the buffer end makes BitConverter or GetString throw, which
				// initMiscFiles catches.
				short code = BitConverter.ToInt16(buffer, numread);
				numread += 2;
				short len = BitConverter.ToInt16(buffer, numread);
				numread += 2;

				switch (code)
				{
				case 0: // contents file
					topicsFile = "/" + Encoding.UTF8.GetString(buffer,
						numread, len);
					numread += len;
					break;
				case 1: // index file
					indexFile = "/" + Encoding.UTF8.GetString(buffer,
						numread, len);
					numread += len;
					break;
				case 2:
					homeFile = "/" + Encoding.UTF8.GetString(buffer,
						numread, len);
					numread += len;
					break;
				case 3: // title
					title = Encoding.UTF8.GetString(buffer,
						numread, len);
					numread += len;
					break;
				case 4: //lcid
					// The LCID value is skipped; 4 plus len - 4 still moves numread by len.
					numread += 4;
					numread += len - 4;
					break;
				case 9: // generator
					generator = Encoding.UTF8.GetString(buffer,
						numread, len);
					numread += len;
					break;
				default:
					numread += len;
					break;
				}
			}
		}



		private ChmUnitInfo resolveObject(String objPath)
		{
			if (_DirMap != null && objPath != null)
			{
				// Missing keys give null from the Hashtable indexer, and the as cast also returns
				// null for a value that is not a ChmUnitInfo.
				return _DirMap[objPath.ToLower()] as ChmUnitInfo;
			}
			return null;
		}

		internal byte[] RetrieveObject(ChmUnitInfo ui, long addr, long len)
		{
			if (_Stream == null)
				return null;
			// addr must fall inside the unit and len is clipped to its end: Length 100, addr 90,
			// len 50 reads 10 bytes.
			if (addr < 0 || !(addr < ui.Length))
				return null;
			if ((addr + len) > ui.Length)
				len = ui.Length - addr;

			MemoryStream s = new MemoryStream();

			if (ui.Space == CHM_UNCOMPRESSED)
			{
				// UNCOMPRESSED
				byte[] tmp = FetchBytes(_DataOffset + ui.Start + addr, len);
				s.Write(tmp, 0, tmp.Length);
			}
			else
			{
				// COMPRESSED
				if (!CompressionEnabled)
				{
					return null;
				}
				// Compressed unit offsets count in the decompressed content stream;
				// DecompressRegion returns at most the rest of one block, so the loop asks again
				// for the remainder and stops early, returning fewer bytes, when a block can't be
				// decoded.
				long count = 0;
				while (count < len)
				{
					byte[] data = DecompressRegion((ui.Start + addr + count), len - count);
					if (data == null || data.Length == 0)
						break;
					else
					{
						int j = data.Length;
						s.Write(data, 0, j);
						count += j;
					}
				}
			}

			byte[] sd = s.ToArray();
			s.Dispose();
			return sd;
		}

		private byte[] DecompressRegion(long start, long len)
		{
			if (len <= 0)
				return null;

			// figure out what block we want
			long blockIndex = start / _BlockUncompressedLen;
			// Block n also needs entry n + 1, the end of its compressed bytes.
			if (_ResetTable == null || blockIndex < 0 || blockIndex + 1 >= _ResetTable.Length)
				return null;
			int nBlock = (int)blockIndex;
			// figure out how much start lies within that block
			int nOffset = (int)(start % _BlockUncompressedLen);

			// figure out how much we can read from this block
			int nLen = (int)len;
			if (nLen > ((int)_BlockUncompressedLen - nOffset))
			{
				nLen = (int)(_BlockUncompressedLen - nOffset);
			}

			byte[] buffer = DecompressBlock(nBlock);
			if (buffer == null)
			{
				return null;
			}

			byte[] bytearray = new byte[nLen];
			Array.Copy(buffer, nOffset, bytearray, 0, nLen);

			return bytearray;
		}

		private byte[] DecompressBlock(int block)
		{
			// check if we need previous blocks
			int ResetRemainder = block % (int)_ResetBlockCount;
			if (ResetRemainder != 0)
			{
				for (int i = ResetRemainder; i > 0; i--)
				{
					// count backwards to 0, decompress. (reset interval ... 3, 2, 1, 0)
					int j = block - i;

					if (j % _ResetBlockCount == 0)
						_LzxInflator.Reset();

					byte[] cBlock = FetchBytes(_ResetTable[j], (int)(_ResetTable[j + 1] - _ResetTable[j])); // compressed Block
					if (cBlock == null)
					{
						return null;
					}
					_LzxInflator.Decompress(cBlock, (int)_BlockUncompressedLen); // decompressed Block
				}
			}
			else
			{
				if (block % _ResetBlockCount == 0)
					_LzxInflator.Reset();
			}
			// decompress the real block
			byte[] buffer = FetchBytes(_ResetTable[block], (int)(_ResetTable[block + 1] - _ResetTable[block]));
			if (buffer == null)
			{
				return null;
			}

			return _LzxInflator.Decompress(buffer, (int)_BlockUncompressedLen);
		}


		// returns the lowest index in val of a bit set.
		private static int ffs(int val)
		{
			// Counting is 1-based and 0 means no bit set: ffs(8) is 4; once the bit shifts out of
			// the int the loop ends with 0.
			int bit = 1;
			int idx = 1;

			while (bit != 0 && (val & bit) == 0)
			{
				bit <<= 1;
				++idx;
			}

			if (bit == 0)
			{
				return 0;
			}
			else
			{
				return idx;
			}
		}


		private byte[] FetchBytes(long offset, long leng)
		{
			// Lengths that are negative or exceed the whole stream are refused before allocating;
			// Read may return fewer bytes than asked, so the loop fills the buffer and a zero read
			// means the file is truncated.
			if (leng < 0 || leng > int.MaxValue || leng > _Stream.Length)
			{
				throw new IOException("Invalid data length in CHM file.");
			}
			_Stream.Seek(offset, SeekOrigin.Begin);
			byte[] bytearray = new byte[(int)leng];
			int num = 0;
			while (num < (int)leng)
			{
				int n = _Stream.Read(bytearray, num, (int)leng - num);
				if (n <= 0)
					throw new IOException("Unexpected end of CHM file.");
				num += n;
			}
			return bytearray;
		}


		public ChmTopic GetTopic()
		{
			// The tree is parsed once and cached; if the contents unit is missing, unreadable or
			// an empty element, null is returned and nothing is cached.
			if (Topic != null)
				return Topic;
			
			ChmUnitInfo ui = resolveObject("/@contents");
			if (ui == null)
			{
				return null;
			}
			byte[] buf = RetrieveObject(ui, 0, ui.Length);
			if (buf == null)
			{
				return null;
			}
			int id = 0;
			Topic = new ChmTopic();
			Topic.Title = "<Top>";
			Topic.Id = id;

			MemoryStream stream = new MemoryStream(buf);
			XmlTextReader rdr = new XmlTextReader(stream);
			rdr.MoveToContent();
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				Topic = null;
				return null;
			}
			rdr.Read();
			// At the top level head is skipped, and each ul's li items holding an OBJECT become
			// children of the root.
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				String name = rdr.LocalName.ToLower();

				if (name == "head")
				{
					rdr.Read();
					rdr.Skip();
				}
				else if (name == "ul")
				{
					rdr.Read();
					while (PalXmlUtil.MoveToNextElement(rdr))
					{
						if (rdr.LocalName.ToLower() != "li")
						{
							continue;
						}
						rdr.Read();
						if (rdr.LocalName.ToUpper() != "OBJECT")
						{
							continue;
						}
						rdr.Read();
						ChmTopic top = new ChmTopic();

						while (PalXmlUtil.MoveToNextElement(rdr))
						{
							if (rdr.LocalName.ToLower() == "param")
							{
								// Only Name and Local params are kept; Local gets a leading / to
								// match directory paths.
								String pName = rdr.GetAttribute("name", null);
								String pValue = rdr.GetAttribute("value", null);
								if (pName == "Name")
									top.Title = pValue;
								else if (pName == "Local")
									top.Path = "/" + pValue;
								else
									rdr.Skip();
							}
							rdr.Read();
						}

						// A ul right after the params holds sub-entries, read by readHHc with this
						// entry as parent.
						if ((rdr.LocalName != null) && (rdr.LocalName.ToLower() == "ul"))
						{
							Topic.Children.Add(top);
							top.Parent = Topic;
							readHHc(rdr, top);
						}
						else
						{
							if (rdr.LocalName == null)
								rdr.Read();
							if (rdr.LocalName != null && rdr.LocalName.ToLower() != "li")
								rdr.Read();
							top.Parent = Topic;
							Topic.Children.Add(top);
						}
					}
					if (rdr.LocalName == null)
						rdr.Read();
				}
				rdr.Read();
			}

			return Topic;
		}

		/// <summary>
		/// Reads list items below tree: each text/sitemap OBJECT becomes a ChmTopic from its Name
		/// and Local params, a null tree makes the first one the cached root, and a ul after an
		/// entry's params is read recursively with that entry as parent, after which the method
		/// returns instead of continuing the current list.
		/// </summary>
		void readHHc(XmlTextReader rdr, ChmTopic tree)
		{
			rdr.Read();
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				String name = rdr.LocalName.ToLower();
				if (name == "li")
				{
					rdr.Read();
					ChmTopic temp = null;
					ChmTopic parent_tree = tree;

					if (PalString.EndsWithIgnoreCase(rdr.LocalName, "OBJECT"))
					{
						String type = rdr.GetAttribute("type", null);
						if (!PalString.EndsWithIgnoreCase(type, "text/sitemap"))
						{
							rdr.Read();
							continue;
						}

						rdr.Read();
						parent_tree = temp;
						temp = new ChmTopic();
						if (tree == null)
						{
							Topic = temp;
							tree = temp;
						}
						if (parent_tree == null)
						{
							parent_tree = tree;
						}

						while (PalXmlUtil.MoveToNextElement(rdr))
						{
							if (rdr.LocalName.ToLower() == "param")
							{
								String pName = rdr.GetAttribute("name", null);
								String pValue = rdr.GetAttribute("value", null);
								if (pName == "Name")
									temp.Title = pValue;
								else if (pName == "Local")
									temp.Path = "/" + pValue;
								else
									rdr.Skip();
							}
							else
							{
								rdr.Skip();
							}

							if (rdr.LocalName == null)
								rdr.Read();

							if ((rdr.LocalName != null) && (rdr.LocalName.ToLower() == "ul"))
							{
								parent_tree.Children.Add(temp);
								readHHc(rdr, temp);
								return;
							}
							else if ((rdr.LocalName != null) && (rdr.LocalName.ToLower() != "li"))
								rdr.Read();
						}

						if (PalString.EqualsIgnoreCase(rdr.LocalName, "ul"))
						{
							parent_tree.Children.Add(temp);
							readHHc(rdr, temp);
							return;
						}

						temp.Parent = tree;
						tree.Children.Add(temp);
					}

					if (rdr.LocalName == null)
						rdr.Skip();
					else if (PalString.EqualsIgnoreCase(rdr.LocalName, "ul"))
					{
						readHHc(rdr, parent_tree);
					}
				}
				else if (name == "ul")
				{
					readHHc(rdr, tree);
				}
				else
				{
					rdr.Skip();
				}

				if (rdr.LocalName == null)
					rdr.Read();
			}
		}


		private ChmTopic BuildTopicsTree(byte[] buf)
		{
			this.pathToTitle = new System.Collections.Hashtable();
			int id = 0;

			ChmTopic root = new ChmTopic();
			root.Title = "<Top>";
			root.Id = id;
			ChmTopic prevParent = root, prevTopic = root;
			TagReader rdr = new TagReader(buf, Encoding.UTF8);
			while (rdr.HasNext())
			{
				HhcTag val = rdr.GetNext();

				if (val.Name == null)
				{
					break;
				}
				if (PalString.EqualsIgnoreCase(val.Name, "ul"))
				{
					if (val.TagLevel > 1)
					{
						prevParent = prevTopic;
					}
				}
				else if (PalString.EqualsIgnoreCase(val.Name, "/ul"))
				{
					if (val.TagLevel == 0)
					{
						if (prevParent.Parent != null)
							prevParent = prevParent.Parent;
						if (prevTopic.Parent != null)
							prevTopic = prevTopic.Parent;
					}
					else
					{
						if (prevParent.Parent != null)
						{
							prevTopic = prevParent;
							prevTopic.level = val.TagLevel;
							prevParent = prevParent.Parent;
						}
					}
				}
				else if (PalString.EqualsIgnoreCase(val.Name, "object"))
				{
					if (PalString.EqualsIgnoreCase((string)(val.Elements["type"]), "text/sitemap"))
					{
						prevTopic = new ChmTopic();
						prevTopic.Id = id++;
						prevTopic.Parent = prevParent;
						prevTopic.level = val.TagLevel;

						val = rdr.GetNext();
						// <param name=Name value="Title"> and <param name=Local value="filename.htm#ref">
						while (val != null && !PalString.EqualsIgnoreCase(val.Name, "/object"))
						{
							if (PalString.EqualsIgnoreCase(val.Name, "param"))
							{
								string name = (string)(val.Elements["name"]);
								string value = (string)(val.Elements["value"]);
								if (name != null)
								{
									if (PalString.EqualsIgnoreCase(name, "Name"))
									{
										prevTopic.Title = value;
									}
									else if (PalString.EqualsIgnoreCase(name, "Local"))
									{
										// fix up the path if it begins with "./"
										if (value != null && value.StartsWith("./"))
										{
											value = value.Substring(2);
										}
										prevTopic.Path = "/" + value;
									}
								}
							}
							val = rdr.GetNext();
						}

						prevParent.Children.Add(prevTopic);
						if (!string.IsNullOrEmpty(prevTopic.Path))
						{
							this.pathToTitle[prevTopic.Path.ToLower()] = prevTopic.Title;
						}
					}
				}
			}
			root.Id = id;
			return root;
		}

	}




}
