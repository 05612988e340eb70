/// <summary>
/// Static helpers that move data between BlockArray elements and flat byte arrays at fixed strides
/// (320, 416 or aqca()), taking loop counts from CryptoParameterSet. They also pack and unpack a
/// per-block table of 256 flags as sorted index lists with cumulative end counts.
/// </summary>
internal static class PackedTableCodec {
	internal static byte[] ReadBlocks(BlockArray blocks, CryptoParameterSet parameters) {
		// The result holds aqcb() - 32 bytes, and block i is given offset i * 320 within it.
		byte[] array = new byte[parameters.aqcb() - 32];
		for (int i = 0; i < parameters.aqbo(); i++) {
			blocks[i].bquk(array, i * 320);
		}
		return array;
	}

	internal static void WriteBlocks(BlockArray blocks, byte[] data, CryptoParameterSet parameters) {
		for (int i = 0; i < parameters.aqbo(); i++) {
			blocks[i].bqul(data, i * 320);
		}
	}

	internal static void WriteDualBlocks(byte[] packed, byte[] firstData, byte[] secondData, BlockArray packedBlocks, BlockArray firstBlocks, BlockArray secondBlocks, CryptoParameterSet parameters) {
		for (int j = 0; j < parameters.aqbp(); j++) {
			firstBlocks[j].bqum(firstData, j * parameters.aqca());
		}
		for (int k = 0; k < parameters.aqbo(); k++) {
			secondBlocks[k].bqum(secondData, k * parameters.aqca());
		}
		for (int l = 0; l < parameters.aqbo(); l++) {
			packedBlocks[l].bqui(packed, l * 416);
		}
	}

	internal static void WriteTriBlocks(BlockArray packedBlocks, BlockArray firstBlocks, BlockArray secondBlocks, byte[] packed, byte[] firstData, byte[] secondData, CryptoParameterSet parameters) {
		for (int j = 0; j < parameters.aqbp(); j++) {
			firstBlocks[j].bqun(firstData, j * parameters.aqca());
		}
		for (int k = 0; k < parameters.aqbo(); k++) {
			secondBlocks[k].bqun(secondData, k * parameters.aqca());
		}
		for (int l = 0; l < parameters.aqbo(); l++) {
			packedBlocks[l].bquj(packed, l * 416);
		}
	}

	internal static void EncodeSymbolTable(byte[] output, BlockArray blocks, BlockArray hints, CryptoParameterSet parameters) {
		int offset = parameters.aqbw();
		for (int j = 0; j < parameters.aqbp(); j++) {
			blocks[j].bquo(output, offset);
			offset += parameters.aqby();
		}
		// Zero the index list area (aqbv() bytes) followed by one count byte per block.
		for (int k = 0; k < parameters.aqbv() + parameters.aqbo(); k++) {
			output[offset + k] = 0;
		}
		// Indices from all blocks share one list, and each count byte stores the running end.
		// Example: block 0 flags 3 and 7, block 1 flags 5, giving list [3,7,5] and counts [2,3].
		int count = 0;
		for (int l = 0; l < parameters.aqbo(); l++) {
			for (int m = 0; m < 256; m++) {
				if (hints[l].bquh[m] != 0) {
					output[offset + count++] = (byte)m;
				}
			}
			output[offset + parameters.aqbv() + l] = (byte)count;
		}
	}

	internal static bool DecodeSymbolTable(BlockArray blocks, BlockArray hints, byte[] input, CryptoParameterSet parameters) {
		int offset = parameters.aqbw();
		for (int j = 0; j < parameters.aqbp(); j++) {
			blocks[j].bqup(input, offset);
			offset += parameters.aqby();
		}
		int previous = 0;
		for (int k = 0; k < parameters.aqbo(); k++) {
			for (int l = 0; l < 256; l++) {
				// Each flag set is cleared first, so a false return can leave earlier sets filled
				// and later ones partly cleared.
				hints[k].bquh[l] = 0;
			}
			int current = input[offset + parameters.aqbv() + k];
			// Counts must never decrease and must stay within the list size aqbv().
			if (current < previous || current > parameters.aqbv()) {
				return false;
			}
			for (int m = previous; m < current; m++) {
				// Indices must strictly rise within a block; the first index of each block is not
				// compared with the previous block's last, e.g. list [3,7,5] with counts [2,3]
				// passes while [7,3] in one block fails.
				if (m > previous && input[offset + m] <= input[offset + m - 1]) {
					return false;
				}
				hints[k].bquh[input[offset + m]] = 1;
			}
			previous = current;
		}
		// List bytes past the last count must be zero.
		for (int n = previous; n < parameters.aqbv(); n++) {
			if (input[offset + n] != 0) {
				return false;
			}
		}
		return true;
	}
}
