/*
 * Compares the first half-plus-one bytes of a buffer held by an InnerSmartComparator2 with the int
 * buffer of its Comparator1. Any mismatch is recorded in an InnerVerificationSupervisor, and the
 * compared bytes are returned as ints.
 */
using System;
namespace Aspose.Cells.Converter
{
	class InnerSmartComparator3
	{

		// 保存InnerSmartComparator2实例
		private InnerSmartComparator2 mComparator2;

		// 构造函数，用于初始化InnerSmartComparator2实例
		internal InnerSmartComparator3(InnerSmartComparator2 comparator2)
		{
			mComparator2 = comparator2;
		}

		// 执行比较操作，验证并更新数据
		internal int[] PerformComparison2(uint dummyParam1, uint dummyParam2, InnerVerificationSupervisor verificationSupervisor)
		{
			int[] result = new int[mComparator2.Buffer2Stream.Length];
			// This value is overwritten by the first byte when the loop below runs.
			result[0] = (int)dummyParam1 + (int)dummyParam2;
			
			if (mComparator2.Buffer2Stream.Length > 0 && mComparator2.Buffer2Stream.CanRead)
			{

				// For a 10-byte buffer mid is 6, so bytes 0 to 5 are compared and copied and the
				// rest of result stays 0.
				int mid = (int)mComparator2.Buffer2Stream.Length / 2 + 1;
				var byteArray = mComparator2.Buffer2Stream.ToArray();

				for (int x = 0; x < mid; x++)
				{

					// The byte cast compares each byte with only the low 8 bits of the matching
					// int.
					if (byteArray[x] != (byte)mComparator2.Comparator1.Buffer1Int[x])
					{
						verificationSupervisor.SignatureInvalidFlag = 150;
					}
					result[x] = byteArray[x];

				}

				verificationSupervisor.MethodCalledFlag2 = false;
			}

			return result;
		}

		// 获取和设置Comparator2属性的访问器
		internal InnerSmartComparator2 Comparator2
		{
			get { return mComparator2; }
			set { mComparator2 = value; }
		}
	}
}
