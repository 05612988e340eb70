/*
 * Implements the Keccak-f permutation over a 1600-bit state. The constructor precomputes round
 * constants and rho rotation offsets, and Permute applies the final rounds of the schedule, each
 * running theta, rho, pi, chi and iota in that order. Theta and iota change the state they receive
 * in place, while rho, pi and chi each write into their own scratch state held by the instance, so
 * calls on one instance must not overlap.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class KeccakPermutation {
    /// <summary>
    /// Holds constants only for the rounds chosen in the constructor, keyed by round index.
    /// </summary>
    private readonly Dictionary<int, ulong> roundConstants;
    private readonly int[,] rotationOffsets;
    private readonly KeccakState rhoState;
    private readonly KeccakState piState;
    private readonly KeccakState chiState;

    internal KeccakPermutation(int rounds) {
        roundConstants = new Dictionary<int, ulong>();
        rotationOffsets = new int[5, 5];
        rhoState = new KeccakState();
        piState = new KeccakState();
        chiState = new KeccakState();
        InitRoundConstants(1600, rounds);
        InitRotationOffsets(1600);
    }

    private KeccakState Theta(KeccakState state) {
        ulong[] parity = new ulong[5];
        for (int x = 0; x < 5; x++) {
            parity[x] = state[x, 0] ^ state[x, 1] ^ state[x, 2] ^ state[x, 3] ^ state[x, 4];
        }

        ulong[] mix = new ulong[5];
        for (int x = 0; x < 5; x++) {
            ulong right = parity[(x + 1) % 5];
            // For x = 0 this XORs the parity of column 4 with the parity of column 1 rotated left
            // by one bit; PositiveModulo keeps x - 1 from going negative.
            mix[x] = (parity[CyclicMath.PositiveModulo(x - 1, 5)] ^ ((right << 1) | (right >> 63)));
        }

        for (int x = 0; x < 5; x++) {
            for (int y = 0; y < 5; y++) {
                state[x, y] ^= mix[x];
            }
        }

        return state;
    }

    private KeccakState Rho(KeccakState state) {
        rhoState[0, 0] = state[0, 0];
        for (int x = 0; x < 5; x++) {
            for (int y = 0; y < 5; y++) {
                ulong lane = state[x, y];
                int offset = rotationOffsets[x, y];
                // At offset 0, used by lane [0,0], the right shift is by 64, which C# masks to 0
                // for a ulong, so the lane comes through unchanged.
                rhoState[x, y] = (lane << offset) | (lane >> (0x40 - offset));
            }
        }

        return rhoState;
    }

    private KeccakState Pi(KeccakState state) {
        for (int x = 0; x < 5; x++) {
            for (int y = 0; y < 5; y++) {
                // Lane (x, y) takes the lane at ((x + 3y) mod 5, x); for example [1,0] takes
                // [1,1].
                piState[x, y] = state[(x + (3 * y)) % 5, x];
            }
        }

        return piState;
    }

    private KeccakState Chi(KeccakState state) {
        for (int x = 0; x < 5; x++) {
            for (int y = 0; y < 5; y++) {
                // XOR with ulong.MaxValue is a bitwise NOT, so each lane becomes a ^ (~b & c)
                // using the next two lanes in its row.
                chiState[x, y] = state[x, y] ^ ((state[(x + 1) % 5, y] ^ ulong.MaxValue) & state[(x + 2) % 5, y]);
            }
        }

        return chiState;
    }

    private KeccakState Iota(KeccakState state, ulong constant) {
        state[0, 0] ^= constant;
        return state;
    }

    private KeccakState Round(KeccakState state, int round) {
        state = Theta(state);
        state = Rho(state);
        state = Pi(state);
        state = Chi(state);
        return Iota(state, GetRoundConstant(round));
    }

    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    internal BitVector Permute(int stateBits, int rounds, BitVector input) {
        KeccakState state = new KeccakState(input);
        int laneLog2 = state.LaneWidthLog2;
        // With 64-bit lanes (log2 = 6) this is 24, so rounds = 24 runs rounds 0 to 23 and rounds =
        // 12 runs 12 to 23. The constructor must have been given at least this many rounds, or the
        // dictionary lookup in GetRoundConstant throws KeyNotFoundException.
        int totalRounds = 12 + (2 * laneLog2);
        for (int round = totalRounds - rounds; round <= (totalRounds - 1); round++) {
            state = Round(state, round);
        }

        return state.ExportState();
    }

    private void InitRoundConstants(int stateBits, int rounds) {
        int laneLog2 = KeccakState.ComputeLaneLog2(KeccakState.ComputeLaneWidth(stateBits));
        int firstRound = 12 + (2 * laneLog2) - rounds;
        int lastRound = (12 + (2 * laneLog2)) - 1;
        int firstBit = 7 * firstRound;
        Dictionary<int, bool> bits = new Dictionary<int, bool>();
        // Precomputes every index 7 * round + bit that the loop below reads; for 24 rounds and
        // laneLog2 = 6 that is indexes 0 through 167.
        for (int j = firstBit; j <= (7 * lastRound) + laneLog2; j++) {
            bits[j] = CyclicMath.TestLfsrBit(j);
        }

        ulong constant = 0UL;
        for (int round = firstRound; round <= lastRound; round++) {
            int bit = 0;
            while (bit <= laneLog2) {
                // Bit j of a round lands at position 2^j - 1, that is 0, 1, 3, 7, 15, 31 and 63.
                int position = (1 << bit) - 1;
                bool set = bits[(7 * round) + bit];
                ulong mask = ((ulong)1L) << position;
                // Each of those positions is set or cleared every round and no other bit is ever
                // set, so the value carried over from the previous round never leaks into this
                // one.
                constant = set ? (constant | mask) : (constant & ~mask);
                bit++;
            }

            roundConstants[round] = constant;
        }
    }

    private void InitRotationOffsets(int stateBits) {
        int laneWidth = KeccakState.ComputeLaneWidth(stateBits);
        int x = 1;
        int y = 0;
        // Visits the 24 lanes other than [0,0], starting at [1,0] and moving (x, y) to (y, 2x + 3y
        // mod 5); [0,0] keeps the array default of 0.
        for (int t = 0; t < 0x18; t++) {
            // Triangular numbers mod the lane width: t = 0 gives [1,0] = 1, t = 1 gives [0,2] = 3,
            // t = 2 gives [2,1] = 6.
            rotationOffsets[x, y] = (((t + 1) * (t + 2)) / 2) % laneWidth;
            int nextX = y % 5;
            int nextY = ((2 * x) + (3 * y)) % 5;
            x = nextX;
            y = nextY;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private ulong GetRoundConstant(int round) {
        return roundConstants[round];
    }
}
