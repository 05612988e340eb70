/*
 * Offers an availability check and integer matrix lookup, with or without a size.
 */
using System;

internal interface IMatrixSource {
	bool IsAvailable();
	Int32[][] GetMatrix(zce source, String first, String second, Int32 size);
	Int32[][] GetMatrix(zce source, String first, String second);
}
