/*
 * Builds and drives a chain of CipherEntry levels. CreateContext makes one entry per source pair
 * and computes the chain's total capacity. Normalize checks the position against that capacity and
 * rebuilds levels below the last one with room left. Encrypt uses the last entry to process a
 * message and packs the result into a PackageManifest. Verify walks a manifest through its headers
 * with MerkleTreeBuilder until it reaches the message. CommitState and Encrypt both call Normalize
 * and then Advance under a lock on the chain object.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;

internal static class CipherEngine2
{
    public static CipherChain CreateContext(EncryptionSource source)
    {
        // With zero pairs, entries[0] below throws, because the do-while runs its body once before
        // checking.
        int i = 0;
        CipherEntry[] entries = new CipherEntry[source.bmef()];
        byte[] seed = RandomSource3.FillBytes(source.bymx(), source.bmef(0).GetSource().bthv());
        byte[] identifier = RandomSource3.FillBytes(source.bymx(), 16);
        byte[] empty = new byte[0];
        EncodedDataBlock[] links = new EncodedDataBlock[source.bmef() - 1];
        long totalLength = 1L;
        do
        {
            SourceTargetPair pair = source.bmef(i);
            // Only the first level gets index 0, the 16-byte identifier and the seed; every later
            // level starts at -1 with empty arrays and the true flag.
            if (i == 0)
            {
                entries[i] = new CipherEntry(pair.GetSource(), pair.GetTarget(), 0, identifier, 1 << pair.GetSource().btht(), seed, false);
            }
            else
            {
                entries[i] = new CipherEntry(pair.GetSource(), pair.GetTarget(), -1, empty, 1 << pair.GetSource().btht(), empty, true);
            }
            // totalLength ends as the product of every level's capacity 1 << btht(); levels with
            // 10 and 5 give 1 << 15 = 32768.
            totalLength <<= pair.GetSource().btht();
            i++;
        }
        while (i < entries.Length);
        // Shifts can push the single set bit out of the 64-bit value, as two shifts of 32 do; the
        // product then reads 0 and is replaced by long.MaxValue.
        if (totalLength == 0L)
        {
            totalLength = long.MaxValue;
        }
        return new CipherChain(source.bmef(), new List<CipherEntry>(entries), new List<EncodedDataBlock>(links), 0L, totalLength);
    }

    public static void CommitState(CipherChain chain)
    {
        lock (chain)
        {
            Normalize(chain);
            chain.Advance();
            chain.GetEntries()[chain.GetBlockCount() - 1].bylm();
        }
    }

    public static void Normalize(CipherChain chain)
    {
        lock (chain)
        {
            // A position at or past the capacity computed in CreateContext ends the chain and
            // gives the unrecoverable message; the K suffix marks a slice.
            if (chain.GetPosition() >= chain.GetTotalLength())
            {
                throw new Exception("Failed to generate key, resourceLimitExceeded" + (chain.IsSlice() ? "K" : "") + ", unrecoverable");
            }
            int count = chain.GetBlockCount();
            int level = count;
            IList<CipherEntry> entries = chain.GetEntries();
            // Walks up from the last level while each level's byll() has reached its capacity. The
            // first level still below capacity stops the walk; if every level is full, the error
            // is reported as recoverable.
            while (entries[level - 1].byll() == 1 << entries[level - 1].bylp().btht())
            {
                if (--level == 0)
                {
                    throw new Exception("Failed to generate key, resourceLimitExceeded" + (chain.IsSlice() ? "K" : "") + ", recoverable");
                }
            }
            // Every level after the one that stopped the walk is rebuilt in increasing index
            // order. With 3 levels where only level 2 is full, level stays 2 and ReencryptEntry(2)
            // runs once.
            while (level < count)
            {
                chain.ReencryptEntry(level++);
            }
        }
    }

    public static PackageManifest Encrypt(CipherChain chain, byte[] message)
    {
        int count = chain.GetBlockCount();
        KeyPair[] pairs;
        Decryptor decryptor;
        IList<CipherEntry> entries;
        IList<EncodedDataBlock> links;
        CipherEntry nextEntry;
        // Normalizing, pairing each link with the next level's bylv() and Advance all happen under
        // one lock; the message is processed after the lock is released.
        lock (chain)
        {
            Normalize(chain);
            entries = chain.GetEntries();
            links = chain.GetLinks();
            nextEntry = chain.GetEntries()[count - 1];
            int i = 0;
            pairs = new KeyPair[count - 1];
            while (i < count - 1)
            {
                pairs[i] = new KeyPair(links[i], entries[i + 1].bylv());
                i++;
            }
            chain.Advance();
        }
        // nextEntry is the last level; its decryptor takes the collected pairs and then the whole
        // message.
        decryptor = nextEntry.anll().bgtf(pairs);
        decryptor.lrl(message, 0, message.Length);
        return BuildResult(count, decryptor);
    }

    public static PackageManifest BuildResult(int count, Decryptor decryptor)
    {
        return new PackageManifest(count - 1, decryptor.bgtm(), MerkleTreeBuilder.CreateTreeRoot(decryptor));
    }

    public static bool Verify(ChainSegment segment, PackageManifest manifest, byte[] message)
    {
        int size = manifest.Size();
        bool result;
        // A manifest of size n must match a segment with n + 1 entries; otherwise verification
        // fails without checking anything else.
        if (size + 1 != segment.GetCount())
        {
            result = false;
        }
        else
        {
            EncodedDataBlock[] blocks = new EncodedDataBlock[size + 1];
            EncryptionHeader2[] headers = new EncryptionHeader2[size];
            for (int i = 0; i < size; i++)
            {
                blocks[i] = manifest.GetEntriesInternal()[i].GetFirstCopy();
                headers[i] = manifest.GetEntriesInternal()[i].GetSecond();
            }
            blocks[size] = manifest.GetTrailer();
            EncryptionHeader2 header = segment.GetPayload();
            // Each step checks a block against the current header and the next header's
            // fingerprint, then moves on to that next header, so a break anywhere in the sequence
            // returns false.
            for (int j = 0; j < size; j++)
            {
                EncodedDataBlock block = blocks[j];
                byte[] fingerprint = headers[j].BuildFingerprint();
                if (!MerkleTreeBuilder.VerifyTreeRoot(header, block, fingerprint))
                {
                    return false;
                }
                try
                {
                    header = headers[j];
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            // The last header reached must validate the trailer block against the message itself.
            result = MerkleTreeBuilder.VerifyTreeRoot(header, blocks[size], message);
        }
        return result;
    }
}
