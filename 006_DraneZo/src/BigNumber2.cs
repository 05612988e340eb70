/*
 * Holds a non-negative integer in base 2^28, stored low digit first in a fixed 128-slot array,
 * while offset counts implicit zero digits below the stored ones so that shifting by whole digits
 * costs nothing. Values are set with SetFromUInt, SetFromULong, CopyFrom or RaiseToPower, scaled
 * with MultiplyBy, MultiplyByULong and ShiftLeft, and compared through Compare and CompareSum.
 * Divide reduces this to a remainder in place and returns a small quotient, built from Align,
 * SubtractTimes and SubtractBignum. Clamp strips zero top digits, and the comparisons decide by
 * total length first, so they assume the top stored digit is nonzero.
 */
using System;

/// <summary>
/// Класс для представления и выполнения операций с большими целыми числами.
/// </summary>
internal sealed class BigNumber2
{
    // Смещение для младшего разряда
    private int offset = 0;

    // Количество значащих разрядов
    private int usedDigits = 0;

    // Массив разрядов числа (28 бит на разряд)
    private readonly uint[] digits = new uint[128];

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public BigNumber2()
    {
    }

    // Внутренний метод для получения полной длины числа с учётом смещения
    private int GetTotalLength()
    {
        // Counts digits from the true lowest position, so 2^56 stored as one digit with offset 2
        // has length 3.
        return usedDigits + offset;
    }

    /// <summary>
    /// Выполняет целочисленное деление с остатком и возвращает частное.
    /// </summary>
    public uint Divide(BigNumber2 a)
    {
        // A shorter dividend gives quotient 0 and is left unchanged as its own remainder.
        if (GetTotalLength() < a.GetTotalLength())
        {
            return 0;
        }

        // After alignment both numbers share the same offset, so SubtractTimes can use a.offset -
        // offset as a zero index shift.
        Align(a);

        uint quotient = 0u;

        // While this is still longer than a, its top digit is added to the quotient and a times
        // that digit is subtracted, until the lengths match.
        while (GetTotalLength() > a.GetTotalLength())
        {
            quotient += digits[usedDigits - 1];
            SubtractTimes(a, digits[usedDigits - 1]);
        }

        uint currentDigit = digits[usedDigits - 1];
        uint divisorDigit = a.digits[a.usedDigits - 1];

        // Single-digit divisor: the top digit is divided directly, e.g. 17 / 5 gives q = 3 and
        // leaves digit 2.
        if (a.usedDigits == 1)
        {
            uint q = currentDigit / divisorDigit;
            digits[usedDigits - 1] = currentDigit - divisorDigit * q;
            quotient += q;
            Clamp();
            return quotient;
        }

        // Dividing by divisorDigit + 1 keeps the estimate at or below the true quotient digit, so
        // the subtraction below does not take away more than this holds.
        uint qEst = currentDigit / (divisorDigit + 1);
        quotient += qEst;
        SubtractTimes(a, qEst);

        // When this product already exceeds currentDigit, the estimate is returned with no
        // correction loop.
        if (divisorDigit * (qEst + 1) > currentDigit)
        {
            return quotient;
        }

        // Corrects the low estimate one unit at a time by subtracting a while a still fits.
        while (IsLessOrEqual(a, this))
        {
            SubtractBignum(a);
            quotient++;
        }

        return quotient;
    }

    // Выравнивание числа по смещению
    private void Align(BigNumber2 a)
    {
        // Only moves this down; when a.offset is the larger one nothing changes, and the index
        // shift used by the subtractions stays non-negative.
        if (offset > a.offset)
        {
            int shift = offset - a.offset;
            EnsureCapacity(usedDigits + shift);
            // Copies from the top down so no digit is overwritten before it is moved.
            for (int i = usedDigits - 1; i >= 0; i--)
            {
                digits[i + shift] = digits[i];
            }

            for (int i = 0; i < shift; i++)
            {
                digits[i] = 0;
            }

            usedDigits += shift;
            offset -= shift;
        }
    }

    // Проверка переполнения массива разрядов
    private static void EnsureCapacity(int a)
    {
        // The array holds 128 digits; any larger requirement is handed to
        // ThrowHelper2.ThrowInvalidOperation.
        if (a > 128)
        {
            ThrowHelper2.ThrowInvalidOperation(null, null);
        }
    }

    // Удаляет ведущие нули в числе
    private void Clamp()
    {
        while (usedDigits > 0 && digits[usedDigits - 1] == 0)
        {
            usedDigits--;
        }

        // Resetting offset gives zero a single form with total length 0, which Compare relies on.
        if (usedDigits == 0)
        {
            offset = 0;
        }
    }

    // Сброс числа в ноль
    private void Zero()
    {
        // Only used digits are cleared; slots above usedDigits are expected to already be zero.
        for (int i = 0; i < usedDigits; i++)
        {
            digits[i] = 0;
        }

        usedDigits = 0;
        offset = 0;
    }

    // Инициализация числом uint
    internal void SetFromUInt(uint a)
    {
        Zero();
        if (a == 0)
        {
            return;
        }

        EnsureCapacity(2);
        // Splits into the low 28 bits and the top 4 bits, e.g. 0x10000005 becomes digits 5 and 1.
        digits[0] = a & 0xfffffff;
        digits[1] = a >> 28;
        usedDigits = 2;
        Clamp();
    }

    // Инициализация числом ulong
    internal void SetFromULong(ulong a)
    {
        Zero();
        if (a == 0)
        {
            return;
        }

        // Three 28-bit digits cover 84 bits, enough for any 64-bit value; Clamp then drops unused
        // top digits.
        int length = 3;
        EnsureCapacity(length);
        for (int i = 0; i < length; i++)
        {
            digits[i] = (uint)(a & 0xfffffff);
            a >>= 28;
        }

        usedDigits = length;
        Clamp();
    }

    // Копирование значения из другого объекта
    internal void CopyFrom(BigNumber2 a)
    {
        offset = a.offset;
        for (int i = 0; i < a.usedDigits; i++)
        {
            digits[i] = a.digits[i];
        }

        // Zeros the digits left over from a longer previous value so stale data never reappears
        // above usedDigits.
        for (int i = a.usedDigits; i < usedDigits; i++)
        {
            digits[i] = 0;
        }

        usedDigits = a.usedDigits;
    }

    // Вычитание результата умножения a * b
    private void SubtractTimes(BigNumber2 a, uint b)
    {
        // Factors 0, 1 and 2 are done as repeated plain subtraction.
        if (b < 3)
        {
            for (uint i = 0; i < b; i++)
            {
                SubtractBignum(a);
            }

            return;
        }

        uint carry = 0u;
        int shift = a.offset - offset;

        int j = 0;
        for (; j < a.usedDigits; j++)
        {
            ulong product = (ulong)b * a.digits[j];
            ulong sum = (ulong)carry + product;

            // The low 28 bits of b·a[j] plus carry are subtracted; if this wraps below zero, bit
            // 31 of diff becomes set.
            uint diff = digits[j + shift] - (uint)(sum & 0xfffffff);
            digits[j + shift] = diff & 0xfffffff;
            // Next carry is the borrow bit plus the part of the product above 28 bits.
            carry = (uint)((diff >> 31) + (sum >> 28));
        }

        for (int k = a.usedDigits + shift; k < usedDigits; k++)
        {
            // Once the carry is absorbed the higher digits are unchanged, so the method returns
            // early.
            if (carry == 0)
            {
                return;
            }

            uint diff = digits[k] - carry;
            digits[k] = diff & 0xfffffff;
            carry = diff >> 31;
        }

        Clamp();
    }

    // Вычитание чисел (this = this - a)
    private void SubtractBignum(BigNumber2 a)
    {
        Align(a);
        int shift = a.offset - offset;
        uint borrow = 0u;
        int i = 0;

        for (; i < a.usedDigits; i++)
        {
            // Both operands hold 28-bit digits, so any underflow wraps the uint and sets bit 31,
            // which becomes the borrow.
            uint diff = digits[i + shift] - a.digits[i] - borrow;
            digits[i + shift] = diff & 0xfffffff;
            borrow = diff >> 31;
        }

        // Propagates the borrow into higher digits of this; the loop stops only if this is at
        // least a.
        while (borrow != 0)
        {
            uint diff = digits[i + shift] - borrow;
            digits[i + shift] = diff & 0xfffffff;
            borrow = diff >> 31;
            i++;
        }

        Clamp();
    }

    // Static-версии операции сравнения

    internal static bool AreEqual(BigNumber2 a, BigNumber2 b)
    {
        return Compare(a, b) == 0;
    }

    internal static bool IsLessOrEqual(BigNumber2 a, BigNumber2 b)
    {
        return Compare(a, b) <= 0;
    }

    internal static bool IsLess(BigNumber2 a, BigNumber2 b)
    {
        return Compare(a, b) < 0;
    }

    // Получение разряда с учётом смещения
    private uint GetDigitAt(int a)
    {
        // Positions are absolute; anything at or above the total length, or below offset, is an
        // implicit zero.
        if (a >= GetTotalLength())
        {
            return 0;
        }

        if (a < offset)
        {
            return 0;
        }

        return digits[a - offset];
    }

    // Внутреннее сравнение двух объектов (0 - равны, -1 - a < b, 1 - a > b)
    private static int Compare(BigNumber2 a, BigNumber2 b)
    {
        int lenA = a.GetTotalLength();
        int lenB = b.GetTotalLength();

        // Valid because both values are clamped: a longer number has a nonzero digit where the
        // shorter has none.
        if (lenA < lenB) return -1;
        if (lenA > lenB) return 1;

        // Scans down only to the lowest offset, since all positions below that are implicit zeros
        // in both numbers.
        for (int i = lenA - 1; i >= Math.Min(a.offset, b.offset); i--)
        {
            uint digitA = a.GetDigitAt(i);
            uint digitB = b.GetDigitAt(i);

            if (digitA < digitB) return -1;
            if (digitA > digitB) return 1;
        }

        return 0;
    }

    // Сравнение суммы a + b с c (0 - равны, -1 - меньше, 1 - больше)
    internal static int CompareSum(BigNumber2 a, BigNumber2 b, BigNumber2 c)
    {
        // Swaps so a is the longer addend, which the length shortcuts below assume.
        if (a.GetTotalLength() < b.GetTotalLength())
        {
            return CompareSum(b, a, c);
        }

        // a + b has at most lenA + 1 digits, so it cannot reach a c that is longer still.
        if (a.GetTotalLength() + 1 < c.GetTotalLength())
        {
            return -1;
        }

        if (a.GetTotalLength() > c.GetTotalLength())
        {
            return 1;
        }

        // When all of b lies below a's lowest digit, the sum cannot carry past a's length, so a
        // shorter sum is below c.
        if (a.offset >= b.GetTotalLength() && a.GetTotalLength() < c.GetTotalLength())
        {
            return -1;
        }

        uint borrow = 0u;

        int minIndex = Math.Min(Math.Min(a.offset, b.offset), c.offset);

        for (int i = c.GetTotalLength() - 1; i >= minIndex; i--)
        {
            uint digitA = a.GetDigitAt(i);
            uint digitB = b.GetDigitAt(i);
            uint digitC = c.GetDigitAt(i);

            ulong sum = (ulong)digitA + digitB;

            // borrow holds what c still exceeds the sum by at higher positions, in units of the
            // current digit.
            if (sum > (ulong)digitC + borrow)
            {
                return 1;
            }

            borrow = digitC + borrow - (uint)sum;
            // A leftover of 2 or more units cannot be made up by lower digits of a + b, so c is
            // larger.
            if (borrow > 1u)
            {
                return -1;
            }

            // Carries the leftover down one digit, e.g. leftover 1 becomes 2^28 at the next lower
            // position.
            borrow <<= 28;
        }

        return borrow == 0 ? 0 : -1;
    }

    // Операции умножения

    internal void MultiplyByTen()
    {
        MultiplyBy(10);
    }

    internal void MultiplyBy(uint a)
    {
        if (a == 1)
        {
            return;
        }

        if (a == 0)
        {
            Zero();
            return;
        }

        if (usedDigits == 0)
        {
            return;
        }

        ulong carry = 0;
        for (int i = 0; i < usedDigits; i++)
        {
            // a < 2^32 and digit < 2^28, so product plus carry stays within 64 bits.
            ulong product = (ulong)a * digits[i] + carry;
            digits[i] = (uint)(product & 0xfffffff);
            carry = product >> 28;
        }

        // Offset is untouched: multiplication keeps the implicit low zeros; only new top digits
        // are appended.
        while (carry != 0)
        {
            EnsureCapacity(usedDigits + 1);
            digits[usedDigits] = (uint)(carry & 0xfffffff);
            usedDigits++;
            carry >>= 28;
        }
    }

    internal void MultiplyByULong(ulong a)
    {
        if (a == 1)
        {
            return;
        }

        if (a == 0)
        {
            Zero();
            return;
        }

        ulong carry = 0;
        // Splits a into 32-bit halves; the high half weighs 2^32 = 2^28·2^4, hence productHigh <<
        // 4 in the carry, which is counted in units of 2^28.
        ulong lowPart = a & 0xffffffffu;
        ulong highPart = a >> 32;

        for (int i = 0; i < usedDigits; i++)
        {
            ulong productLow = lowPart * digits[i];
            ulong productHigh = highPart * digits[i];

            ulong total = (carry & 0xfffffff) + productLow;
            digits[i] = (uint)(total & 0xfffffff);
            carry = (carry >> 28) + (total >> 28) + (productHigh << 4);
        }

        while (carry != 0)
        {
            EnsureCapacity(usedDigits + 1);
            digits[usedDigits] = (uint)(carry & 0xfffffff);
            usedDigits++;
            carry >>= 28;
        }
    }

    // Операции со смещением и возведением в степень

    internal void ShiftLeft(int a)
    {
        if (usedDigits == 0)
        {
            return;
        }

        // Whole digits go into offset; only the remaining 0–27 bits move stored digits, e.g. 60
        // bits gives offset + 2 and a 4-bit shift.
        offset += a / 28;
        int shift = a % 28;
        // Reserves room for one extra top digit that the bit shift may produce.
        EnsureCapacity(usedDigits + 1);
        ShiftDigitsLeft(shift);
    }

    private void ShiftDigitsLeft(int a)
    {
        uint carry = 0;
        for (int i = 0; i < usedDigits; i++)
        {
            // Captures the bits that move past 28 before this digit is rewritten.
            uint tempCarry = digits[i] >> (28 - a);
            digits[i] = ((digits[i] << a) + carry) & 0xfffffff;
            carry = tempCarry;
        }

        if (carry != 0)
        {
            digits[usedDigits] = carry;
            usedDigits++;
        }
    }

    // Возведение числа a в степень b
    internal void RaiseToPower(uint a, int b)
    {
        if (b == 0)
        {
            SetFromUInt(1);
            return;
        }

        // Trailing zero bits of a are removed and counted in n so a is odd; the final
        // ShiftLeft(n·b) restores 2^(n·b).
        Zero();
        int n = 0;
        while ((a & 1u) == 0)
        {
            a >>= 1;
            n++;
        }

        int maxBitLength = 0;
        uint t = a;
        while (t != 0)
        {
            t >>= 1;
            maxBitLength++;
        }

        EnsureCapacity(maxBitLength * b / 28 + 2);

        // mask becomes the first power of two above b, and >> 2 then points at the bit below b's
        // top bit, which is already covered by starting with result = a. E.g. b = 5 gives mask 2.
        int mask = 1;
        while (b >= mask)
        {
            mask <<= 1;
        }

        mask >>= 2;

        ulong result = a;
        bool squareResult = false;

        // Left-to-right binary exponentiation runs in 64-bit arithmetic while result ≤ 2^32 - 1,
        // so squaring it cannot overflow.
        while (mask != 0 && result <= 0xffffffffu)
        {
            result *= result;
            if ((b & mask) != 0)
            {
                // Multiplying by a adds at most maxBitLength bits, so it is done only when the top
                // maxBitLength bits are clear.
                ulong overflowMask = ~(((ulong)1 << (64 - maxBitLength)) - 1);
                if ((result & overflowMask) == 0)
                {
                    result *= a;
                }
                else
                {
                    // The multiply is deferred to the bignum; result is then at least 2^(64 -
                    // maxBitLength), which is at least 2^32, so the loop ends next.
                    squareResult = true;
                }
            }

            mask >>= 1;
        }

        SetFromULong(result);
        if (squareResult)
        {
            MultiplyBy(a);
        }

        // Remaining exponent bits are processed on the bignum. E.g. a = 12, b = 5: a becomes 3
        // with n = 2, the 64-bit loop yields 243, and ShiftLeft(10) gives 248832.
        while (mask != 0)
        {
            Square();
            if ((b & mask) != 0)
            {
                MultiplyBy(a);
            }

            mask >>= 1;
        }

        ShiftLeft(n * b);
    }

    // Умножение на само себя
    private void Square()
    {
        ulong temp = 0;
        int sqrLen = 2 * usedDigits;
        EnsureCapacity(sqrLen);

        if (256 <= usedDigits)
        {
            ThrowHelper2.ThrowNotImplemented(null);
        }

        // The upper half keeps a copy of the operand, so the low result digits can be written
        // without destroying the inputs.
        int start = usedDigits;
        for (int i = 0; i < usedDigits; i++)
        {
            digits[start + i] = digits[i];
        }

        // Each column i sums digit products whose indices add to i, keeping the carry in temp.
        for (int i = 0; i < usedDigits; i++)
        {
            int k = i;
            int m = 0;
            while (k >= 0)
            {
                uint digit1 = digits[start + k];
                uint digit2 = digits[start + m];
                temp += (ulong)digit1 * digit2;

                k--;
                m++;
            }

            digits[i] = (uint)(temp & 0xfffffff);
            temp >>= 28;
        }

        // Column i overwrites copy index i - usedDigits, and later columns only read indices above
        // that, so no needed input is lost.
        for (int i = usedDigits; i < sqrLen; i++)
        {
            int k = usedDigits - 1;
            for (int m = i - k; m < usedDigits; m++)
            {
                uint digit1 = digits[start + k];
                uint digit2 = digits[start + m];
                temp += (ulong)digit1 * digit2;
                k--;
            }

            digits[i] = (uint)(temp & 0xfffffff);
            temp >>= 28;
        }

        usedDigits = sqrLen;
        // (x·2^(28·o))² = x²·2^(28·2o), so the implicit zero digits double.
        offset *= 2;
        Clamp();
    }
}
