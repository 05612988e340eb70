/*
 * Declares a key size enum and cipher enums for algorithm, direction, error and mode, with each
 * cipher enum ending in a member fixed at int.MaxValue.
 */
using System.Resources;
namespace Aspose.Cells.Encryption
{
	internal enum KeySize
	{
		Bits128,
		Bits192,
		Bits256
	}
	/// <summary>
	/// The FORCE_EQUAL_SIZE member sits at int.MaxValue, the largest value of the int base type,
	/// while the other members run from 0. The same pattern repeats in the three enums below.
	/// </summary>
	internal enum rtlCipherAlgorithm
	{
		rtl_Cipher_AlgorithmBF,
		rtl_Cipher_AlgorithmARCFOUR,
		rtl_Cipher_AlgorithmInvalid,
		rtl_Cipher_Algorithm_FORCE_EQUAL_SIZE = int.MaxValue
	};
	internal enum rtlCipherDirection
	{
		rtl_Cipher_DirectionBoth,
		rtl_Cipher_DirectionDecode,
		rtl_Cipher_DirectionEncode,
		rtl_Cipher_DirectionInvalid,
		rtl_Cipher_Direction_FORCE_EQUAL_SIZE = int.MaxValue
	};
	internal enum rtlCipherError
	{
		rtl_Cipher_E_None,
		rtl_Cipher_E_Argument,
		rtl_Cipher_E_Algorithm,
		rtl_Cipher_E_Direction,
		rtl_Cipher_E_Mode,
		rtl_Cipher_E_BufferSize,
		rtl_Cipher_E_Memory,
		rtl_Cipher_E_Unknown,
		rtl_Cipher_E_FORCE_EQUAL_SIZE = int.MaxValue
	};
	internal enum rtlCipherMode
	{
		rtl_Cipher_ModeECB,
		rtl_Cipher_ModeCBC,
		rtl_Cipher_ModeStream,
		rtl_Cipher_ModeInvalid,
		rtl_Cipher_Mode_FORCE_EQUAL_SIZE = int.MaxValue
	};
}
