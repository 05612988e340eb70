/// <summary>
/// Converts three-component byte samples into three output bytes per pixel through a shared lookup
/// table: the first component plus the AffinityTable offset gives a base index, and the dtl arrays
/// add contributions from the second and third components, the middle one as a sum shifted right 16
/// bits. Results are written in reverse order. The first overload walks interleaved triplets across
/// all of src; the second reads three separate planes over the region rgcY describes, skipping
/// dstStep minus asqj() source entries per row while dst stays contiguous.
/// </summary>
internal sealed class LookupDecoder : dtl
{
	protected override void Transform(byte[] src, int w, int h, int srcStep, int dstStep, byte[] dst, int dstOffset, int lightPower)
	{
		int num = dstOffset;
		int offset = AffinityTable.getAffinity();
		byte[] table = AffinityTable.getTable();
		int[] array = dtl.aylr;
		int[] array2 = dtl.aylp;
		int[] array3 = dtl.aylq;
		int[] array4 = dtl.aylo;
		for (int i = 0; i < src.Length; i += 3)
		{
			byte b = src[i];
			byte b2 = src[i + 1];
			byte b3 = src[i + 2];
			int num3 = offset + b;
			byte b4 = table[num3 + array[b3]];
			byte b5 = table[num3 + (array2[b2] + array3[b3] >> 16)];
			byte b6 = table[num3 + array4[b2]];
			dst[num++] = b6;
			dst[num++] = b5;
			dst[num++] = b4;
		}
	}

	protected override void Transform(cpp rgcY, byte[][] YrdcScan, int YrdcScanOffset, int Yrdc0Offs, int Yrdc1Offs, int Yrdc2Offs, byte[] dst, int dstOffset, int lightPower, int dstStep)
	{
		int num = dstOffset;
		int num3 = dstStep - rgcY.asqj();
		int num4 = YrdcScanOffset + rgcY.asqn() + rgcY.asqp() * dstStep;
		int offset = AffinityTable.getAffinity();
		byte[] table = AffinityTable.getTable();
		byte[] array = YrdcScan[0];
		byte[] array2 = YrdcScan[1];
		byte[] array3 = YrdcScan[2];
		int[] array4 = dtl.aylr;
		int[] array5 = dtl.aylp;
		int[] array6 = dtl.aylq;
		int[] array7 = dtl.aylo;
		for (int i = 0; i < Yrdc2Offs; i++)
		{
			for (int j = rgcY.asqn(); j < rgcY.asqr(); j++)
			{
				byte b = array[num4];
				byte b2 = array2[num4];
				byte b3 = array3[num4];
				int num5 = offset + b;
				byte b4 = table[num5 + array4[b3]];
				byte b5 = table[num5 + (array5[b2] + array6[b3] >> 16)];
				byte b6 = table[num5 + array7[b2]];
				dst[num++] = b6;
				dst[num++] = b5;
				dst[num++] = b4;
				num4++;
			}
			num4 += num3;
		}
	}
}
