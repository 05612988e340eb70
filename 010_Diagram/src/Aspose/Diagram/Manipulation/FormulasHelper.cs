/*
 * Three helpers for formula handling. FormulasHelper walks an object graph by reflection and
 * overwrites every reachable property named F; it also picks a small denominator for a fraction.
 * FunctionsKeeper and OperatorsKeeper each fill a Hashtable once in their constructor, mapping a
 * name or symbol to a one-element MethodInvoker array that points at a public method of the same
 * instance. Their dispatch methods look the key up and call that method through MethodInfo.Invoke,
 * returning NaN or an empty string for unknown keys. A name returned by GetKnownFunction is a
 * valid key for FunctionsKeeper's dispatch methods.
 */
using Aspose.Diagram;
using System;
using System.Collections;
using System.Reflection;
using Aspose.Diagram.Manipulation;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Aspose.Diagram.Manipulation
{
	internal class FormulasHelper
	{
		#region Constructors

		public FormulasHelper()
		{

		}

		#endregion

		#region Methods

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public static void SetEmptyFormulas(Object obj)
		{
			// Every F property the walk reaches becomes the empty string.
			RewriteFormulas(obj, String.Empty);
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public static void SetInheritedFormulas(Object obj)
		{
			// Every F property the walk reaches becomes the text Inh.
			RewriteFormulas(obj, "Inh");
		}

		/// <summary>
		/// Depth-first over public, non-indexed properties. The value of any property whose type
		/// has public properties is visited before that property's own name is checked, and a
		/// property named F is then assigned newValue, so its type must accept a string. Null
		/// values end a branch.
		/// </summary>
		public static void RewriteFormulas(Object obj, String newValue)
		{
			if (obj == null)
			{
				return;
			}

			// ParentContext and Diagram objects are neither rewritten nor entered, so the walk
			// stays below them.
			if ((obj is ParentContext) || (obj is Diagram))
			{
				return;
			}

			PropertyInfo[] propsInfo = obj.GetType().GetProperties();

			foreach (PropertyInfo pi in propsInfo)
			{
				// An indexer cannot be read with a null index list without throwing, so it is
				// skipped.
				if (pi.GetIndexParameters().Length > 0)
				{
					continue;
				}

				Type piType = pi.PropertyType;
				PropertyInfo[] props = piType.GetProperties();
				Object value = pi.GetValue(obj, null);

				if (props.Length > 0)
				{
					RewriteFormulas(value, newValue);
				}

				// The name test is exact and case-sensitive.
				if (pi.Name == "F")
				{
					pi.SetValue(obj, newValue, null);
				}

			}
		}


        /// <summary>
        /// Finds the denominator from 2 to 99 that brings decimalPart closest to a whole number; on
        /// a tie the smaller denominator wins because of &lt;. Example: 0.333 gives 3, since
        /// 0.333*3 = 0.999 is 0.001 away.
        /// </summary>
        public static int CalcDenominator(double decimalPart)
        {
            int index = 2;
            // min starts at 1, above the largest possible distance of 0.5, so denominator 2 is
            // always recorded first.
            double min = 1;
            for (int i = 2; i < 100; i++)
            {
                double result = decimalPart * i;
                // The fractional part is turned into the distance to the nearest whole number. For
                // 0.25: i=2 gives 0.5, distance 0.5; i=3 gives 0.75, distance 0.25; i=4 gives 0,
                // distance 0. No later distance is below 0, so 4 is returned.
                result = result - Math.Floor(result);
                if (result < 0.5)
                {
                    if (result < min)
                    {
                        min = result;
                        index = i;
                    }
                }
                else
                {
                    result = 1 - result;
                    if (result < min)
                    {
                        min = result;
                        index = i;
                    }
                }
            }
            return index;
        }
        #endregion
    }


    internal class FunctionsKeeper
    {
        private Hashtable functions;

        public FunctionsKeeper()
        {
            this.functions = new Hashtable();

            this.Init();
        }

        private void Init()
        {
            // Each key must match a public method name exactly, because the invoker receives that
            // name as text. Hashtable.Add throws on a duplicate key.
            functions.Add("STRSAME", new MethodInvoker[] { new MethodInvoker(this, "STRSAME") });

            functions.Add("BITAND", new MethodInvoker[] { new MethodInvoker(this, "BITAND") });

            functions.Add("OR", new MethodInvoker[] { new MethodInvoker(this, "OR") });

            functions.Add("AND", new MethodInvoker[] { new MethodInvoker(this, "AND") });

            functions.Add("NOT", new MethodInvoker[] { new MethodInvoker(this, "NOT") });

            functions.Add("SIGN", new MethodInvoker[] { new MethodInvoker(this, "SIGN") });

            functions.Add("ATAN2", new MethodInvoker[] { new MethodInvoker(this, "ATAN2") });

            functions.Add("SIN", new MethodInvoker[] { new MethodInvoker(this, "SIN") });

            functions.Add("COS", new MethodInvoker[] { new MethodInvoker(this, "COS") });

            functions.Add("ACOS", new MethodInvoker[] { new MethodInvoker(this, "ACOS") });

            functions.Add("IF", new MethodInvoker[] { new MethodInvoker(this, "IF") });

            functions.Add("TAN", new MethodInvoker[] { new MethodInvoker(this, "TAN") });

            functions.Add("SQRT", new MethodInvoker[] { new MethodInvoker(this, "SQRT") });

            functions.Add("ABS", new MethodInvoker[] { new MethodInvoker(this, "ABS") });

            functions.Add("INDEX", new MethodInvoker[] { new MethodInvoker(this, "INDEX") });

            functions.Add("FORMAT", new MethodInvoker[] { new MethodInvoker(this, "FORMAT") });

            functions.Add("LOOKUP", new MethodInvoker[] { new MethodInvoker(this, "LOOKUP") });

            functions.Add("MAX", new MethodInvoker[] { new MethodInvoker(this, "MAX") });

            functions.Add("MIN", new MethodInvoker[] { new MethodInvoker(this, "MIN") });

            functions.Add("BOUND", new MethodInvoker[] { new MethodInvoker(this, "BOUND") });

        }

        /// <summary>
        /// Case-sensitive prefix test in Hashtable enumeration order, which is not Init's order. No
        /// registered name is a prefix of another, so for this set the order does not change the
        /// result. "SQRT(9)" gives SQRT, and text with no known prefix gives the empty string.
        /// </summary>
        public String GetKnownFunction(String formula)
        {
            foreach (object functionName in this.functions.Keys)
            {
                if (formula.StartsWith((String)functionName))
                {
                    return (String)functionName;
                }
            }
            return String.Empty;
        }

        #region functions

        public double STRSAME(String[] args)
        {
            String arg1 = args[0];
            String arg2 = args[1];

            // Only the second argument loses its surrounding quotes, so ("abc", "\"abc\"") gives 1
            // but ("\"abc\"", "abc") gives 0. The comparison is ordinal.
            return (arg1.Equals(arg2.TrimStart('\"').TrimEnd('\"')) ? 1 : 0);
        }

        public double BITAND(double[] args)
        {
            // Both operands are cast to long before the AND. Example:
            // 6 & 3 = 2.
            return ((long)args[0] & (long)args[1]);
        }

        /// <summary>
        /// Truth means exactly 1 in NOT, OR and AND: NOT(2) is 1 and AND(1, 2) is 0.
        /// </summary>
        public double NOT(double[] args)
        {
            return (args[0] == 1) ? 0 : 1;
        }

        public double OR(double[] args)
        {
            return ((args[0] == 1) || (args[1] == 1)) ? 1 : 0;
        }

        public double AND(double[] args)
        {
            return ((args[0] == 1) && (args[1] == 1)) ? 1 : 0;
        }

        /// <summary>
        /// If the second argument is a double, a first argument of exactly 1 picks args[1], else
        /// args[2]. Otherwise all three are read as strings, and only the text true picks args[1].
        /// </summary>
        public Object IF(Object[] args)
        {
            if (args[1] is double)
            {
                return ((double)args[0] == 1) ? (double)args[1] : (double)args[2];
            }

            if ((string)args[0] == "true")
            {
                return (string)args[1];
            }
            else
            {
                return (string)args[2];
            }
        }

        public double SIGN(double[] args)
        {
            if (args[0] > 0)
            {
                return 1.0;
            }
            if (args[0] < 0)
            {
                return -1.0;
            }
            return 0.0;
        }

        /// <summary>
        /// Math.Atan2 takes y first, so args[0] is the vertical component; the result is in
        /// radians.
        /// </summary>
        public double ATAN2(double[] args)
        {
            return Math.Atan2(args[0], args[1]);
        }

        public double SIN(double[] args)
        {
            return Math.Sin(args[0]);
        }

        public double COS(double[] args)
        {
            return Math.Cos(args[0]);
        }

        public double ACOS(double[] args)
        {
            return Math.Acos(args[0]);
        }

        public double TAN(double[] args)
        {
            return Math.Tan(args[0]);
        }

        public double SQRT(double[] args)
        {
            return Math.Sqrt(args[0]);
        }

        public double ABS(double[] args)
        {
            return Math.Abs(args[0]);
        }

        /// <summary>
        /// min holds the running maximum. An empty array returns Double.MinValue, MAX(3, 7, -1)
        /// returns 7, and any NaN makes the result NaN.
        /// </summary>
        public double MAX(double[] args)
        {
            double min = Double.MinValue;
            double d;
            foreach (object arg in args)
            {
                d = (double)arg;
                min = Math.Max(min, d);
            }
            return min;
        }

        /// <summary>
        /// INDEX("1", "a;b;c") gives "b": the position is zero-based and must lie within the list.
        /// Any other argument shape gives the empty string.
        /// </summary>
        public String INDEX(String[] args)
        {
            if (DataConversionHelper.IsNumericString(args[0]) && (args.Length == 2))
            {
                int index = ValueFormatter.ParseIntStrict(args[0]);
                String s = args[1];
                String[] s1 = s.Split(new char[] { ';' });
                return s1[index];
            }
            return String.Empty;
        }

        /// <summary>
        /// Arguments are value, pattern and kind. Any other count gives the empty string, and an
        /// unrecognised kind returns the value unchanged.
        /// </summary>
        public String FORMAT(Object[] args)
        {
            String result = String.Empty;
            if (args.Length == 3)
            {
                String val1 = (String)args[0];
                String val2 = (String)args[1];
                result = val1;
                switch ((String)args[2])
                {
                    case "STRD":
                        CultureInfo ci = null;
                        // The loop has no break, so the last specific culture whose short date
                        // pattern equals the pattern is the one used.
                        foreach (CultureInfo tci in CultureInfo.GetCultures(CultureTypes.AllCultures))
                        {
                            if (!tci.IsNeutralCulture)
                            {
                                if (val2 == tci.DateTimeFormat.ShortDatePattern)
                                     ci = tci;
                            }
                        }

                        // With no match, a hu-HU culture with ShortDatePattern set to the
                        // requested pattern is passed to ParseDateValue instead.
                        if (ci == null)
                        {
                            ci = new CultureInfo("hu-HU", true);
                            ci.DateTimeFormat.ShortDatePattern = val2;
                        }

                        if (ci != null)
                        {
                            result = TextShapeRenderer.ParseDateValue(val1, ci);
                        }
                        break;
                    case "NUMF":
                        if (DataConversionHelper.IsNumericString(val1))
                        {
                            double d = DataConversionHelper.ParseInvariantDouble(val1);
                            // Only patterns starting with "#.#" are handled. The digit count is
                            // the number of characters after the first '.'; for example "#.##"
                            // gives F2.
                            if (val2.StartsWith("#.#"))
                            {
                                result = String.Empty;
                                int index = val2.IndexOf('.');
                                if (index != -1)
                                {
                                    int l = val2.Substring(index).Length - 1;
                                    // For value "3.14159" with pattern "#.##": index is 1, l = 3 -
                                    // 1 = 2, and the result is "3.14" with an invariant decimal
                                    // point.
                                    result += (d.ToString("F" + l, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        break;
                    case "ACTV":
                        result = val1;
                        break;
                    case "URLF":
                        result = val1;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the zero-based position of the first token equal to args[0], or NaN if none
        /// matches. Two arguments split on ';', three split on any character of args[2].
        /// LOOKUP("b", "a,b", ",") gives 1, and any other argument count returns Double.MaxValue.
        /// </summary>
        public double LOOKUP(String[] args)
        {
            double min = Double.MaxValue;
            if (args.Length == 2)
            {
                String s = args[1];
                String[] s1 = s.Split(new char[] { ';' });

                for (int j = 0; j < s1.Length; j++)
                {
                    String arg = s1[j];
                    if (arg.Equals(args[0]))
                    {
                        return j;
                    }
                }
                return Double.NaN;
            }
            if (args.Length == 3)
            {

                String[] tokens = args[1].Split(args[2].ToCharArray());
                for (int j = 0; j < tokens.Length; j++)
                {
                    String arg = tokens[j];
                    if (arg == args[0])
                    {
                        return j;
                    }
                }
                return Double.NaN;
            }
            return min;
        }

        /// <summary>
        /// An empty array gives Double.MaxValue, and a NaN argument makes the result NaN.
        /// </summary>
        public double MIN(double[] args)
        {
            double min = Double.MaxValue;
            double d;
            foreach (object arg in args)
            {
                d = (double)arg;
                min = Math.Min(min, d);
            }
            return min;
        }

        /// <summary>
        /// Arguments are x, lowerLimit, an x flag, a lower flag and xMax; the first rule that
        /// applies wins. A non-zero x flag keeps x. Otherwise a non-zero lower flag turns a
        /// negative x into 0, and otherwise x is clamped to [lowerLimit, xMax]. (12, 2, 0, 0, 10)
        /// gives 10. Any count other than five returns args[0].
        /// </summary>
        public double BOUND(double[] args)
        {
            if ((args == null) || (args.Length != 5))
            {
                return args[0];
            }
            double x = args[0];
            double lowerLimit = args[1];
            bool xValidBit = args[2] != 0;
            bool lowerLimitValidBit = args[3] != 0;
            double xMax = args[4];

            if (xValidBit)
            {
                return x;
            }
            else if (lowerLimitValidBit && x < 0)
            {
                return 0;
            }
            else if (x < lowerLimit)
            {
                return lowerLimit;
            }
            else if (x > xMax)
            {
                return xMax;
            }
            return x;
        }


        #endregion

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        public String CalculateString(String key, String[] prms)
        {
            if (functions.ContainsKey(key))
            {
                MethodInvoker[] functionEntry = (MethodInvoker[])functions[key];
                MethodInfo mi;
                try
                {
                    Object[] objs = new Object[1];
                    objs[0] = prms;
                    mi = functionEntry[0].GetMethod2();
                    return (String)mi.Invoke(functionEntry[0].GetTarget(), objs);
                }
                catch (Exception e)
                {
                    // MethodInvoke wraps any exception thrown inside the function in
                    // TargetInvocationException, and that wrapper is what is rethrown here.
                    throw e;
                }
            }
            return String.Empty;
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        public double Calculate(String key, String[] prms)
        {
            if (functions.ContainsKey(key))
            {
                MethodInvoker[] functionEntry = (MethodInvoker[])functions[key];
                MethodInfo mi;
                try
                {
                    Object[] objs = new Object[1];
                    objs[0] = prms;
                    mi = functionEntry[0].GetMethod2();
                    return (double)mi.Invoke(functionEntry[0].GetTarget(), objs);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return Double.NaN;
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        public double Calculate(String key, double[] prms)
        {
            if (functions.ContainsKey(key))
            {
                MethodInvoker[] functionEntry = (MethodInvoker[])functions[key];
                MethodInfo mi;
                try
                {
                    Object[] objs = new Object[1];
                    objs[0] = prms;

                    // IF is answered inline because its parameter is Object[], and a double[]
                    // cannot be passed as Object[] in the reflective call. Fewer than three values
                    // give NaN.
                    if (key == "IF")
                    {
                        if (prms.Length < 3)
                        {
                            return Double.NaN;
                        }
                        else
                        {
                            return ((prms[0] == 1) ? prms[1] : prms[2]);
                        }
                    }

                    // A NaN first value returns NaN for every function without calling it. prms
                    // therefore needs at least one element.
                    if (Double.IsNaN(prms[0]))
                    {
                        return Double.NaN;
                    }

                    mi = functionEntry[0].GetMethod2();
                    return (double)mi.Invoke(functionEntry[0].GetTarget(), objs);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return Double.NaN;
        }

        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "prms")]
        public double Refresh(String key, String[] prms)
        {
            if (functions.ContainsKey(key))
            {
                MethodInvoker[] functionEntry = (MethodInvoker[])functions[key];
                MethodInfo mi;
                try
                {
                    Object[] objs = new Object[1];
                    objs[0] = prms;
                    mi = functionEntry[0].GetMethod2();
                    return (double)mi.Invoke(functionEntry[0].GetTarget(), objs);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return Double.NaN;
        }
    }

    internal class OperatorsKeeper
    {
        private Hashtable operators;

        public OperatorsKeeper()
        {
            this.operators = new Hashtable();

            this.Init();
        }

        public Boolean IsOperator(String key)
        {
            return operators.Contains(key);
        }

        /// <summary>
        /// The highest GetPriority over the names' ToString text. {"+", "*"} gives 3, and an empty
        /// array gives 0.
        /// </summary>
        public int GetMaxPriority(Object[] operatorNames)
        {
            int maxPriority = 0;
            int priorityN;
            foreach (Object op in operatorNames)
            {
                priorityN = GetPriority(op.ToString());
                if (priorityN > maxPriority)
                {
                    maxPriority = priorityN;
                }
            }
            return maxPriority;
        }

        /// <summary>
        /// Symbols not listed here, including &lt; and &gt;, rank 0.
        /// </summary>
        public int GetPriority(String operatorName)
        {
            if ((operatorName == "^") || (operatorName == "*"))
            {
                return 3;
            }
            if ((operatorName == "/") || (operatorName == "-"))
            {
                return 2;
            }
            if ((operatorName == "+") || (operatorName == "."))
            {
                return 1;
            }
            return 0;
        }

        [SuppressMessage("Microsoft.Security", "CA2135:SecurityRuleSetLevel2MethodsShouldNotBeProtectedWithLinkDemandsFxCopRule")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "prms")]
        public double Calculate(String key, double value1, double value2)
        {
            // value1 is the left operand: ("-", 5, 2) gives 3, and ("/", 1, 0) gives positive
            // infinity under IEEE division.
            if (operators.ContainsKey(key))
            {
                MethodInvoker[] functionEntry = (MethodInvoker[])operators[key];
                MethodInfo mi;
                try
                {
                    Object[] objs = new Object[2];
                    objs[0] = value1;
                    objs[1] = value2;
                    mi = functionEntry[0].GetMethod2();
                    return (double)mi.Invoke(functionEntry[0].GetTarget(), objs);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return Double.NaN;
        }

        private void Init()
        {
            operators.Add("^", new MethodInvoker[] { new MethodInvoker(this, "Pow") });

            // . and * both call Multiply and differ only in priority.
            operators.Add(".", new MethodInvoker[] { new MethodInvoker(this, "Multiply") });

            operators.Add("-", new MethodInvoker[] { new MethodInvoker(this, "Subtract") });

            operators.Add("+", new MethodInvoker[] { new MethodInvoker(this, "Add") });

            operators.Add("*", new MethodInvoker[] { new MethodInvoker(this, "Multiply") });

            operators.Add("/", new MethodInvoker[] { new MethodInvoker(this, "Divide") });

            // "<" calls LessThan, which returns 1 when value1 < value2, and ">" calls LargerThan.
            operators.Add("<", new MethodInvoker[] { new MethodInvoker(this, "LessThan") });

            operators.Add(">", new MethodInvoker[] { new MethodInvoker(this, "LargerThan") });
        }

        public double Pow(double value1, double value2)
        {
            return Math.Pow(value1, value2);
        }

        public double Multiply(double value1, double value2)
        {
            return (value1 * value2);
        }

        public double Add(double value1, double value2)
        {
            return (value1 + value2);
        }

        public double Divide(double value1, double value2)
        {
            return (value1 / value2);
        }

        public double Subtract(double value1, double value2)
        {
            return (value1 - value2);
        }

        /// <summary>
        /// The comparisons return 1 or 0 because Calculate unboxes every result as a double. Any
        /// NaN operand gives 0.
        /// </summary>
        public double LargerThan(double value1, double value2)
        {
            return (((value1 > value2)) ? 1 : 0);
        }

        public double LessThan(double value1, double value2)
        {
            return (((value1 < value2)) ? 1 : 0);
        }

        /// <summary>
        /// Exact floating-point equality, so Equal(NaN, NaN) is 0.
        /// </summary>
        public double Equal(double value1, double value2)
        {
            return ((value1 == value2) ? 1 : 0);
        }

    }
}
