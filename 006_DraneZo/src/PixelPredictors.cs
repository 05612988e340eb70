/*
 * Provides a table of sixteen prediction functions for packed 32-bit pixels. Each function takes
 * the pixel to the left, the row above and the current index into that row. Entries 0 to 13 return
 * a constant, one neighbour, a blend of neighbours, a select between top and left, or one of two
 * per-channel clamped gradients, and entries 14 and 15 repeat the constant. Averaging handles all
 * four bytes in one integer operation, while the clamp and select modes split each pixel into four
 * 8-bit channels and then recombine them.
 */
using System;

internal static class PixelPredictors {

    /// <summary>
    /// The table index selects the mode. Modes that read top[index - 1] or top[index + 1] do no
    /// bounds checks, so callers must pass an index that has neighbours on both sides.
    /// </summary>
    public static readonly ArrayCallback[] Predictors = new ArrayCallback[] { new ArrayCallback(PixelPredictors.PredictBlack), new ArrayCallback(PixelPredictors.PredictLeft), new ArrayCallback(PixelPredictors.PredictTop), new ArrayCallback(PixelPredictors.PredictTopRight), new ArrayCallback(PixelPredictors.PredictTopLeft), new ArrayCallback(PixelPredictors.PredictAverageLeftTopRightTop), new ArrayCallback(PixelPredictors.PredictAverageLeftTopLeft), new ArrayCallback(PixelPredictors.PredictAverageLeftTop), new ArrayCallback(PixelPredictors.PredictAverageTopLeftTop), new ArrayCallback(PixelPredictors.PredictAverageTopTopRight), new ArrayCallback(PixelPredictors.PredictAverage4), new ArrayCallback(PixelPredictors.PredictSelect), new ArrayCallback(PixelPredictors.PredictClampFull), new ArrayCallback(PixelPredictors.PredictClampHalf), new ArrayCallback(PixelPredictors.PredictBlack), new ArrayCallback(PixelPredictors.PredictBlack) };

    private static int ClampedAddSubtract(int first, int second, int third) {
        // Gradient a + b - c for one channel, clipped to 0..255: 200 + 100 - 50 = 250 is kept, and
        // 200 + 100 - 0 = 300 becomes 255.
        return Clip255(first + second - third);
    }

    private static int ClampedAddSubtractHalf(int first, int second) {
        // Moves a half the distance away from b, then clips: a=100, b=40 gives 130, and a=10,
        // b=100 gives 10 - 45 = -35, which becomes 0.
        return Clip255(first + (first - second) / 2);
    }

    private static int Average2(int first, int second) {
        // Per-byte floor average with no carry between bytes. The 0xFE mask clears each byte's low
        // bit before the shift, so nothing leaks into the neighbouring byte. For bytes 3 and 6: (5
        // & 0xFE) >> 1 = 2, plus 3 & 6 = 2, gives 4.
        return (int) (((first ^ second) & 0xFEFEFEFEL) >> 1) + (first & second);
    }

    private static int Average3(int first, int second, int third) {
        // Gives second half the weight and the other two a quarter each, rounding down at each
        // step.
        return Average2(Average2(first, third), second);
    }

    private static int Average4(int first, int second, int third, int fourth) {
        return Average2(Average2(first, second), Average2(third, fourth));
    }

    private static int ClampAddSubtractFull(int first, int second, int third) {
        // Widening to long and masking keeps the value unsigned, so shifting right by 24 yields
        // the top byte 0..255 without sign extension.
        long num = ((long) first) & 0xFFFFFFFF;
        long num2 = ((long) second) & 0xFFFFFFFF;
        long num3 = ((long) third) & 0xFFFFFFFF;
        int num4 = ClampedAddSubtract((int) (num >> 24), (int) (num2 >> 24), (int) (num3 >> 24));
        int num5 = ClampedAddSubtract((int) (num >> 0x10) & 0xFF, (int) (num2 >> 0x10) & 0xFF, (int) (num3 >> 0x10) & 0xFF);
        int num6 = ClampedAddSubtract((int) (num >> 8) & 0xFF, (int) (num2 >> 8) & 0xFF, (int) (num3 >> 8) & 0xFF);
        int num7 = ClampedAddSubtract((int) num & 0xFF, (int) num2 & 0xFF, (int) num3 & 0xFF);
        // Each channel result is already in 0..255, so the OR recombines the channels without any
        // overlap.
        return (num4 << 24) | (num5 << 16) | (num6 << 8) | num7;
    }

    private static int ClampAddSubtractHalf(int first, int second, int third) {
        // Averages first and second per channel, then pushes each channel half the distance away
        // from third.
        long num = ((long) Average2(first, second)) & 0xFFFFFFFF;
        long num2 = ((long) third) & 0xFFFFFFFF;
        int num3 = ClampedAddSubtractHalf((int) (num >> 24), (int) (num2 >> 24));
        int num4 = ClampedAddSubtractHalf((int) (num >> 0x10) & 0xFF, (int) (num2 >> 0x10) & 0xFF);
        int num5 = ClampedAddSubtractHalf((int) (num >> 8) & 0xFF, (int) (num2 >> 8) & 0xFF);
        int num6 = ClampedAddSubtractHalf((int) num & 0xFF, (int) num2 & 0xFF);
        return (num3 << 24) | (num4 << 0x10) | (num5 << 8) | num6;
    }

    private static int Clip255(int value)
    {
        // Negative values and values of 256 or more both compare as large unsigned numbers.
        // Inverting and taking the top byte maps 300 (0x12C) to 255 and -35 (0xFFFFFFDD) to 0.
        long num = ((long) value) & 0xFFFFFFFF;
        if (num < 0x00000100)
        {
            return value;
        }
        return (int) (((~num) & 0xFFFFFFFF) >> 24);
    }

    private static int PredictBlack(int left, int[] top, int index)
    {
        // Top byte 0xFF with all other bytes zero; unchecked is needed because the literal exceeds
        // the int range.
        return unchecked((int) 0xFF000000);
    }

    private static int PredictLeft(int left, int[] top, int index)
    {
        return left;
    }

    private static int PredictAverage4(int left, int[] top, int index)
    {
        return Average4(left, top[index - 1], top[index], top[index + 1]);
    }

    private static int PredictSelect(int left, int[] top, int index)
    {
        return Select(top[index], left, top[index - 1]);
    }

    private static int PredictClampFull(int left, int[] top, int index)
    {
        return ClampAddSubtractFull(left, top[index], top[index - 1]);
    }

    private static int PredictClampHalf(int left, int[] top, int index)
    {
        return ClampAddSubtractHalf(left, top[index], top[index - 1]);
    }

    private static int PredictTop(int left, int[] top, int index)
    {
        return top[index];
    }

    private static int PredictTopRight(int left, int[] top, int index)
    {
        return top[index + 1];
    }

    private static int PredictTopLeft(int left, int[] top, int index)
    {
        return top[index - 1];
    }

    private static int PredictAverageLeftTopRightTop(int left, int[] top, int index)
    {
        return Average3(left, top[index], top[index + 1]);
    }

    private static int PredictAverageLeftTopLeft(int left, int[] top, int index)
    {
        return Average2(left, top[index - 1]);
    }

    private static int PredictAverageLeftTop(int left, int[] top, int index)
    {
        return Average2(left, top[index]);
    }

    private static int PredictAverageTopLeftTop(int left, int[] top, int index)
    {
        return Average2(top[index - 1], top[index]);
    }

    private static int PredictAverageTopTopRight(int left, int[] top, int index)
    {
        return Average2(top[index], top[index + 1]);
    }

    private static int Select(int first, int second, int third)
    {
        long num = ((long) first) & 0xFFFFFFFF;
        long num2 = ((long) second) & 0xFFFFFFFF;
        long num3 = ((long) third) & 0xFFFFFFFF;
        // The sum over channels is |left - topLeft| - |top - topLeft|. A sum of 0 or less returns
        // top (first), otherwise left. With top and topLeft both 10 in every channel and left 50,
        // the sum is 160, so left is returned; ties return top.
        return (int) (SelectDistance((int) (num >> 24), (int) (num2 >> 24), (int) (num3 >> 24)) + SelectDistance((int) (num >> 16) & 0xFF, (int) (num2 >> 16) & 0xFF, (int) (num3 >> 16) & 0xFF) + SelectDistance((int) (num >> 8) & 0xFF, (int) (num2 >> 8) & 0xFF, (int) (num3 >> 8) & 0xFF) + SelectDistance((int) num & 0xFF, (int) num2 & 0xFF, (int) num3 & 0xFF) <= 0 ? num : num2);
    }

    private static int SelectDistance(int first, int second, int third) {
        return Math.Abs(second - third) - Math.Abs(first - third);
    }
}
