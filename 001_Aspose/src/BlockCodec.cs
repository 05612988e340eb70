/// <summary>
/// Packs arrays of cipher blocks into byte arrays and back, using counts and strides taken from a
/// BlockLayout. Each Write or Serialize method has a Read or Deserialize counterpart that uses the
/// same offsets, so both sides must be given the same layout. The header pair stores btap() headers
/// at btaw(), followed by a value list and a table of end positions.
/// </summary>
internal sealed class BlockCodec
{
	public BlockCodec()
	{
	}

	internal static byte[] SerializeBlocks(CipherBlockArray c, BlockLayout e)
	{
		// Block i goes at i * 320, so block 2 starts at byte 640. The buffer length comes from
		// btbb() minus 32, not from the block count.
		byte[] numArray = new byte[e.btbb() - 32];
		for (int i = 0; i < e.btao(); i++)
		{
			c[i].atys(numArray, i * 320);
		}
		return numArray;
	}

	internal static void DeserializeBlocks(CipherBlockArray c, byte[] e, BlockLayout g)
	{
		for (int i = 0; i < g.btao(); i++)
		{
			c[i].atyt(e, i * 320);
		}
	}

	internal static void WriteBlockData(byte[] c, byte[] e, byte[] g, CipherBlockArray i, CipherBlockArray o, CipherBlockArray v, BlockLayout x)
	{
		for (int j = 0; j < x.btap(); j++)
		{
			o[j].atyu(e, j * x.btba());
		}
		for (int k = 0; k < x.btao(); k++)
		{
			v[k].atyu(g, k * x.btba());
		}
		for (int l = 0; l < x.btao(); l++)
		{
			i[l].atyq(c, l * 416);
		}
	}

	/// <summary>
	/// Takes the same roles as WriteBlockData with the array and byte groups swapped: e reads from
	/// o, g reads from v, and c reads from i at a 416-byte stride.
	/// </summary>
	internal static void ReadBlockData(CipherBlockArray c, CipherBlockArray e, CipherBlockArray g, byte[] i, byte[] o, byte[] v, BlockLayout x)
	{
		for (int j = 0; j < x.btap(); j++)
		{
			e[j].atyv(o, j * x.btba());
		}
		for (int k = 0; k < x.btao(); k++)
		{
			g[k].atyv(v, k * x.btba());
		}
		for (int l = 0; l < x.btao(); l++)
		{
			c[l].atyr(i, l * 416);
		}
	}

	internal static void WriteBlockHeaders(byte[] c, CipherBlockArray e, CipherBlockArray g, BlockLayout i)
	{
		int num = i.btaw();
		for (int j = 0; j < i.btap(); j++)
		{
			e[j].atyw(c, num);
			num += i.btay();
		}
		// The value list and end table are zeroed first so that unused list slots stay 0, which
		// ReadBlockHeaders requires.
		for (int k = 0; k < i.btav() + i.btao(); k++)
		{
			c[num + k] = 0;
		}
		int num1 = 0;
		// num1 runs across all blocks. Flags at 3 and 7 in block 0 and at 2 in block 1 give the
		// list 3, 7, 2 and the end table 2, 3. Values rise within each block because m counts up.
		for (int l = 0; l < i.btao(); l++)
		{
			for (int m = 0; m < 256; m++)
			{
				if (g[l].atyp[m] != 0)
				{
					c[num + num1] = (byte)m;
					num1++;
				}
			}
			c[num + i.btav() + l] = (byte)num1;
		}
	}

	internal static bool ReadBlockHeaders(CipherBlockArray c, CipherBlockArray e, byte[] g, BlockLayout i)
	{
		int num = i.btaw();
		for (int j = 0; j < i.btap(); j++)
		{
			int start = num;
			num += i.btay();
			c[j].atyq(ArrayCopier.acrq(g, start, num));
		}
		int num1 = 0;
		for (int k = 0; k < i.btao(); k++)
		{
			for (int l = 0; l < 256; l++)
			{
				e[k].atyp[l] = 0;
			}
			// Each end must be at least the previous end and at most btav(), and the values inside
			// a block must strictly rise. On a false return, the flags set for earlier blocks
			// remain.
			int num2 = g[num + i.btav() + k];
			if (num2 < num1 || num2 > i.btav())
			{
				return false;
			}
			for (int m = num1; m < num2; m++)
			{
				if (m > num1 && g[num + m] <= g[num + m - 1])
				{
					return false;
				}
				e[k].atyp[g[num + m]] = 1;
			}
			num1 = num2;
		}
		// Every list slot after the last end must be zero.
		for (int n = num1; n < i.btav(); n++)
		{
			if (g[num + n] != 0)
			{
				return false;
			}
		}
		return true;
	}
}
