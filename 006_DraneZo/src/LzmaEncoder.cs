/// <summary>
/// Compresses a byte array with an LZ77-style match finder and range coding. The input is placed
/// after a 7168-byte built-in dictionary so that early bytes can refer back into it, and positions
/// are indexed in hash chains keyed by two consecutive bytes. Each position becomes either a match
/// or a literal. A match is written as a length symbol that also carries the digit count of its
/// distance, then further length pairs, then base-8 distance digits. Literals can become symbols
/// meaning "same byte as 2, 4 or 6 back". Every decision is driven by the encoders' prices, and
/// each Get...Price method mirrors its encode method.
/// </summary>
internal sealed class LzmaEncoder {
    private BitTreeEncoder distanceEncoder;
    private BitTreeEncoder lengthEncoder;
    private BitTreeEncoder literalEncoder;
    private EncoderOptions options;
    /// <summary>
    /// Heads of 65536 chains, one for each two-byte value; each chain runs from the newest position
    /// to the oldest.
    /// </summary>
    private LzmaEncoder.HashNode[] hashChains;
    /// <summary>
    /// Positions 0 to 7167 hold the preset dictionary, and the input starts at 7168.
    /// </summary>
    private byte[] window;
    private int inputLength;
    /// <summary>
    /// Upper bound on the raw distance to a chain candidate; older candidates are cut from the
    /// chain.
    /// </summary>
    private int maxDistance;
    public LzmaEncoder(int maxDistance) {
        this.maxDistance = maxDistance;
    }
    public byte[] Encode(byte[] data) {
        RangeEncoder encoder = new RangeEncoder();
        try {
            encoder.Initialize(false);
            inputLength = data.Length;
            options = new EncoderOptions(inputLength);
            distanceEncoder = new BitTreeEncoder(encoder, 8);
            lengthEncoder = new BitTreeEncoder(encoder, 8);
            literalEncoder = new BitTreeEncoder(encoder, options.LiteralAlphabetSize);
            // The input is copied after the 7168-byte prefix that InitializeDictionary fills.
            window = new byte[7168 + inputLength];
            System.Buffer.BlockCopy((System.Array)data, 0, (System.Array)window, 7168, inputLength);
            EncodeAll(encoder);
            encoder.Flush();
            return encoder.ToArray();
        } finally {
            ((System.IDisposable)encoder).Dispose();
        }
    }
    private void EncodeAll(RangeEncoder encoder) {
        InitializeDictionary();
        // Header: the input length as a 24-bit field, written before any symbol.
        encoder.WriteBits(inputLength, 24);
        int start, position;
        int[] distance;
        int length, step;
        byte current;
        int digits;
        int end = inputLength + 7168;
        distance = new int[1];
        position = 7168;
        while (position < end) {
            start = position;
            // FindBestMatch indexes the current position itself, and the loop below indexes the
            // other positions a match covers, so every position is inserted exactly once.
            length = FindBestMatch(position++, distance);
            if (length > 0) {
                // The length symbol goes first because it carries the digit count, and the
                // distance digits follow.
                digits = GetDistanceDigits(distance[0]);
                EncodeLength(length, distance[0], digits);
                EncodeDistance(distance[0], digits);
                for (step = 1; step < length; step++) {
                    InsertHash(position++);
                }
            } else {
                current = window[start];
                // Literal fallback: a byte equal to the one 2, 4 or 6 positions back, checked in
                // that order, is sent as a single repeat symbol; any other byte goes out as its
                // value 0 to 255.
                if (start >= 2 && current == window[start - 2]) {
                    literalEncoder.Encode(options.RepeatAt2Symbol);
                } else if (start >= 4 && current == window[start - 4]) {
                    literalEncoder.Encode(options.RepeatAt4Symbol);
                } else if (start >= 6 && current == window[start - 6]) {
                    literalEncoder.Encode(options.RepeatAt6Symbol);
                } else {
                    literalEncoder.Encode(window[start] & 255);
                }
            }
        }
    }
    private void InitializeDictionary() {
        // Chains are recreated on every encode. The prefix starts with 32 × 96 pairs (high 0 to
        // 31, low 0 to 95) filling 6144 bytes; each of the 256 byte values repeated four times
        // then fills the remaining 1024, ending exactly at 7168.
        hashChains = new LzmaEncoder.HashNode[65536];
        int position = 0;
        for (int high = 0; high < 32; high++) {
            for (int low = 0; low < 96; low++) {
                window[position] = (byte)high;
                InsertHash(position++);
                window[position] = (byte)low;
                InsertHash(position++);
            }
        }
        for (int symbol = 0; position < 7168 && symbol < 256; symbol++) {
            window[position] = (byte)symbol;
            InsertHash(position++);
            window[position] = (byte)symbol;
            InsertHash(position++);
            window[position] = (byte)symbol;
            InsertHash(position++);
            window[position] = (byte)symbol;
            InsertHash(position++);
        }
    }
    /// <summary>
    /// Adds a node for the two-byte pair that ends at position, storing the pair's start (position
    /// - 1) and pushing it at the chain head; position 0 has no pair and is skipped.
    /// </summary>
    private void InsertHash(int position) {
        byte current = window[position];
        if (position > 0) {
            LzmaEncoder.HashNode node = new LzmaEncoder.HashNode();
            byte previous = window[position - 1];
            int hash = (previous & 255) << 8 | current & 255;
            node.position = position - 1;
            node.next = hashChains[hash];
            hashChains[hash] = node;
        }
    }
    /// <summary>
    /// Adds lazy matching on top of FindLongestMatch. It finds the best match at position and
    /// indexes position, then may drop the match (length 0, meaning a literal) or shorten it by one
    /// when prices show that nearby positions code more cheaply. distanceOut receives the distance
    /// in encoded gap form.
    /// </summary>
    private int FindBestMatch(int position, int[] distanceOut) {
        int length, start, nextLength;
        int[] distance = new int[1];
        int[] gain = new int[1];
        int[] averagePrice = new int[1];
        int[] nextAverage;
        start = position;
        length = FindLongestMatch(position, distance, gain, averagePrice);
        int inserted = position;
        position = position + 1;
        InsertHash(inserted);
        // A gain of 0 means no candidate was kept and the length is 0, so the checks below run
        // only for a real match.
        if (gain[0] > 0) {
            int[] nextDistance = new int[1];
            int[] nextGain = new int[1];
            int[] laterAverage;
            int laterLength;
            nextAverage = new int[1];
            nextLength = FindLongestMatch(position, nextDistance, nextGain, nextAverage);
            int literalPrice = literalEncoder.GetPrice(window[start] & 255);
            // The match is dropped when the next position offers at least as much gain and the
            // current per-byte price is above the blended per-byte price of a literal now plus the
            // next match.
            if (nextGain[0] >= gain[0] && averagePrice[0] > (nextAverage[0] * nextLength + literalPrice) / (nextLength + 1)) {
                length = 0;
            } else if (length > 3) {
                // For matches longer than 3, this checks the match right after this one and a
                // match starting one byte earlier. If the earlier one is longer and cheaper per
                // byte, the per-byte costs of the two plans are compared.
                nextLength = FindLongestMatch(start + length, nextDistance, nextGain, nextAverage);
                if (nextLength >= 2) {
                    int digits;
                    int[] laterDistance = new int[1];
                    int[] laterGain = new int[1];
                    laterAverage = new int[1];
                    laterLength = FindLongestMatch(start + length - 1, laterDistance, laterGain, laterAverage);
                    if (laterLength > nextLength && laterAverage[0] < nextAverage[0]) {
                        // Shortening by one keeps the same source start but adds one to the
                        // encoded gap: a gap of 7 with length 5 becomes a gap of 8 with length 4.
                        digits = GetDistanceDigits(distance[0] + 1);
                        int lengthPrice = GetLengthPrice(length - 1, distance[0] + 1, digits);
                        int distancePrice = GetDistancePrice(distance[0] + 1, digits);
                        int shorterCost = lengthPrice + distancePrice + laterAverage[0] * laterLength;
                        int currentCost = averagePrice[0] * length + nextAverage[0] * nextLength;
                        if (currentCost / (length + nextLength) > shorterCost / (length - 1 + laterLength)) {
                            length--;
                            distance[0]++;
                        }
                    }
                }
            }
            // A length-2 match may cost more than literals. If this byte repeats the one two back,
            // the match is weighed against a repeat symbol plus a literal for the next byte. If
            // instead the next byte repeats the byte before this one, it is weighed against a
            // literal now plus a repeat symbol next.
            if (length == 2) {
                if (start >= 2 && window[start] == window[start - 2]) {
                    int repeatPrice = literalEncoder.GetPrice(options.RepeatAt2Symbol);
                    if (averagePrice[0] * 2 > repeatPrice + literalEncoder.GetPrice(window[start + 1] & 255)) {
                        length = 0;
                    }
                } else if (start >= 1 && start + 1 < window.Length && window[start + 1] == window[start - 1]) {
                    int repeatPrice = literalEncoder.GetPrice(options.RepeatAt2Symbol);
                    if (averagePrice[0] * 2 > literalPrice + repeatPrice) {
                        length = 0;
                    }
                }
            }
        }
        distanceOut[0] = distance[0];
        return length;
    }
    /// <summary>
    /// Walks the chain for the two bytes at position, taking at most 256 nodes within maxDistance,
    /// and keeps the candidate with the largest gain, meaning the summed literal price of its bytes
    /// minus the match price. It outputs the encoded distance, the gain and the match price per
    /// byte; all are 0 when nothing beats a gain of 0.
    /// </summary>
    private int FindLongestMatch(int position, int[] distanceOut, int[] gainOut, int[] averagePriceOut) {
        int length, candidate, distance, literalPrice, bestLength;
        LzmaEncoder.HashNode node;
        int[] prefixPrices = new int[33];
        int bestDistance, bestGain, matchPrice, maxLength, limit;
        int remaining = window.Length - position;
        bestLength = 0;
        bestDistance = 0;
        bestGain = 0;
        int pricedCount, hash, chainLength, digits;
        int bestPrice = 0;
        pricedCount = 0;
        if (remaining > 1) {
            hash = (window[position] & 255) << 8 | window[position + 1] & 255;
            LzmaEncoder.HashNode previous = null;
            chainLength = 0;
            for (node = hashChains[hash]; node != null; node = node.next) {
                candidate = node.position;
                distance = position - candidate;
                chainLength++;
                // Chains grow only at the head and positions only increase, so a node past either
                // limit stays past it, and the chain is cut there for good.
                if (chainLength > 256 || distance > maxDistance) {
                    if ((object)hashChains[hash] == (object)node) {
                        hashChains[hash] = null;
                        break;
                    }
                    previous.next = null;
                    break;
                }
                // A match may not reach the current position, so its length is capped at the raw
                // distance and at the bytes remaining.
                maxLength = position - candidate;
                if (remaining < maxLength) {
                    maxLength = remaining;
                }
                if (maxLength >= 2) {
                    // The hash key is exactly the two bytes, so the first two always match and
                    // comparison starts at offset 2.
                    candidate += 2;
                    length = 2;
                    for (; length < maxLength && window[candidate] == window[position + length]; candidate++, length++) {
                    }
                    if (length >= 2) {
                        // Converts the distance to the encoded gap, which is raw distance minus
                        // length plus one: position 100, candidate 90 and length 4 give 7.
                        distance = distance - length + 1;
                        if (distance <= options.MaxMatchDistance) {
                            // Length-2 matches are allowed only at gaps below 512, in line with
                            // EncodeLength, which subtracts 3 from lengths at gaps of 512 or more.
                            if (length != 2 || distance < 512) {
                                // Pre-filter: only candidates that are longer, no farther, or
                                // nearly as long and within 8 or 16 times the best distance are
                                // priced.
                                if (length > bestLength || distance <= bestDistance || length > bestLength - 2 && (distance <= bestDistance << 3 || length >= bestLength && distance <= bestDistance << 4)) {
                                    literalPrice = 0;
                                    int gain;
                                    // prefixPrices[k] is the summed literal price of the first k
                                    // bytes at position. It is filled lazily up to 32 entries and
                                    // reused for later candidates.
                                    if (length > pricedCount) {
                                        limit = length;
                                        if (limit > 32) {
                                            limit = 32;
                                        }
                                        candidate = pricedCount;
                                        for (; candidate < limit; candidate++) {
                                            byte symbol = window[position + candidate];
                                            prefixPrices[candidate + 1] = prefixPrices[candidate] + literalEncoder.GetPrice(symbol & 255);
                                        }
                                        pricedCount = limit;
                                        if (length > 32) {
                                            literalPrice = prefixPrices[32];
                                            // Beyond 32 bytes the price is extrapolated at the
                                            // average of the first 32: a price of 640 for 32 bytes
                                            // and a length of 40 give 640 + 20 × 8 = 800.
                                            literalPrice += literalPrice / 32 * (length - 32);
                                        } else {
                                            literalPrice = prefixPrices[length];
                                        }
                                    } else {
                                        literalPrice = prefixPrices[length];
                                    }
                                    if (literalPrice > bestGain) {
                                        digits = GetDistanceDigits(distance);
                                        matchPrice = GetLengthPrice(length, distance, digits);
                                        // Early cut: digits << 16 stands in for the exact distance
                                        // price, so GetDistancePrice runs only for candidates that
                                        // can still win.
                                        if (literalPrice - matchPrice - (digits << 16) > bestGain) {
                                            matchPrice += GetDistancePrice(distance, digits);
                                            gain = literalPrice - matchPrice;
                                            if (gain > bestGain) {
                                                bestGain = gain;
                                                bestLength = length;
                                                bestDistance = distance;
                                                bestPrice = matchPrice;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                previous = node;
            }
        }
        averagePriceOut[0] = bestLength > 0 ? bestPrice / bestLength : 0;
        distanceOut[0] = bestDistance;
        gainOut[0] = bestGain;
        return bestLength;
    }
    /// <summary>
    /// Counts the base-8 digits needed for distance - 1, with a minimum of one: the bit count from
    /// Bits.BitLength is rounded up to groups of 3, so a 4-bit value needs 2 digits.
    /// </summary>
    private static int GetDistanceDigits(int distance) {
        int bits = Bits.BitLength(distance - 1);
        int digits = bits == 0 ? 1 : (bits + 3 - 1) / 3;
        return digits;
    }
    /// <summary>
    /// Subtracts the minimum length (3 at gaps of 512 or more, else 2) and sends the remainder two
    /// bits at a time from the top. The first symbol, at 256 + symbol + (digits - 1) × 8 in the
    /// literal alphabet, holds a more-pairs flag and the top two bits; later pairs go to
    /// lengthEncoder with the same flag. For example, length 7 at a short gap leaves 5 (0101), sent
    /// as 5 (flag, 01) and then 1 (no flag, 01).
    /// </summary>
    private void EncodeLength(int length, int distance, int digits) {
        if (distance >= 512) {
            length -= 3;
        } else {
            length -= 2;
        }
        int bitCount = Bits.BitLength(length);
        // top becomes the smallest even bit count, at least 2, that covers the value.
        int top = 2;
        for (; top < bitCount; top += 2) {
        }
        int mask = 1 << top - 1;
        int symbol = bitCount > 2 ? 2 : 0;
        if ((length & mask) != 0) {
            symbol |= 1;
        }
        mask >>= 1;
        symbol <<= 1;
        if ((length & mask) != 0) {
            symbol |= 1;
        }
        mask >>= 1;
        literalEncoder.Encode(256 + symbol + (digits - 1) * 8);
        top = bitCount - 2;
        for (; top >= 1; top -= 2) {
            symbol = top > 2 ? 2 : 0;
            if ((length & mask) != 0) {
                symbol |= 1;
            }
            mask >>= 1;
            symbol <<= 1;
            if ((length & mask) != 0) {
                symbol |= 1;
            }
            mask >>= 1;
            lengthEncoder.Encode(symbol);
        }
    }
    /// <summary>
    /// Must follow EncodeLength step by step so that the price matches what is actually written.
    /// </summary>
    private int GetLengthPrice(int length, int distance, int digits) {
        if (distance >= 512) {
            length -= 3;
        } else {
            length -= 2;
        }
        int bitCount = Bits.BitLength(length);
        int top = 2;
        for (; top < bitCount; top += 2) {
        }
        int mask = 1 << top - 1;
        int symbol = bitCount > 2 ? 2 : 0;
        if ((length & mask) != 0) {
            symbol |= 1;
        }
        mask >>= 1;
        symbol <<= 1;
        if ((length & mask) != 0) {
            symbol |= 1;
        }
        mask >>= 1;
        int price = literalEncoder.GetPrice(256 + symbol + (digits - 1) * 8);
        top = bitCount - 2;
        for (; top >= 1; top -= 2) {
            symbol = top > 2 ? 2 : 0;
            if ((length & mask) != 0) {
                symbol |= 1;
            }
            mask >>= 1;
            symbol <<= 1;
            if ((length & mask) != 0) {
                symbol |= 1;
            }
            mask >>= 1;
            price += lengthEncoder.GetPrice(symbol);
        }
        return price;
    }
    /// <summary>
    /// Writes distance - 1 as base-8 digits, most significant first, with one distanceEncoder
    /// symbol per digit; the digit count comes from GetDistanceDigits.
    /// </summary>
    private void EncodeDistance(int distance, int digits) {
        distance--;
        int mask = 7;
        for (int shift = (digits - 1) * 3; shift >= 0; shift -= 3) {
            distanceEncoder.Encode(distance >> shift & mask);
        }
    }
    /// <summary>
    /// Price counterpart of EncodeDistance, using the same digit order.
    /// </summary>
    private int GetDistancePrice(int distance, int digits) {
        int price = 0;
        distance--;
        int mask = 7;
        for (int shift = (digits - 1) * 3; shift >= 0; shift -= 3) {
            price += distanceEncoder.GetPrice(distance >> shift & mask);
        }
        return price;
    }
    /// <summary>
    /// Chain link holding the start of a two-byte pair and the next older entry with the same pair.
    /// </summary>
    private sealed class HashNode {
        public int position;
        public LzmaEncoder.HashNode next;
    }
}
