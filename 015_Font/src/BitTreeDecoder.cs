/*
 * Decodes one symbol per call by walking the HuffmanTree from node 1, reading one bit per step:
 * true follows hvr, false follows hvq. The walk stops at the first node whose hvs is non-negative,
 * and that node's weight is then incremented.
 */
using System;

internal sealed class BitTreeDecoder {
    BitReader reader;

    HuffmanTree tree;

    public BitTreeDecoder(BitReader bitReader, System.Int32 symbolCount) {
        tree = new HuffmanTree(symbolCount);
        reader = bitReader;
    }

    public Int16 DecodeSymbol() {
        Int16 node = 1;
        Int16 symbol;
        do {
            node = reader.ReadBit() ? tree.Nodes[node].hvr : tree.Nodes[node].hvq;
            symbol = tree.Nodes[node].hvs;
        } while (symbol < 0);

        tree.IncrementWeight(node);
        return symbol;
    }
}
