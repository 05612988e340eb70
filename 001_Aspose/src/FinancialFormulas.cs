/// <summary>
/// Provides static financial formulas over doubles and System.DateTime values: discount-basis bill
/// conversions, annuity payment, present and future value and per-period interest or principal
/// splits, several depreciation schedules, coupon-date arithmetic, day-count conventions, and bond
/// price, yield and duration calculations. Integer basis codes 0 to 4 pick a day-count rule through
/// DayCount, DaysInYear and PeriodLengthInDays. Coupon dates come from PreviousCouponDate and
/// NextCouponDate, which step from maturity in blocks of 12 / frequency months, and most bond
/// members combine these two layers. Members that can reject input return FormulaValue2, either a
/// NumberValue or an ErrorValue field, while the rest return raw doubles that may be infinite or
/// NaN. The class keeps no fields, so calls can come in any order; iterative solving is handed to
/// YieldSolver.bzsg and RootSolver.Solve.
/// </summary>
internal abstract class FinancialFormulas
{
    protected FinancialFormulas()
    {
    }

    /// <summary>
    /// Converts a discount rate quoted on a 360-day basis into a yield on a 365-day basis. Terms up
    /// to 182 days use a simple closed form, and longer terms take a root of a quadratic in the
    /// price. Example: 90 days at discount 0.05 gives 365 × 0.05 / (360 − 0.05 × 90) = 18.25 /
    /// 355.5 ≈ 0.05134.
    /// </summary>
    internal static double DiscountToBondYield(System.DateTime settlement, System.DateTime maturity, double discount)
    {
        double result = 0.0;
        // Whole days between the dates; a settlement after maturity gives a negative count, which
        // always takes the short-term branch.
        double days = DaysBetween(settlement, maturity);
        if (days > 182.0)
        {
            // Price per unit of face value from the 360-day discount: 200 days at 0.05 gives (100
            // − 2.7778) / 100 ≈ 0.97222.
            double price = (100.0 - discount * 100.0 * days / 360.0) / 100.0;
            double yearDays = 0.0;
            // Only a term of exactly 366 days uses a 366-day year; every other term above 182 days
            // divides by 365.
            if (days == 366.0)
            {
                yearDays = 366.0;
            }
            else
            {
                yearDays = 365.0;
            }
            // Square root of the quadratic's discriminant in the year fraction days / yearDays; if
            // the expression under the root is negative, Math.Sqrt yields NaN, and that NaN
            // becomes the result.
            double root = System.Math.Sqrt(System.Math.Pow(days / yearDays, 2.0) - (2.0 * days / yearDays - 1.0) * (1.0 - 1.0 / price));
            double denominator = 2.0 * days / yearDays - 1.0;
            result = 2.0 * (root - days / yearDays) / denominator;
        }
        else
        {
            // For a term of 0 days this reduces to 365 / 360 × discount.
            result = 365.0 * discount / (360.0 - discount * days);
        }

        return result;
    }

    /// <summary>
    /// Price per 100 of face value for a bill quoted at a 360-day discount. Example: discount 0.04
    /// over 90 days gives 100 × (1 − 0.04 × 90 / 360) = 99.
    /// </summary>
    internal static double BillPriceFromDiscount(System.DateTime settlement, System.DateTime maturity, double discount)
    {
        double days = DaysBetween(settlement, maturity);
        return 100.0 * (1.0 - discount * days / 360.0);
    }

    /// <summary>
    /// Inverse of BillPriceFromDiscount. Example: price 99 over 90 days gives (1 / 99) × 360 / 90 ≈
    /// 0.0404. A term of 0 days makes the double division give an infinity or NaN rather than
    /// throw.
    /// </summary>
    internal static double BillDiscountFromPrice(System.DateTime settlement, System.DateTime maturity, double price)
    {
        double days = DaysBetween(settlement, maturity);
        return (100.0 - price) / price * 360.0 / days;
    }

    /// <summary>
    /// Uses TimeSpan.Days, so any time-of-day part is truncated toward zero and an end before start
    /// gives a negative count.
    /// </summary>
    private static double DaysBetween(System.DateTime start, System.DateTime end)
    {
        return end.Subtract(start).Days;
    }

    /// <summary>
    /// Sums the interest of periods startPeriod to endPeriod by simulating the balance one period
    /// at a time with the payment from AnnuityPaymentAmount (future value 0), then negates the sum
    /// so it carries the payment's sign. Example: rate 0.1, 2 periods, presentValue 100: payment ≈
    /// −57.619, interest 10 then ≈ 5.238, so periods 1 to 2 give ≈ −15.238. The periods argument
    /// only sets the payment; the loop runs up to endPeriod.
    /// </summary>
    internal static double AmortizedInterestSum(double rate, double periods, double presentValue, int startPeriod, int endPeriod, bool paymentAtStart)
    {
        double principal = 0.0;
        double total = 0.0;
        double interest = 0.0;
        double payment = AnnuityPaymentAmount(rate, periods, presentValue, 0.0, paymentAtStart);
        int period = 1;
        // With payments at the start, the first payment is applied before any interest accrues, so
        // period 1 carries no interest and the loop begins at period 2.
        if (paymentAtStart)
        {
            presentValue += payment;
            period++;
        }

        while (period <= endPeriod)
        {
            // Interest is charged on the balance left after the previous payment.
            interest = presentValue * rate;
            // The payment is negative for a positive balance, so adding the interest gives the
            // negative principal part, and adding that to the balance moves it toward zero.
            principal = payment + interest;
            presentValue += principal;
            // Periods before startPeriod still run so the balance is right when summing begins; a
            // startPeriod above endPeriod sums nothing and gives zero.
            if (startPeriod <= period)
            {
                total += interest;
            }

            period++;
        }

        return -total;
    }

    /// <summary>
    /// Interest for one period of a loan repaid in equal principal instalments: the balance left
    /// after period instalments times the rate, negated. Example: presentValue 1000, 10 periods,
    /// period 3, rate 0.05 gives −(1000 − 300) × 0.05 = −35; period 0 charges interest on the full
    /// balance.
    /// </summary>
    internal static double DiscountedPaymentAdjustment(double rate, double period, double periods, double presentValue)
    {
        double perPeriod = presentValue / periods;
        return -(presentValue - perPeriod * period) * rate;
    }

    /// <summary>
    /// Total principal repaid over periods startPeriod to endPeriod: the sum of the payments in
    /// that range minus their interest part from AmortizedInterestSum. Both carry the payment's
    /// sign, so with rate 0.1, 2 periods, presentValue 100 and periods 1 to 2 the result is 2 ×
    /// (−57.619) − (−15.238) ≈ −100.
    /// </summary>
    internal static double RemainingPeriodsInterest(double rate, double periods, double presentValue, int startPeriod, int endPeriod, bool paymentAtStart)
    {
        double interest = AmortizedInterestSum(rate, periods, presentValue, startPeriod, endPeriod, paymentAtStart);
        return (endPeriod - startPeriod + 1) * AnnuityPaymentAmount(rate, periods, presentValue, 0.0, paymentAtStart) - interest;
    }

    /// <summary>
    /// Level payment per period that takes presentValue to futureValue over periods, from
    /// presentValue × (1 + rate)^n + payment × ((1 + rate)^n − 1) / rate + futureValue = 0, with
    /// the payment term multiplied by 1 + rate for start-of-period payments. Example: rate 0.1, 2
    /// periods, presentValue 100, futureValue 0 gives −121 / 2.1 ≈ −57.619.
    /// </summary>
    internal static double AnnuityPaymentAmount(double rate, double periods, double presentValue, double futureValue, bool paymentAtStart)
    {
        // A rate inside this tiny band around zero would turn (growth − 1) / rate into 0 / 0, so
        // the total is split evenly instead: rate 0, 4 periods, presentValue 100 gives −25.
        if (rate < 2.225073858507202E-308 && rate > -2.225073858507202E-308)
        {
            return -(futureValue + presentValue) / periods;
        }

        // Math.Pow returns positive infinity when the compound factor overflows, which the next
        // test catches.
        double growth = System.Math.Pow(1.0 + rate, periods);
        // With an unbounded growth factor the formula tends to −presentValue × rate, divided by 1
        // + rate for start-of-period payments; futureValue drops out of the limit.
        if (double.IsInfinity(growth))
        {
            if (!paymentAtStart)
            {
                return -presentValue * rate;
            }

            return -presentValue * rate / (1.0 + rate);
        }

        // Start-of-period payments each compound one extra period, hence the extra 1 + rate factor
        // in the divisor.
        if (paymentAtStart)
        {
            return (-futureValue - presentValue * growth) / ((1.0 + rate) * ((growth - 1.0) / rate));
        }

        return (-futureValue - presentValue * growth) / ((growth - 1.0) / rate);
    }

    /// <summary>
    /// Returns the principal part of the payment in the given period, with the payment's sign: the
    /// first period's principal, payment + presentValue × rate, grows by 1 + rate each period.
    /// Example: rate 0.1, 2 periods, presentValue 100: period 1 gives ≈ −47.619 and period 2 gives
    /// ≈ −47.619 × 1.1 ≈ −52.381.
    /// </summary>
    internal static double BalanceAfterPeriods(double rate, double period, double periods, double presentValue, double futureValue, bool paymentAtStart)
    {
        double payment = AnnuityPaymentAmount(rate, periods, presentValue, futureValue, paymentAtStart);
        // For start-of-period payments the first payment is all principal; later periods are
        // treated as end-of-period ones, one period shorter, on a balance already reduced by that
        // payment.
        if (paymentAtStart)
        {
            if (period <= 1.0)
            {
                return payment;
            }

            period--;
            presentValue += payment;
        }

        return (payment + presentValue * rate) * System.Math.Pow(1.0 + rate, period - 1.0);
    }

    /// <summary>
    /// Interest part of the payment in the given period: the payment minus the principal part
    /// computed as in BalanceAfterPeriods. Example: rate 0.1, 2 periods, presentValue 100, period 1
    /// gives −57.619 − (−47.619) = −10.
    /// </summary>
    internal static double InterestPortionInPeriod(double rate, double period, double periods, double presentValue, double futureValue, bool paymentAtStart)
    {
        double payment = AnnuityPaymentAmount(rate, periods, presentValue, futureValue, paymentAtStart);
        // No interest accrues before the first start-of-period payment, so period 1 or earlier
        // returns 0.
        if (paymentAtStart)
        {
            if (period <= 1.0)
            {
                return 0.0;
            }

            period--;
            presentValue += payment;
        }

        return payment - (payment + presentValue * rate) * System.Math.Pow(1.0 + rate, period - 1.0);
    }

    /// <summary>
    /// Present value implied by a level payment and a target future value, from the same annuity
    /// equation as AnnuityPaymentAmount solved for presentValue. Example: rate 0.1, 2 periods,
    /// payment −57.619, futureValue 0 gives 57.619 × 2.1 / 1.21 ≈ 100.
    /// </summary>
    internal static double PaymentForTargetBalance(double rate, double periods, double payment, double futureValue, bool paymentAtStart)
    {
        // For a rate inside the band around zero, the payments and future value are summed and
        // negated.
        if (rate < 2.225073858507202E-308 && rate > -2.225073858507202E-308)
        {
            return -futureValue - payment * periods;
        }

        double growth = System.Math.Pow(1.0 + rate, periods);
        // When the compound factor overflows, the futureValue term divided by growth vanishes,
        // leaving −payment / rate, times 1 + rate for start-of-period payments.
        if (double.IsInfinity(growth))
        {
            if (!paymentAtStart)
            {
                return -payment / rate;
            }

            return -payment * (1.0 + rate) / rate;
        }

        if (!paymentAtStart)
        {
            return (-futureValue - payment * ((growth - 1.0) / rate)) / growth;
        }

        return (-futureValue - payment * (1.0 + rate) * ((growth - 1.0) / rate)) / growth;
    }

    /// <summary>
    /// Future value after periods payments, from the annuity equation solved for futureValue.
    /// Example: rate 0.1, 2 periods, payment −57.619, presentValue 100 gives −121 + 57.619 × 2.1 ≈
    /// 0. It uses Power and has no overflow branch, so an infinite growth factor passes into the
    /// result.
    /// </summary>
    internal static double ResidualBalance(double rate, double periods, double payment, double presentValue, bool paymentAtStart)
    {
        if (rate < 2.225073858507202E-308 && rate > -2.225073858507202E-308)
        {
            return -presentValue - payment * periods;
        }

        double growth = Power(1.0 + rate, periods);
        if (!paymentAtStart)
        {
            return -presentValue * growth - payment * (growth - 1.0) / rate;
        }

        return -presentValue * growth - payment * (1.0 + rate) * (growth - 1.0) / rate;
    }

    /// <summary>
    /// Negative exponents go through the reciprocal of the positive power, fractional exponents go
    /// to Math.Pow, and whole exponents use IntegerPower. Example: Power(2, −3) = 1 /
    /// IntegerPower(2, 3) = 0.125.
    /// </summary>
    private static double Power(double value, double exponent)
    {
        if (exponent < 0.0)
        {
            return 1.0 / Power(value, -exponent);
        }

        // The cast truncates, so the comparison matches only exponents without a fractional part.
        int whole = (int)exponent;
        if (exponent != whole)
        {
            return System.Math.Pow(value, exponent);
        }

        return IntegerPower(value, whole);
    }

    /// <summary>
    /// Square-and-multiply on the bits of exponent, lowest first. Example: 3^5 with 5 = 101 in
    /// binary: bit 1 makes result 3 and value 9; bit 0 only squares value to 81; bit 1 makes result
    /// 3 × 81 = 243.
    /// </summary>
    private static double IntegerPower(double value, int exponent)
    {
        // A zero base returns 0 before the exponent is tested, so Power(0, 0) gives 0 and Power(0,
        // −1) gives 1 / 0, positive infinity.
        if (value == 0.0)
        {
            return 0.0;
        }

        if (exponent == 0)
        {
            return 1.0;
        }

        double result = 1.0;
        while (exponent != 0)
        {
            int bit = exponent % 2;
            exponent /= 2;
            if (bit != 0)
            {
                result *= value;
            }

            value *= value;
        }

        return result;
    }

    /// <summary>
    /// Fixed-declining-balance depreciation for one period: a constant rate rounded to three
    /// decimals is applied to the remaining book value, the first period is prorated by month / 12,
    /// and a period past life takes the rest of the final year. Example: cost 1000, salvage 100,
    /// life 5, month 12: rate 1 − 0.1^0.2 ≈ 0.369, so period 1 gives 369 and period 2 gives (1000 −
    /// 369) × 0.369 ≈ 232.84.
    /// </summary>
    internal static double DecliningBalanceDepreciation(double cost, double salvage, double life, double period, double month)
    {
        double rate = 1.0 - System.Math.Pow(salvage / cost, 1.0 / life);
        // Rounds half up to three decimals, so 0.369043 becomes 0.369.
        rate = System.Math.Floor(rate * 1000.0 + 0.5) / 1000.0;
        // First-period depreciation, prorated by the months of the first year; it also seeds the
        // accumulated total for later periods.
        double accumulated = cost * rate * month / 12.0;
        // A period at or below 1 scales the first-period amount, so period 0.5 returns half of it.
        if (period <= 1.0)
        {
            return accumulated * period;
        }

        // Adds the depreciation of each full period from 2 up to the one before period, so the
        // return below applies the rate to the book value at the start of period.
        if (period > 2.0)
        {
            for (int current = 2; current < period; current++)
            {
                accumulated += (cost - accumulated) * rate;
            }
        }

        // A period beyond life holds only the 12 − month months of the final year not covered by
        // the first-period proration.
        if (period > life)
        {
            return (cost - accumulated) * rate * (12.0 - month) / 12.0;
        }

        return (cost - accumulated) * rate;
    }

    /// <summary>
    /// Declining-balance depreciation at factor / life of the remaining book value, returning the
    /// amount for the given period, with amounts capped so the total never exceeds cost − salvage.
    /// Example: cost 1000, salvage 100, life 5, factor 2: 400, 240, 144, 86.4, then period 5 is
    /// capped at 29.6 instead of 51.84, and period 6 returns 0.
    /// </summary>
    internal static double CappedDepreciationSchedule(double cost, double salvage, double life, double period, double factor)
    {
        double depreciation = 0.0;
        double accumulated = 0.0;
        // The int counter is compared with the double period, so a fractional period runs one more
        // iteration.
        for (int current = 0; current < period; current++)
        {
            depreciation = (cost - accumulated) * factor / life;
            // Once the next amount would pass salvage, it is cut to what is left above salvage.
            if (depreciation > cost - salvage - accumulated)
            {
                depreciation = cost - salvage - accumulated;
                // If the cap is hit before the requested period, nothing is left for that later
                // period, so 0 is returned.
                if (current != period - 1.0)
                {
                    return 0.0;
                }

                return depreciation;
            }

            accumulated += depreciation;
        }

        return depreciation;
    }

    /// <summary>
    /// Sums depreciation over the periods after startPeriod up to endPeriod, each period taking
    /// factor / life of the book value but never going below salvage. endPeriod is rounded half up
    /// to a whole period and the last computed amount is then scaled for the difference. Example:
    /// cost 1000, salvage 100, life 5, factor 2, startPeriod 0, endPeriod 2 gives 400 + 240 = 640.
    /// </summary>
    internal static double CumulativeInterestUnderCap(double cost, double salvage, double life, double startPeriod, double endPeriod, double factor, bool noSwitch)
    {
        // An endPeriod more than one period past life returns 0.
        if (endPeriod > life + 1.0)
        {
            return 0.0;
        }

        double accumulated = 0.0;
        double total = 0.0;
        double depreciation = 0.0;
        double rate = factor / life;
        // Half-up rounding: 2.7 becomes 3 and 2.3 becomes 2.
        int lastPeriod = (int)(endPeriod + 0.5);
        for (int current = 1; current <= lastPeriod; current++)
        {
            // Min keeps the book value from going below salvage; once it reaches salvage, every
            // later amount is 0.
            depreciation = System.Math.Min((cost - accumulated) * rate, cost - accumulated - salvage);
            // Period startPeriod itself is excluded, so startPeriod 0 includes period 1.
            if (startPeriod < current)
            {
                total += depreciation;
            }

            accumulated += depreciation;
        }

        // Adjusts for the rounding of endPeriod: with 2.7 the loop ran to 3 and 0.3 of period 3's
        // amount is taken off; with 2.3 it ran to 2 and the term adds 0.3 of period 2's amount.
        return total - depreciation * (lastPeriod - endPeriod);
    }

    /// <summary>
    /// Number of periods for an annuity, from n = log((A − futureValue) / (presentValue + A)) in
    /// base 1 + rate, where A is payment / rate, times 1 + rate for start-of-period payments.
    /// Example: rate 0.1, payment −57.619, presentValue 100, futureValue 0: A ≈ −576.19, the ratio
    /// is ≈ 1.21, and log base 1.1 gives 2.
    /// </summary>
    internal static FormulaValue2 SolveRateByLogarithm(double rate, double payment, double presentValue, double futureValue, bool paymentAtStart)
    {
        // When DoubleFormatter.stu holds for rate, the linear form n = −(presentValue +
        // futureValue) / payment from the zero-rate annuity equation is used; the two inner tests
        // on payment and on presentValue + futureValue pick ErrorValue.agrw and NumberValue.aiug
        // before that division.
        if (DoubleFormatter.stu(rate))
        {
            if (DoubleFormatter.stu(payment))
            {
                return ErrorValue.agrw;
            }

            if (DoubleFormatter.stu(presentValue + futureValue))
            {
                return NumberValue.aiug;
            }

            return new NumberValue((-presentValue - futureValue) / payment);
        }

        double adjusted = paymentAtStart ? payment * (1.0 + rate) / rate : payment / rate;
        // These sums are the denominator and the negated numerator of the log's argument; when
        // DoubleFormatter.stu holds for either, ErrorValue.agsa is returned before the log is
        // taken.
        if (DoubleFormatter.stu(presentValue + adjusted) || DoubleFormatter.stu(futureValue - adjusted))
        {
            return ErrorValue.agsa;
        }

        double periods = System.Math.Log((adjusted - futureValue) / (presentValue + adjusted), 1.0 + rate);
        // Math.Log returns NaN for a negative argument, that is when the two sums have opposite
        // signs, and that case also gives ErrorValue.agsa.
        if (double.IsNaN(periods))
        {
            return ErrorValue.agsa;
        }

        return new NumberValue(periods);
    }

    /// <summary>
    /// Checks the inputs of an iterative rate solve, may swap in a smaller starting guess, and
    /// hands the work to YieldSolver.bzsg with the payment timing passed as 1.0 or 0.0.
    /// </summary>
    internal static FormulaValue2 SolveRateWithBounds(double periods, double payment, double presentValue, double futureValue, bool paymentAtStart, double guess)
    {
        // A period count inside the tiny band around zero is rejected with ErrorValue.agsa.
        if (periods < 2.225073858507202E-308 && periods > -2.225073858507202E-308)
        {
            return ErrorValue.agsa;
        }

        // When the undiscounted flows presentValue + futureValue + payment × periods already
        // cancel, NumberValue.aiug is returned without solving.
        if (System.Math.Abs(presentValue + futureValue + payment * periods) < 2.225073858507202E-308)
        {
            return NumberValue.aiug;
        }

        // With outgoing payments and no future value, −payment / presentValue is tried as a
        // starting point. Example: payment −57.619 and presentValue 100 give ≈ 0.576, which
        // replaces the guess only if its magnitude is below the guess's; presentValue 0 gives an
        // infinite estimate, which is never taken.
        if (payment < 0.0 && futureValue < 2.225073858507202E-308 && futureValue > -2.225073858507202E-308)
        {
            double estimate = -payment / presentValue;
            if (System.Math.Abs(estimate) < System.Math.Abs(guess))
            {
                guess = estimate;
            }
        }

        return YieldSolver.bzsg(periods, payment, presentValue, futureValue, paymentAtStart ? 1.0 : 0.0, guess);
    }

    /// <summary>
    /// Days from the previous coupon date to settlement: basis 0 uses Days360 without forcing the
    /// end day, bases 1 to 3 use actual days, basis 4 uses the European count, and other codes give
    /// 0. The step 12 / frequency is integer division, so for bases 0 to 4 frequency 0 throws
    /// DivideByZeroException and a frequency that does not divide 12 is truncated.
    /// </summary>
    internal static double AccruedFraction(System.DateTime settlement, System.DateTime maturity, int frequency, int basis)
    {
        switch (basis)
        {
            case 0:
                return Days360(PreviousCouponDate(settlement, maturity, 12 / frequency), settlement, false);
            case 1:
            case 2:
            case 3:
                return DaysBetween(PreviousCouponDate(settlement, maturity, 12 / frequency), settlement);
            case 4:
                return Days360European(PreviousCouponDate(settlement, maturity, 12 / frequency), settlement);
            default:
                return 0.0;
        }
    }

    /// <summary>
    /// Length in days of the coupon period holding settlement: a share of a 360-day year for bases
    /// 0, 2 and 4, of a 365-day year for basis 3, and the calendar length from CouponPeriodDays for
    /// basis 1. Example: frequency 2 gives 180 under basis 0 and 182.5 under basis 3.
    /// </summary>
    internal static double PeriodLengthInDays(System.DateTime settlement, System.DateTime maturity, int frequency, int basis)
    {
        switch (basis)
        {
            case 0:
                return 360.0 / frequency;
            case 1:
                return CouponPeriodDays(settlement, maturity, frequency);
            case 2:
                return 360.0 / frequency;
            case 3:
                return 365.0 / frequency;
            case 4:
                return 360.0 / frequency;
            default:
                return 0.0;
        }
    }

    /// <summary>
    /// Days from settlement to the next coupon date under the basis; basis 0 takes the 30/360
    /// length of the whole coupon period minus the days already elapsed.
    /// </summary>
    internal static double DaysFromPeriodStart(System.DateTime settlement, System.DateTime maturity, int frequency, int basis)
    {
        switch (basis)
        {
            case 0:
                {
                    System.DateTime previous = PreviousCouponDate(settlement, maturity, 12 / frequency);
                    System.DateTime next = NextCouponDate(settlement, maturity, 12 / frequency);
                    // Example: previous coupon 15 Jan, next 15 Jul, settlement 1 Mar: 180 − 46 =
                    // 134.
                    double periodDays = Days360(previous, next, true);
                    double elapsed = Days360(previous, settlement, false);
                    return periodDays - elapsed;
                }

            case 1:
            case 2:
            case 3:
                return DaysBetween(settlement, NextCouponDate(settlement, maturity, 12 / frequency));
            case 4:
                return Days360European(settlement, NextCouponDate(settlement, maturity, 12 / frequency));
            default:
                return 0.0;
        }
    }

    /// <summary>
    /// Finds the first coupon date after settlement on a schedule that ends at maturity and repeats
    /// every months months. Maturity is moved back by whole years into settlement's year, then by
    /// whole periods to the period holding or following settlement's month, and the day is settled
    /// last: a maturity on its month's last day keeps each coupon on a month's last day, and other
    /// maturities keep their day where the month has it.
    /// </summary>
    internal static System.DateTime NextCouponDate(System.DateTime settlement, System.DateTime maturity, int months)
    {
        System.DateTime coupon = maturity;
        // Only a maturity in a later year is moved; AddYears clips 29 Feb to 28 Feb, which the day
        // checks at the end restore where possible.
        int difference = settlement.Year - coupon.Year;
        if (difference < 0)
        {
            coupon = coupon.AddYears(difference);
        }

        difference = settlement.Month - coupon.Month;
        // Settlement's month is later in the year, so the month gap is rounded up to whole
        // periods. Example: coupon 15 Jun, settlement 10 Aug, months 6: gap 2 becomes 2 + 5 = 7,
        // minus 7 % 6 gives 6, so the coupon moves to 15 Dec.
        if (difference > 0)
        {
            difference += months - 1;
            coupon = coupon.AddMonths(difference - difference % months);
        }
        else if (difference < -months)
        {
            // Settlement is more than one period earlier in the year, so whole periods are stepped
            // back using C#'s remainder, which keeps the dividend's sign. Example: coupon in
            // December, settlement in January, months 3: gap −11, −11 % 3 = −2, so the coupon
            // moves back 9 months to March.
            coupon = coupon.AddMonths(difference - difference % months);
        }

        // A coupon in settlement's own month is the answer only if its day is still ahead of
        // settlement; otherwise the schedule moves one period on.
        if (coupon.Year == settlement.Year && coupon.Month == settlement.Month)
        {
            // For a month-end maturity the coupon is this month's last day, unless settlement is
            // already on it, in which case it is the last day of the month one period later.
            if (IsLastDayOfMonth(maturity))
            {
                int lastDay = DaysInMonth(settlement.Year, settlement.Month);
                if (settlement.Day < lastDay)
                {
                    return new System.DateTime(coupon.Year, coupon.Month, lastDay);
                }

                coupon = coupon.AddMonths(months);
                return new System.DateTime(coupon.Year, coupon.Month, DaysInMonth(coupon.Year, coupon.Month));
            }

            // For other maturities, a maturity day after settlement's day keeps this month, with
            // the day clipped to the month's length.
            if (maturity.Day > settlement.Day)
            {
                int monthDays = DaysInMonth(settlement.Year, settlement.Month);
                if (settlement.Day < monthDays)
                {
                    return new System.DateTime(coupon.Year, coupon.Month, System.Math.Min(monthDays, maturity.Day));
                }
            }

            coupon = coupon.AddMonths(months);
        }

        // Month-end maturities put each coupon on the last day of its month.
        if (IsLastDayOfMonth(maturity))
        {
            return new System.DateTime(coupon.Year, coupon.Month, DaysInMonth(coupon.Year, coupon.Month));
        }

        // AddYears and AddMonths clip days a month lacks; this restores maturity's day where the
        // coupon's month has room. Example: for a maturity on the 30th, a coupon that reached 28
        // Aug through a clipped February date becomes 30 Aug.
        if (coupon.Day < maturity.Day)
        {
            return new System.DateTime(coupon.Year, coupon.Month, System.Math.Min(DaysInMonth(coupon.Year, coupon.Month), maturity.Day));
        }

        return coupon;
    }

    /// <summary>
    /// Finds the last coupon date on or before settlement on the same schedule as NextCouponDate,
    /// with the same steps mirrored: move maturity back into settlement's year, then by whole
    /// periods to the period holding or preceding settlement's month, then settle the day. A
    /// settlement that falls on a coupon date is returned as its own previous coupon.
    /// </summary>
    internal static System.DateTime PreviousCouponDate(System.DateTime settlement, System.DateTime maturity, int months)
    {
        System.DateTime coupon = maturity;
        int difference = settlement.Year - coupon.Year;
        if (difference < 0)
        {
            coupon = coupon.AddYears(difference);
        }

        difference = settlement.Month - coupon.Month;
        // Settlement's month is at least one period later, so the coupon moves forward by whole
        // periods without passing it. Example: coupon in March, settlement in November, months 6:
        // gap 8 becomes 8 − 2 = 6, so the coupon moves to September.
        if (difference >= months)
        {
            coupon = coupon.AddMonths(difference - difference % months);
        }
        else if (difference < 0)
        {
            // Settlement's month is earlier, so the negative gap is rounded away from zero to
            // whole periods. Example: coupon 15 Jun, settlement 1 Mar, months 6: gap −3 becomes
            // −8, and −8 − (−2) = −6 moves the coupon to 15 Dec of the year before.
            difference -= months - 1;
            coupon = coupon.AddMonths(difference - difference % months);
        }

        // In settlement's own month the coupon is this month's date only if its day has been
        // reached; otherwise the schedule steps back one period.
        if (coupon.Year == settlement.Year && coupon.Month == settlement.Month)
        {
            // Month-end maturity: a settlement on its month's last day is itself the coupon, and
            // any earlier day falls back to the last day of the month one period earlier.
            if (IsLastDayOfMonth(maturity))
            {
                if (IsLastDayOfMonth(settlement))
                {
                    return settlement;
                }

                coupon = coupon.AddMonths(-months);
                return new System.DateTime(coupon.Year, coupon.Month, DaysInMonth(coupon.Year, coupon.Month));
            }

            if (maturity.Day == settlement.Day)
            {
                return settlement;
            }

            // A maturity day before settlement's day keeps this month with maturity's day, which
            // exists because settlement's month has at least settlement.Day days.
            if (maturity.Day < settlement.Day)
            {
                return new System.DateTime(coupon.Year, coupon.Month, maturity.Day);
            }

            coupon = coupon.AddMonths(-months);
        }

        if (IsLastDayOfMonth(maturity))
        {
            return new System.DateTime(coupon.Year, coupon.Month, DaysInMonth(coupon.Year, coupon.Month));
        }

        // Restores a day clipped by AddYears or AddMonths, as in NextCouponDate.
        if (coupon.Day < maturity.Day)
        {
            return new System.DateTime(coupon.Year, coupon.Month, System.Math.Min(DaysInMonth(coupon.Year, coupon.Month), maturity.Day));
        }

        return coupon;
    }

    /// <summary>
    /// Number of coupon periods from the previous coupon on or before settlement to maturity, from
    /// the whole-month gap times frequency / 12. Example: previous coupon 15 Dec 2024, maturity 15
    /// Jun 2030, frequency 2: 6 × 12 − 6 = 66 months, giving 11.
    /// </summary>
    internal static double MonthsBetweenCoupons(System.DateTime settlement, System.DateTime maturity, int frequency, int basis)
    {
        System.DateTime previous = PreviousCouponDate(settlement, maturity, 12 / frequency);
        return ((maturity.Year - previous.Year) * 12 + (maturity.Month - previous.Month)) * (double)frequency / 12.0;
    }

    /// <summary>
    /// Accrued interest par × rate / frequency × fraction, where fraction is the share of a coupon
    /// period run from the later of issue and the period start to settlement, plus a share for any
    /// time from issue to that start. Example: par 1000, rate 0.1, frequency 2 and fraction 0.5
    /// give 25.
    /// </summary>
    internal static FormulaValue2 AccruedInterestYield(System.DateTime issue, System.DateTime firstInterest, System.DateTime settlement, double rate, double par, int frequency, int basis)
    {
        System.DateTime periodStart;
        // Past firstInterest the dates are swapped in the call: firstInterest takes the settlement
        // role and settlement anchors the schedule, giving that schedule's date on or before
        // firstInterest.
        if (settlement > firstInterest)
        {
            periodStart = PreviousCouponDate(firstInterest, settlement, 12 / frequency);
        }
        else
        {
            // Otherwise the period start is one period before firstInterest, with month-end dates
            // kept at month end; −12 / frequency is integer division.
            periodStart = AddMonthsKeepEnd(firstInterest, -12 / frequency);
        }

        // A period start not before firstInterest, such as PreviousCouponDate returning
        // firstInterest itself, is rejected with ErrorValue.agsa.
        if (periodStart >= firstInterest)
        {
            return ErrorValue.agsa;
        }

        double accruedDays = DayCount(issue > periodStart ? issue : periodStart, settlement, 1, basis);
        double periodDays = PeriodLengthInDays(periodStart, firstInterest, frequency, basis);
        double fraction = accruedDays / periodDays;
        // When issue precedes the period start, the days from issue to that start add a further
        // share measured against periodDays.
        if (periodStart > issue)
        {
            // Basis 0 counts this gap with Days360 forcing the end day and takes one day off;
            // bases other than 2 and 3 shorten the divisor by 2 days.
            if (basis == 0)
            {
                accruedDays = Days360(issue, periodStart, true) - 1.0;
            }
            else
            {
                accruedDays = DayCount(issue, periodStart, 1, basis);
                if (basis != 2 && basis != 3)
                {
                    periodDays -= 2.0;
                }
            }

            fraction += accruedDays / periodDays;
        }

        return new NumberValue(par * rate / frequency * fraction);
    }

    /// <summary>
    /// Simple interest accrued from issue to settlement: par × rate × days over the year length for
    /// the basis. Example: par 1000, rate 0.06, 90 days on basis 0 (360-day year) gives 15.
    /// </summary>
    internal static double ConvexityFactor(System.DateTime issue, System.DateTime settlement, double rate, double par, int basis)
    {
        double days = DayCount(issue, settlement, 1, basis);
        double yearDays = DaysInYear(issue, settlement, basis);
        return par * rate * days / yearDays;
    }

    /// <summary>
    /// Discount rate implied by a price and a redemption value, scaled from the term to a year.
    /// Example: price 98, redemption 100, 180 days on a 360-day year gives 0.02 × 2 = 0.04. This
    /// and the next four members divide by the day count, so a term of 0 days gives an infinity or
    /// NaN.
    /// </summary>
    internal static double PriceFromYieldFactor(System.DateTime settlement, System.DateTime maturity, double price, double redemption, int basis)
    {
        double yearDays = DaysInYear(settlement, maturity, basis);
        double days = DayCount(settlement, maturity, 1, basis);
        return (1.0 - price / redemption) * yearDays / days;
    }

    /// <summary>
    /// Simple annual rate that turns investment into redemption over the term. Example: 1000
    /// growing to 1020 over 180 days on a 360-day year gives 0.02 × 2 = 0.04.
    /// </summary>
    internal static double RelativeYieldSpread(System.DateTime settlement, System.DateTime maturity, double investment, double redemption, int basis)
    {
        double yearDays = DaysInYear(settlement, maturity, basis);
        double days = DayCount(settlement, maturity, 1, basis);
        return (redemption - investment) / investment * yearDays / days;
    }

    /// <summary>
    /// Price from a discount rate: redemption less the discount earned over the term. Example:
    /// discount 0.04, redemption 100, 180 days on a 360-day year gives 100 − 2 = 98.
    /// </summary>
    internal static double PremiumDiscountAmount(System.DateTime settlement, System.DateTime maturity, double discount, double redemption, int basis)
    {
        double yearDays = DaysInYear(settlement, maturity, basis);
        double days = DayCount(settlement, maturity, 1, basis);
        return redemption - discount * redemption * days / yearDays;
    }

    /// <summary>
    /// Amount received at maturity for an investment bought at a discount rate. Example: investment
    /// 1000, discount 0.04, 180 days on a 360-day year gives 1000 / 0.98 ≈ 1020.41.
    /// </summary>
    internal static double ReciprocalYieldFactor(System.DateTime settlement, System.DateTime maturity, double investment, double discount, int basis)
    {
        double yearDays = DaysInYear(settlement, maturity, basis);
        double days = DayCount(settlement, maturity, 1, basis);
        double factor = discount * days / yearDays;
        return investment / (1.0 - factor);
    }

    /// <summary>
    /// Simple annual yield from price to redemption, the same form as RelativeYieldSpread. Example:
    /// price 98, redemption 100, 90 days on a 360-day year gives 2 / 98 × 4 ≈ 0.0816.
    /// </summary>
    internal static double CouponSpreadRatio(System.DateTime settlement, System.DateTime maturity, double price, double redemption, int basis)
    {
        double yearDays = DaysInYear(settlement, maturity, basis);
        double days = DayCount(settlement, maturity, 1, basis);
        return (redemption - price) / price * yearDays / days;
    }

    /// <summary>
    /// Duration of a coupon bond in years: the discounted cash flows per 100 of face value are
    /// weighted by their time in coupon periods, the weighted sum is divided by the plain sum and
    /// by frequency, and with modified set it is divided again by 1 + yieldRate / frequency.
    /// </summary>
    internal static double DirtyPriceFromYield(System.DateTime settlement, System.DateTime maturity, double coupon, double yieldRate, int frequency, int basis, bool modified)
    {
        double accrued = AccruedFraction(settlement, maturity, frequency, basis);
        double periodDays = PeriodLengthInDays(settlement, maturity, frequency, basis);
        double couponCount = MonthsBetweenCoupons(settlement, maturity, frequency, basis);
        // Share of the current coupon period still to run; coupon k is discounted over k − 1 +
        // fraction periods. Example: fraction 0.5 and two coupons give exponents 0.5 and 1.5, the
        // redemption sharing the last one.
        double fraction = (periodDays - accrued) / periodDays;
        double lastExponent = fraction + couponCount - 1.0;
        double discountBase = yieldRate / frequency + 1.0;
        double lastDiscount = System.Math.Pow(discountBase, lastExponent);
        double weightedRedemption = lastExponent * 100.0 / lastDiscount;
        double redemptionValue = 100.0 / lastDiscount;
        double weightedCoupons = 0.0;
        double couponValues = 0.0;
        for (int period = 1; period <= couponCount; period++)
        {
            double exponent = period - 1 + fraction;
            double discount = System.Math.Pow(discountBase, exponent);
            // Each coupon is 100 × coupon / frequency per 100 of face value, so coupon is the
            // annual rate.
            double couponValue = 100.0 * coupon / frequency / discount;
            weightedCoupons += couponValue * exponent;
            couponValues += couponValue;
        }

        double numerator = weightedRedemption + weightedCoupons;
        double denominator = redemptionValue + couponValues;
        if (modified)
        {
            return numerator / denominator / frequency / discountBase;
        }

        return numerator / denominator / frequency;
    }

    /// <summary>
    /// Clean price per 100 of face value from a yield: coupons and redemption are discounted at
    /// yieldRate / frequency per period, starting with the share of the current period left, and
    /// the coupon accrued since the previous coupon is subtracted.
    /// </summary>
    internal static double YieldToMaturityApprox(System.DateTime settlement, System.DateTime maturity, double rate, double yieldRate, double redemption, int frequency, int basis)
    {
        double couponCount = MonthsBetweenCoupons(settlement, maturity, frequency, basis);
        double accrued = DayCount(PreviousCouponDate(settlement, maturity, 12 / frequency), settlement, 1, basis);
        double redemptionValue;
        double periodDays = PeriodLengthInDays(settlement, maturity, frequency, basis);
        double remaining = periodDays - accrued;
        double coupon = 100.0 * rate / frequency;
        double accruedCoupon = coupon * accrued / periodDays;
        // With one coupon left the discount is simple interest over the remaining share. Example:
        // rate 0.06, frequency 2, redemption 100, yield 0.06, half a period left: 103 / 1.015 ≈
        // 101.478, less accrued 1.5 gives ≈ 99.978.
        if (couponCount == 1.0)
        {
            return (redemption + coupon) / (1.0 + remaining / periodDays * yieldRate / frequency) - accruedCoupon;
        }

        // Redemption is discounted over couponCount − 1 whole periods plus the remaining share,
        // the same time as the last coupon.
        redemptionValue = redemption / System.Math.Pow(1.0 + yieldRate / frequency, couponCount - 1.0 + remaining / periodDays);
        double couponValues = 0.0;
        for (int period = 1; period <= couponCount; period++)
        {
            couponValues += coupon / System.Math.Pow(1.0 + yieldRate / frequency, period - 1 + remaining / periodDays);
        }

        return redemptionValue + couponValues - accruedCoupon;
    }

    /// <summary>
    /// Yield from a clean price: with one coupon period left a closed form is used, and anything
    /// longer goes to RootSolver.Solve.
    /// </summary>
    internal static FormulaValue2 ImpliedYieldFromPrice(System.DateTime settlement, System.DateTime maturity, double rate, double price, double redemption, int frequency, int basis)
    {
        System.DateTime previous = PreviousCouponDate(settlement, maturity, 12 / frequency);
        // Detects that maturity is at most one coupon year past the previous coupon, with a single
        // coupon left.
        if ((maturity.Year == previous.Year || maturity.Year - previous.Year == 1 && maturity.Month <= previous.Month) && MonthsBetweenCoupons(settlement, maturity, frequency, basis) <= 1.0)
        {
            // Closed form: what is received (redemption plus one coupon, per unit) over what is
            // paid (price plus accrued coupon), less 1, annualised over the days from settlement
            // to redemption.
            double accrued = DayCount(previous, settlement, 1, basis);
            double periodDays = PeriodLengthInDays(settlement, maturity, frequency, basis);
            double redemptionPart = redemption / 100.0 + rate / frequency;
            double pricePart = price / 100.0 + accrued / periodDays * rate / frequency;
            // Example: redemption 100, rate 0.06, frequency 2, price 99, 90 of 180 days accrued:
            // 1.03 / 1.005 − 1 ≈ 0.02488, times 2 × 180 / 90 gives ≈ 0.0995; basis 0 divides by 91
            // days instead and gives ≈ 0.0984.
            return new NumberValue((redemptionPart / pricePart - 1.0) * frequency * periodDays / (basis == 0 ? periodDays - accrued + 1.0 : periodDays - accrued));
        }

        return RootSolver.Solve(settlement, maturity, rate, price, redemption, frequency, basis, 0.001, 0.05);
    }

    /// <summary>
    /// Price per 100 of face value for a security paying all interest at maturity: 100 plus
    /// interest from issue to maturity, discounted at yieldRate over the days left, less the
    /// interest accrued from issue to settlement. Example: 360-day year, 360 days from issue to
    /// maturity, 180 to settlement, rate and yield 0.05: 105 / 1.025 − 2.5 ≈ 99.939.
    /// </summary>
    internal static double ForwardDiscountChange(System.DateTime settlement, System.DateTime maturity, System.DateTime issue, double rate, double yieldRate, int basis)
    {
        double yearDays = DaysInYear(issue, settlement, basis);
        double issueToMaturity = DayCount(issue, maturity, 1, basis);
        double issueToSettlement = DayCount(issue, settlement, 1, basis);
        double settlementToMaturity = issueToMaturity - issueToSettlement;
        double numerator = 100.0 + issueToMaturity / yearDays * rate * 100.0;
        double denominator = 1.0 + settlementToMaturity / yearDays * yieldRate;
        double accrued = issueToSettlement / yearDays * rate * 100.0;
        return numerator / denominator - accrued;
    }

    /// <summary>
    /// Inverse of ForwardDiscountChange: the numerator is the maturity value per unit less what is
    /// paid (price plus accrued interest), the denominator is what is paid, and the ratio is scaled
    /// from the remaining days to a year.
    /// </summary>
    internal static double ReverseDiscountChange(System.DateTime settlement, System.DateTime maturity, System.DateTime issue, double rate, double price, int basis)
    {
        double yearDays = DaysInYear(issue, settlement, basis);
        double issueToMaturity = DayCount(issue, maturity, 1, basis);
        double issueToSettlement = DayCount(issue, settlement, 1, basis);
        double settlementToMaturity = issueToMaturity - issueToSettlement;
        double numerator = issueToMaturity / yearDays * rate + 1.0 - price / 100.0 - issueToSettlement / yearDays * rate;
        double denominator = price / 100.0 + issueToSettlement / yearDays * rate;
        double scale = yearDays / settlementToMaturity;
        return numerator / denominator * scale;
    }

    /// <summary>
    /// Price per 100 of face value for a bond whose first coupon period is irregular. If issue to
    /// firstCoupon is shorter than a regular period the first coupon is paid pro rata; otherwise
    /// the long first period is split into regular quasi-coupon periods counted back from
    /// firstCoupon, and both the first coupon and the accrued interest are sums of their shares
    /// over those pieces.
    /// </summary>
    internal static double HoldingPeriodReturn(System.DateTime settlement, System.DateTime maturity, System.DateTime issue, System.DateTime firstCoupon, double rate, double yieldRate, double redemption, int frequency, int basis)
    {
        int months = 12 / frequency;
        int backMonths = -months;
        double periodDays = PeriodLengthInDays(settlement, maturity, frequency, basis);
        double couponCount = MonthsBetweenCoupons(settlement, maturity, frequency, basis);
        double frequencyValue = frequency;
        double issueToFirst = NonNegativeDayCount(issue, firstCoupon, basis);
        // Short first period: the first coupon pays issueToFirst / periodDays of a regular coupon
        // and is discounted by the share of a period left to firstCoupon, and coupon k by k − 1
        // plus that share.
        if (issueToFirst < periodDays)
        {
            double settlementToFirst = NonNegativeDayCount(settlement, firstCoupon, basis);
            double issueToSettlement = NonNegativeDayCount(issue, settlement, basis);
            double discountBase = yieldRate / frequencyValue + 1.0;
            double firstFraction = settlementToFirst / periodDays;
            double redemptionDiscount = System.Math.Pow(discountBase, couponCount - 1.0 + firstFraction);
            double redemptionValue = redemption / redemptionDiscount;
            double firstCouponValue = 100.0 * rate / frequencyValue * issueToFirst / periodDays / System.Math.Pow(discountBase, firstFraction);
            double couponValues = 0.0;
            for (int period = 2; period <= couponCount; period++)
            {
                double couponValue = 100.0 * rate / frequencyValue / System.Math.Pow(discountBase, period - 1 + firstFraction);
                couponValues += couponValue;
            }

            double couponRate = rate / frequencyValue;
            // Accrued interest is measured from issue to settlement in this case.
            double accruedInterest = issueToSettlement / periodDays * couponRate * 100.0;
            return redemptionValue + firstCouponValue + couponValues - accruedInterest;
        }

        // Long first period: the number of regular periods between issue and firstCoupon on the
        // schedule ending at firstCoupon.
        double quasiCount = MonthsBetweenCoupons(issue, firstCoupon, frequency, basis);
        System.DateTime couponDate = firstCoupon;
        double accrualRatio = 0.0;
        double accruedRatio = 0.0;
        double accrualDays = 0.0;
        double accruedDays = 0.0;
        // Walks back one quasi-period at a time from firstCoupon. Each piece adds its accrual
        // share (a whole period, except the earliest, which runs from issue) and its accrued share
        // (the overlap of the piece with issue to settlement), both as fractions of the piece's
        // length.
        for (double quasi = quasiCount; quasi >= 1.0; quasi--)
        {
            System.DateTime quasiStart = AddMonthsKeepEnd(couponDate, backMonths);
            double quasiDays = 0.0;
            // Basis 1 measures each piece in actual days; other bases use the regular period
            // length.
            if (basis == 1)
            {
                quasiDays = NonNegativeDayCount(quasiStart, couponDate, basis);
            }
            else
            {
                quasiDays = periodDays;
            }

            if (quasi > 1.0)
            {
                accrualDays = quasiDays;
            }
            else
            {
                accrualDays = NonNegativeDayCount(issue, couponDate, basis);
            }

            System.DateTime overlapStart = issue > quasiStart ? issue : quasiStart;
            System.DateTime overlapEnd = settlement < couponDate ? settlement : couponDate;
            accruedDays = NonNegativeDayCount(overlapStart, overlapEnd, basis);
            couponDate = quasiStart;
            accrualRatio += accrualDays / quasiDays;
            accruedRatio += accruedDays / quasiDays;
        }

        double toNextCoupon = 0.0;
        // Days from settlement to the next date on the firstCoupon schedule: counted directly for
        // bases 2 and 3, and as the period length minus the days elapsed otherwise.
        if (basis == 2 || basis == 3)
        {
            System.DateTime nextCoupon = NextCouponDate(settlement, firstCoupon, 12 / frequency);
            toNextCoupon = NonNegativeDayCount(settlement, nextCoupon, basis);
        }
        else
        {
            toNextCoupon = periodDays - DayCount(PreviousCouponDate(settlement, firstCoupon, 12 / frequency), settlement, 1, basis);
        }

        // Whole periods from settlement to firstCoupon as counted by CountPeriods, placed after
        // the next-coupon share in the discount exponents.
        double periodsBefore = CountPeriods(firstCoupon, settlement, months, basis, true);
        double remainingCoupons = MonthsBetweenCoupons(firstCoupon, maturity, frequency, basis);
        double discountFactor = yieldRate / frequencyValue + 1.0;
        double nextFraction = toNextCoupon / periodDays;
        // Redemption lies nextFraction + periodsBefore + remainingCoupons periods away; the first
        // coupon is discounted by nextFraction + periodsBefore, and coupon k after it by k more.
        double totalDiscount = System.Math.Pow(discountFactor, nextFraction + periodsBefore + remainingCoupons);
        double discountedRedemption = redemption / totalDiscount;
        double discountedFirstCoupon = 100.0 * rate / frequencyValue * accrualRatio / System.Math.Pow(discountFactor, periodsBefore + nextFraction);
        double discountedCoupons = 0.0;
        for (int period = 1; period <= remainingCoupons; period++)
        {
            double couponValue = 100.0 * rate / frequencyValue / System.Math.Pow(discountFactor, period + periodsBefore + nextFraction);
            discountedCoupons += couponValue;
        }

        double accruedInterestTotal = 100.0 * rate / frequencyValue * accruedRatio;
        return discountedRedemption + discountedFirstCoupon + discountedCoupons - accruedInterestTotal;
    }

    /// <summary>
    /// Price or yield of a bond whose last coupon period is irregular, per 100 of face value,
    /// working from lastInterest to maturity in quasi-coupon periods. The final payment is
    /// redemption plus a coupon scaled by the accrual share; with computePrice set it is discounted
    /// at simple interest over the remaining share and the accrued coupon subtracted, otherwise the
    /// yield matching yieldOrPrice is found in closed form.
    /// </summary>
    internal static double MacaulayDuration(System.DateTime settlement, System.DateTime maturity, System.DateTime lastInterest, double rate, double yieldOrPrice, double redemption, int frequency, int basis, bool computePrice)
    {
        double frequencyValue = frequency;
        int months = 12 / frequency;
        double quasiCount = MonthsBetweenCoupons(lastInterest, maturity, frequency, basis);
        System.DateTime periodStart = lastInterest;
        double accrualRatio = 0.0;
        double accruedRatio = 0.0;
        double accrualDays = 0.0;
        double accruedDays = 0.0;
        double remainingRatio = 0.0;
        // Each quasi-period runs months months forward from the previous end; the last one is cut
        // at maturity for the accrual share.
        for (double quasi = 1.0; quasi <= quasiCount; quasi++)
        {
            System.DateTime periodEnd = AddMonthsKeepEnd(periodStart, months);
            double quasiDays = BasisDayCount(periodStart, periodEnd, basis);
            if (quasi < quasiCount)
            {
                accrualDays = quasiDays;
            }
            else
            {
                accrualDays = BasisDayCount(periodStart, maturity, basis);
            }

            // Accrued days are the whole accrual of a piece ending before settlement, the part up
            // to settlement for the piece holding it, and none after.
            if (periodEnd < settlement)
            {
                accruedDays = accrualDays;
            }
            else if (periodStart < settlement)
            {
                accruedDays = NonNegativeDayCount(periodStart, settlement, basis);
            }
            else
            {
                accruedDays = 0.0;
            }

            // Remaining days are the overlap of settlement to maturity with the piece;
            // NonNegativeDayCount turns a non-overlap into 0.
            System.DateTime remainingStart = settlement > periodStart ? settlement : periodStart;
            System.DateTime remainingEnd = maturity < periodEnd ? maturity : periodEnd;
            double remainingDays = NonNegativeDayCount(remainingStart, remainingEnd, basis);
            periodStart = periodEnd;
            accrualRatio += accrualDays / quasiDays;
            accruedRatio += accruedDays / quasiDays;
            remainingRatio += remainingDays / quasiDays;
        }

        double couponAmount = 100.0 * rate / frequencyValue;
        double redemptionTotal = accrualRatio * couponAmount + redemption;
        double denominator = 0.0;
        double adjustment = 0.0;
        if (computePrice)
        {
            // Example: redemptionTotal 103, remainingRatio 0.5, yield 0.06, frequency 2,
            // accruedRatio 0.5 and coupon 3: 103 / 1.015 − 1.5 ≈ 99.978.
            denominator = remainingRatio * yieldOrPrice / frequencyValue + 1.0;
            adjustment = accruedRatio * couponAmount;
            return redemptionTotal / denominator - adjustment;
        }

        // The yield solves the same relation: what is received over what is paid (price plus
        // accrued coupon), less 1, annualised by frequency / remainingRatio.
        denominator = accruedRatio * couponAmount + yieldOrPrice;
        adjustment = frequencyValue / remainingRatio;
        return (redemptionTotal - denominator) / denominator * adjustment;
    }

    /// <summary>
    /// Degressive depreciation for one period of an asset bought part way through a period. The
    /// life 1 / rate picks a coefficient that multiplies the rate, the first period is prorated
    /// from purchased to firstPeriod and rounded, and later periods come from
    /// DegressiveDepreciation. Example: rate 0.15 gives life ≈ 6.67, 7 periods, coefficient 2.5 and
    /// a degressive rate of 0.375.
    /// </summary>
    internal static FormulaValue2 BreakEvenYield(double cost, System.DateTime purchased, System.DateTime firstPeriod, double salvage, double period, double rate, int basis)
    {
        // Negative inputs, salvage not below cost, purchased on or after firstPeriod, and basis 2
        // return ErrorValue.agsa.
        if (cost < 0.0 || salvage < 0.0 || salvage >= cost || period < 0.0 || purchased >= firstPeriod || rate < 0.0 || basis == 2)
        {
            return ErrorValue.agsa;
        }

        double life = 1.0 / rate;
        // Lives strictly between 0 and 3 or between 4 and 5 are rejected: rate 0.25 (life 4)
        // passes while rate 0.22 (life ≈ 4.55) does not.
        if (life > 0.0 && life < 3.0 || life > 4.0 && life < 5.0)
        {
            return ErrorValue.agsa;
        }

        double periods = System.Math.Ceiling(life);
        // A period past the rounded-up life returns NumberValue.aiug.
        if (cost == salvage || period > periods)
        {
            return NumberValue.aiug;
        }

        double coefficient = DepreciationCoefficient(periods);
        double degressiveRate = rate * coefficient;
        double yearDays = YearLength(purchased, basis);
        System.DateTime start = AdjustFebruaryEnd(purchased, basis);
        System.DateTime end = AdjustFebruaryEnd(firstPeriod, basis);
        // First-period amount: the share of a year between the adjusted dates times the degressive
        // rate and the cost.
        double firstDepreciation = DayCount(start, end, 1, basis) / yearDays * degressiveRate * cost;
        double firstAmount = 0.0;
        // When that share counts 0 days a full period's amount is taken and the schedule keeps its
        // length; a prorated first period adds one extra period.
        if (firstDepreciation == 0.0)
        {
            firstAmount = cost * degressiveRate;
        }
        else
        {
            firstAmount = firstDepreciation;
        }

        double totalPeriods = 0.0;
        if (firstDepreciation == 0.0)
        {
            totalPeriods = periods;
        }
        else
        {
            totalPeriods = periods + 1.0;
        }

        double depreciable = cost - salvage;
        double capped = 0.0;
        if (firstAmount > depreciable)
        {
            capped = depreciable;
        }
        else
        {
            capped = firstAmount;
        }

        // The first amount, capped at cost − salvage, is rounded to a whole number before it is
        // returned for period 0 or taken off cost for later periods.
        double rounded = RoundHalfAwayFromZero(capped);
        double result = 0.0;
        if (period == 0.0)
        {
            result = rounded;
        }
        else
        {
            // Later periods start from the cost left after the rounded first amount, with the
            // salvage floor applied inside DegressiveDepreciation.
            result = DegressiveDepreciation(1.0, 0.0, degressiveRate, cost - rounded, totalPeriods, period, salvage);
        }

        return new NumberValue(result);
    }

    /// <summary>
    /// Straight-line counterpart of BreakEvenYield: the first period is prorated at rate × cost
    /// from purchased to firstPeriod and capped at cost − salvage, and each later period takes rate
    /// × cost from what is left above salvage. Example: cost 1000, rate 0.2, salvage 100 and a
    /// first share of 0 days: first amount 200, then 200, 200, 200, 100 from the 700 left.
    /// </summary>
    internal static FormulaValue2 BreakEvenRate(double cost, System.DateTime purchased, System.DateTime firstPeriod, double salvage, double period, double rate, int basis)
    {
        if (cost < 0.0 || salvage < 0.0 || salvage >= cost || period < 0.0 || purchased >= firstPeriod || rate < 0.0 || basis == 2)
        {
            return ErrorValue.agsa;
        }

        double firstAmount;
        double yearDays = YearLength(purchased, basis);
        double periods = System.Math.Ceiling(1.0 / rate);
        System.DateTime start = AdjustFebruaryEnd(purchased, basis);
        System.DateTime end = AdjustFebruaryEnd(firstPeriod, basis);
        double firstDepreciation = DayCount(start, end, 1, basis) / yearDays * rate * cost;
        firstAmount = 0.0;
        if (firstDepreciation == 0.0)
        {
            firstAmount = cost * rate;
        }
        else
        {
            firstAmount = firstDepreciation;
        }

        double totalPeriods = 0.0;
        if (firstDepreciation == 0.0)
        {
            totalPeriods = periods;
        }
        else
        {
            totalPeriods = periods + 1.0;
        }

        double depreciable = cost - salvage;
        double capped = 0.0;
        if (firstAmount > depreciable)
        {
            capped = depreciable;
        }
        else
        {
            capped = firstAmount;
        }

        double result = 0.0;
        // A period past the schedule gives 0 here, where BreakEvenYield returns NumberValue.aiug,
        // and the life is not checked against coefficient ranges.
        if (cost == salvage || period > totalPeriods)
        {
            result = 0.0;
        }
        else if (period == 0.0)
        {
            result = capped;
        }
        else
        {
            // LinearDepreciation is asked for period `period`, charging rate × cost each time
            // against the amount left above salvage after the first period.
            double annual = rate * cost;
            double remaining = cost - salvage - capped;
            result = LinearDepreciation(1.0, annual, remaining, period);
        }

        return new NumberValue(result);
    }

    /// <summary>
    /// Modified internal rate of return over values[start] to values[end − 1]: negative flows are
    /// discounted at financeRate and positive flows at reinvestRate, and the ratio of the two is
    /// turned into a per-period rate over end − start − 1 periods. Example: values −100 and 110
    /// with both rates 0.1: negatives ≈ −90.909, positives 100, and (−100 × 1.1) / (−90.909 × 1.1)
    /// = 1.1, giving 0.1.
    /// </summary>
    internal static FormulaValue2 ModifiedInternalRateOfReturn(double[] values, int start, int end, double financeRate, double reinvestRate)
    {
        double positiveValue = 0.0;
        double negativeValue = 0.0;
        double financeFactor = 1.0;
        double reinvestFactor = 1.0;
        int count = 0;
        for (int index = start; index < end; index++)
        {
            double value = values[index];
            // Every flow, the first included, is discounted by one more power of 1 + financeRate,
            // so values[start] is already divided once; the final formula multiplies that factor
            // back.
            financeFactor *= financeRate + 1.0;
            if (value < 0.0)
            {
                negativeValue += value / financeFactor;
                // After the first positive flow, negative and zero flows still advance the count,
                // so reinvestFactor measures time from the first positive flow.
                if (count > 0)
                {
                    count++;
                    reinvestFactor *= reinvestRate + 1.0;
                }
            }
            else if (value > 0.0)
            {
                // The first positive flow starts the count, and each positive flow is divided by
                // (1 + reinvestRate)^count, count being 1 at the first one.
                count++;
                reinvestFactor *= reinvestRate + 1.0;
                positiveValue += value / reinvestFactor;
            }
            else if (count > 0)
            {
                count++;
                reinvestFactor *= reinvestRate + 1.0;
            }
        }

        // No positive flow or no negative flow returns ErrorValue.agrw.
        if (count < 1 || negativeValue == 0.0)
        {
            return ErrorValue.agrw;
        }

        return new NumberValue(System.Math.Pow(-positiveValue * System.Math.Pow(1.0 + reinvestRate, count) / (negativeValue * (1.0 + financeRate)), 1.0 / (end - start - 1.0)) - 1.0);
    }

    /// <summary>
    /// 30/360 count with US-style month-end rules: a 31st at the start becomes the 30th, and a 31st
    /// at the end becomes the 30th when adjustEnd is set or the start day is 30 or 31. Example: 31
    /// Jan to 31 Mar gives 2 × 30 + 0 = 60.
    /// </summary>
    private static double Days360(System.DateTime start, System.DateTime end, bool adjustEnd)
    {
        if (end.Day == 31)
        {
            if (adjustEnd || start.Day >= 30)
            {
                end = new System.DateTime(end.Year, end.Month, 30);
            }
        }

        if (start.Day == 31)
        {
            start = new System.DateTime(start.Year, start.Month, 30);
        }

        return Days360Raw(start, end);
    }

    /// <summary>
    /// 30/360 count with European rules: a 31st at either end becomes the 30th, and February dates
    /// are left as they are.
    /// </summary>
    private static double Days360European(System.DateTime start, System.DateTime end)
    {
        int endDay = end.Day;
        int startDay = start.Day;
        if (startDay == 31)
        {
            startDay = 30;
        }

        if (endDay == 31)
        {
            endDay = 30;
        }

        return Days360Raw(new System.DateTime(start.Year, start.Month, startDay), new System.DateTime(end.Year, end.Month, endDay));
    }

    /// <summary>
    /// Counts each year as 360 days and each month as 30 from the raw date parts. Example: 15 Jan
    /// 2024 to 10 Mar 2025 gives 360 + 60 − 5 = 415.
    /// </summary>
    private static double Days360Raw(System.DateTime start, System.DateTime end)
    {
        double years = end.Year - start.Year;
        double months = end.Month - start.Month;
        double days = end.Day - start.Day;
        return years * 360.0 + months * 30.0 + days;
    }

    /// <summary>
    /// Counts days as if every year had 365 days: 365 per whole year between the dates, plus the
    /// actual days from the start's anniversary in the end year to the end. Example: 1 Mar 2023 to
    /// 1 Mar 2024 gives 365 though 366 days pass.
    /// </summary>
    private static double Actual365Days(System.DateTime start, System.DateTime end)
    {
        System.DateTime adjustedStart = start;
        System.DateTime adjustedEnd = end;
        // A 29 Feb at either end becomes the 28th, which also keeps the anniversary date valid in
        // a non-leap end year.
        if (start.Day > 28 && start.Month == 2)
        {
            adjustedStart = new System.DateTime(adjustedStart.Year, adjustedStart.Month, 28);
        }

        if (end.Day > 28 && end.Month == 2)
        {
            adjustedEnd = new System.DateTime(adjustedEnd.Year, adjustedEnd.Month, 28);
        }

        System.DateTime anniversary = new System.DateTime(adjustedEnd.Year, adjustedStart.Month, adjustedStart.Day);
        // If the anniversary falls after the end date, the day difference is negative and takes
        // back part of the last whole year.
        return (adjustedEnd.Year - adjustedStart.Year) * 365 + DaysBetween(anniversary, adjustedEnd);
    }

    /// <summary>
    /// True when the next day is in a different month; DateTime.AddDays throws for the largest
    /// representable date.
    /// </summary>
    private static bool IsLastDayOfMonth(System.DateTime date)
    {
        int month = date.Month;
        date = date.AddDays(1.0);
        return date.Month != month;
    }

    /// <summary>
    /// February is measured as the day before 1 March of that year, so leap years give 29; other
    /// months come from a fixed table.
    /// </summary>
    private static int DaysInMonth(int year, int month)
    {
        switch (month)
        {
            case 2:
                {
                    System.DateTime nextMonth = new System.DateTime(year, month + 1, 1);
                    return nextMonth.AddDays(-1.0).Day;
                }

            case 4:
            case 6:
            case 9:
            case 11:
                return 30;
            default:
                return 31;
        }
    }

    /// <summary>
    /// Actual length in days of the coupon period holding settlement, looked up from the month of
    /// the previous coupon date with leap-year checks. Frequencies 1 and 2 have their own tables,
    /// and any other non-negative frequency uses the three-month table.
    /// </summary>
    private static int CouponPeriodDays(System.DateTime settlement, System.DateTime maturity, int frequency)
    {
        // Negative frequencies measure the period directly as the actual days from
        // PreviousCouponDate to NextCouponDate.
        if (frequency < 0)
        {
            return (int)DaysBetween(PreviousCouponDate(settlement, maturity, 12 / frequency), NextCouponDate(settlement, maturity, 12 / frequency));
        }

        if (frequency == 1)
        {
            System.DateTime previous = PreviousCouponDate(settlement, maturity, 1);
            // An annual period starting before 28 Feb holds that year's February, and one starting
            // after February holds the next year's. Example: previous coupon 15 Jan 2024 gives
            // 366.
            if (previous.Month < 2 || previous.Month == 2 && previous.Day < 28)
            {
                if (!IsLeapYear(previous.Year))
                {
                    return 365;
                }
                return 366;
            }

            if (previous.Month > 2)
            {
                if (!IsLeapYear(previous.Year + 1))
                {
                    return 365;
                }

                return 366;
            }

            // A start on 29 Feb counts 365 days; a start on 28 Feb counts 366 only when the next
            // year is leap and maturity is on a month's last day.
            if (previous.Day == 29)
            {
                return 365;
            }

            if (!IsLeapYear(previous.Year + 1) || !IsLastDayOfMonth(maturity))
            {
                return 365;
            }

            return 366;
        }

        if (frequency == 2)
        {
            System.DateTime previous = PreviousCouponDate(settlement, maturity, 6);
            // Semiannual periods are looked up by starting month. Example: a start in April or
            // June always spans 183 days, as in 15 Apr to 15 Oct.
            switch (previous.Month)
            {
                case 1:
                    if (!IsLeapYear(previous.Year))
                    {
                        return 181;
                    }

                    return 182;
                case 2:
                    if (maturity.Day > 28 && previous.Year + 1 == maturity.Year || IsLeapYear(previous.Year))
                    {
                        return 182;
                    }

                    return 181;
                case 4:
                case 6:
                    return 183;
                case 3:
                case 5:
                case 7:
                    if (!IsLastDayOfMonth(maturity))
                    {
                        return 184;
                    }

                    return 183;
                case 8:
                    if (previous.Year + 1 < maturity.Year)
                    {
                        return 184;
                    }

                    if (!IsLeapYear(previous.Year + 1))
                    {
                        if (maturity.Day >= 28)
                        {
                            return 181;
                        }

                        return 184;
                    }

                    if (maturity.Day >= 29)
                    {
                        return 182;
                    }

                    return 184;
                case 9:
                case 11:
                    if (!IsLeapYear(previous.Year + 1))
                    {
                        return 181;
                    }

                    return 182;
                case 10:
                case 12:
                    if (!IsLeapYear(previous.Year + 1))
                    {
                        if (maturity.Day >= 30)
                        {
                            return 181;
                        }

                        return 182;
                    }

                    if (maturity.Day >= 30)
                    {
                        return 182;
                    }

                    return 183;
            }
        }
        else
        {
            System.DateTime previous = PreviousCouponDate(settlement, maturity, 3);
            // Quarterly periods are looked up the same way. Example: a start in March spans 92
            // days, as in 15 Mar to 15 Jun.
            switch (previous.Month)
            {
                case 1:
                    if (!IsLeapYear(previous.Year))
                    {
                        return 90;
                    }
                    return 91;
                case 2:
                    if (IsLeapYear(previous.Year))
                    {
                        if (previous.Day < 29 || !IsLastDayOfMonth(maturity))
                        {
                            return 90;
                        }

                        return 91;
                    }

                    if (previous.Day < 28 || !IsLastDayOfMonth(maturity))
                    {
                        return 89;
                    }

                    return 90;
                case 4:
                case 9:
                    return 91;
                case 3:
                case 5:
                case 6:
                case 7:
                case 8:
                case 10:
                    return 92;
                case 11:
                    // A late-November start loses the days February cannot reach: 30 Nov gives 92
                    // − 2 = 90 when the next year is not leap.
                    if (previous.Day < 29)
                    {
                        return 92;
                    }

                    if (IsLeapYear(previous.Year + 1))
                    {
                        return 92 - (previous.Day - 29);
                    }

                    return 92 - (previous.Day - 28);
                case 12:
                    if (!IsLeapYear(previous.Year + 1))
                    {
                        return 90;
                    }

                    return 91;
            }
        }

        return 0;
    }

    /// <summary>
    /// Adds months while keeping month-end dates at month end: a date on its month's last day is
    /// treated as day 31, and a result that AddMonths clipped moves to the target month's last day.
    /// Example: 30 Apr plus one month gives 31 May, while 31 Jan plus one month stays at February's
    /// last day.
    /// </summary>
    private static System.DateTime AddMonthsKeepEnd(System.DateTime date, int months)
    {
        int day = date.Day;
        if (day < 31 && IsLastDayOfMonth(date))
        {
            day = 31;
        }

        System.DateTime shifted = date.AddMonths(months);
        if (shifted.Day < day)
        {
            int lastDay = DaysInMonth(shifted.Year, shifted.Month);
            if (lastDay > shifted.Day)
            {
                return new System.DateTime(shifted.Year, shifted.Month, System.Math.Min(lastDay, day));
            }
        }

        return shifted;
    }

    /// <summary>
    /// Day count under a basis code: 0 is US 30/360, 1 actual days, 2 and 3 actual days when mode
    /// is 1 (otherwise 30/360 or the 365-day count), 4 European 30/360, and any other code 0. Each
    /// call in this class passes mode 1.
    /// </summary>
    private static double DayCount(System.DateTime start, System.DateTime end, byte mode, int basis)
    {
        switch (basis)
        {
            case 0:
                return Days360(start, end, false);
            case 1:
                return DaysBetween(start, end);
            case 2:
                if (mode == 1)
                {
                    return DaysBetween(start, end);
                }

                return Days360(start, end, false);
            case 3:
                if (mode == 1)
                {
                    return DaysBetween(start, end);
                }

                return Actual365Days(start, end);
            case 4:
                return Days360European(start, end);
            default:
                return 0.0;
        }
    }

    /// <summary>
    /// Year length for the basis: 360 for 0, 2, 4 and unknown codes, 365 for 3, and for basis 1 the
    /// actual year length, or the average of the calendar years spanned when the dates are more
    /// than a year apart.
    /// </summary>
    private static double DaysInYear(System.DateTime start, System.DateTime end, int basis)
    {
        switch (basis)
        {
            case 0:
                return 360.0;
            case 1:
                if (!IsWithinOneYear(start, end))
                {
                    // Example: 1 Jun 2023 to 1 Mar 2025 spans 2023 to 2025, 1096 days over 3
                    // years, ≈ 365.33.
                    double years = end.Year - start.Year + 1;
                    return DaysBetween(new System.DateTime(start.Year, 1, 1), new System.DateTime(end.Year + 1, 1, 1)) / years;
                }

                // Within a year, 366 is used when both dates are in the same leap year, the end is
                // 29 Feb, or the span includes a 29 Feb.
                if (UsesLeapYear(start, end))
                {
                    return 366.0;
                }

                return 365.0;
            case 2:
                return 360.0;
            case 3:
                return 365.0;
            case 4:
                return 360.0;
            default:
                return 360.0;
        }
    }

    /// <summary>
    /// True for dates in the same year, or in consecutive years with the end not past the start's
    /// month and day. Example: 10 Mar 2024 to 10 Mar 2025 counts, 10 Mar 2024 to 11 Mar 2025 does
    /// not.
    /// </summary>
    private static bool IsWithinOneYear(System.DateTime start, System.DateTime end)
    {
        return start.Year == end.Year || end.Year == start.Year + 1 && (start.Month > end.Month || start.Month == end.Month && start.Day >= end.Day);
    }

    private static bool UsesLeapYear(System.DateTime start, System.DateTime end)
    {
        if (start.Year == end.Year && IsLeapYear(start.Year) || end.Month == 2 && end.Day == 29)
        {
            return true;
        }

        return SpansLeapDay(start, end);
    }

    /// <summary>
    /// Whether a 29 Feb lies between dates in the same or consecutive years; longer spans give
    /// false. Within one leap year the start must be in January or February and the end after
    /// February; across two years the start year's February or the end year's can count.
    /// </summary>
    private static bool SpansLeapDay(System.DateTime start, System.DateTime end)
    {
        if (start.Year == end.Year && IsLeapYear(start.Year))
        {
            return start.Month <= 2 && end.Month > 2;
        }

        if (start.Year == end.Year)
        {
            return false;
        }

        if (end.Year == start.Year + 1)
        {
            if (IsLeapYear(start.Year))
            {
                return start.Month <= 2;
            }

            return IsLeapYear(end.Year) && end.Month > 2;
        }

        return false;
    }

    /// <summary>
    /// Gregorian rule: 2024 and 2000 are leap years, 1900 is not.
    /// </summary>
    private static bool IsLeapYear(int year)
    {
        return year % 4 == 0 && year % 100 != 0 || year % 400 == 0;
    }

    /// <summary>
    /// Basis 1 uses the length of the date's own calendar year; other bases reuse DaysInYear with a
    /// zero-length span.
    /// </summary>
    private static double YearLength(System.DateTime date, int basis)
    {
        if (basis == 1)
        {
            if (IsLeapYear(date.Year))
            {
                return 366.0;
            }

            return 365.0;
        }

        return DaysInYear(date, date, basis);
    }

    /// <summary>
    /// For bases 1 and 3, 28 or 29 Feb in a leap year becomes 28 Feb; other dates and bases pass
    /// through.
    /// </summary>
    private static System.DateTime AdjustFebruaryEnd(System.DateTime date, int basis)
    {
        if (basis == 1 || basis == 3)
        {
            if (IsLeapYear(date.Year) && date.Month == 2 && date.Day >= 28)
            {
                return new System.DateTime(date.Year, date.Month, 28);
            }
        }

        return date;
    }

    /// <summary>
    /// Day count with mode 1, where a reversed pair of dates counts as 0.
    /// </summary>
    private static double NonNegativeDayCount(System.DateTime start, System.DateTime end, int basis)
    {
        return System.Math.Max(DayCount(start, end, 1, basis), 0.0);
    }

    /// <summary>
    /// Number of whole steps of months months from start before target is reached: the loop steps
    /// forward until it reaches or passes target, with the count starting at −1. Example: start 1
    /// Jan, target 1 Oct, months 6: steps to 1 Jul (0) and 1 Jan (1), giving 1; with target 1 Jul
    /// it gives 0.
    /// </summary>
    private static int CountPeriods(System.DateTime target, System.DateTime start, int months, int basis, bool flag)
    {
        if (months > 0 && target < start || months <= 0 && start < target)
        {
            return 0;
        }

        int count = -1;
        System.DateTime current = start;
        while (current < target)
        {
            current = AddMonthsKeepEnd(current, months);
            count++;
        }

        return count;
    }

    /// <summary>
    /// Basis 0 counts with Days360 forcing the end day, unlike DayCount's basis 0; both paths turn
    /// a negative count into 0.
    /// </summary>
    private static double BasisDayCount(System.DateTime start, System.DateTime end, int basis)
    {
        if (basis == 0)
        {
            return NonNegativeDays360(start, end);
        }

        return NonNegativeDayCount(start, end, basis);
    }

    private static double NonNegativeDays360(System.DateTime start, System.DateTime end)
    {
        return System.Math.Max(Days360(start, end, true), 0.0);
    }

    /// <summary>
    /// Coefficient for the rounded-up life: 1.5 for 3 to 4, 2.0 for 5 to 6, 2.5 above 6, and 1.0
    /// otherwise.
    /// </summary>
    private static double DepreciationCoefficient(double life)
    {
        if (life >= 3.0 && life <= 4.0)
        {
            return 1.5;
        }

        if (life >= 5.0 && life <= 6.0)
        {
            return 2.0;
        }

        if (life > 6.0)
        {
            return 2.5;
        }

        return 1.0;
    }

    /// <summary>
    /// Rounds halves away from zero: 2.5 gives 3 and −2.5 gives −3; zero takes the second branch
    /// and stays 0.
    /// </summary>
    private static double RoundHalfAwayFromZero(double value)
    {
        if (value > 0.0)
        {
            return System.Math.Floor(value + 0.5);
        }

        return System.Math.Ceiling(value - 0.5);
    }

    /// <summary>
    /// Absolute tolerance 0.0001, used to compare derived period counts.
    /// </summary>
    private static bool NearlyEqual(double left, double right)
    {
        return System.Math.Abs(left - right) < 0.0001;
    }

    /// <summary>
    /// Recursive degressive schedule: each call advances period by one, takes rate × residual (or
    /// half the residual when two periods remain), caps it by the amount above salvage and recurses
    /// on the reduced residual. The call for targetPeriod t returns the t-th amount, rounded.
    /// Example: from period 1 with targetPeriod 1, one amount is computed at period 2, and the next
    /// call, with 2 &gt; 1, returns it.
    /// </summary>
    private static double DegressiveDepreciation(double period, double depreciation, double rate, double residual, double totalPeriods, double targetPeriod, double salvage)
    {
        // Stops once period has passed targetPeriod; the depreciation carried in is the last
        // amount computed, or the 0 from the first call when targetPeriod is below 1.
        if (period > targetPeriod)
        {
            return RoundHalfAwayFromZero(depreciation);
        }

        period++;
        double remainingPeriods = totalPeriods - period;
        double amount;
        if (NearlyEqual(totalPeriods - period, 2.0))
        {
            amount = residual * 0.5;
        }
        else
        {
            amount = residual * rate;
        }

        // From here on the rate is 1, so any later period takes the whole residual above salvage.
        if (NearlyEqual(remainingPeriods, 2.0))
        {
            rate = 1.0;
        }

        // When the amount would take the residual below salvage, only the part above salvage is
        // taken, and once nothing is left above salvage the later periods return 0.
        if (amount > residual - salvage)
        {
            if (residual - salvage < 0.0)
            {
                depreciation = 0.0;
            }
            else
            {
                depreciation = residual - salvage;
            }
        }
        else
        {
            depreciation = amount;
        }

        residual -= depreciation;
        return DegressiveDepreciation(period, depreciation, rate, residual, totalPeriods, targetPeriod, salvage);
    }

    /// <summary>
    /// Recursive straight-line schedule: each call charges the fixed amount capped by what remains,
    /// reduces remaining and recurses, and the call for targetPeriod t returns the t-th charge.
    /// Example: 200 per period against 500 gives 200, 200, 100 and then 0.
    /// </summary>
    private static double LinearDepreciation(double period, double depreciation, double remaining, double targetPeriod)
    {
        if (period > targetPeriod)
        {
            return depreciation;
        }

        // Once remaining reaches 0 every later charge is 0, so a target past the end of the
        // schedule returns 0.
        depreciation = depreciation > remaining ? remaining : depreciation;
        double left = remaining - depreciation;
        remaining = left < 0.0 ? 0.0 : left;
        return LinearDepreciation(period + 1.0, depreciation, remaining, targetPeriod);
    }
}
