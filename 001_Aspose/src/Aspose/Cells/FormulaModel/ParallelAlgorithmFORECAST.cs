/*
 * Fits a least-squares line to paired values, taking value1 as y and value2 as x. Process adds
 * each pair, or a pair repeated count times, to running sums and a count. Result turns these into
 * the slope b = (n·Σxy − Σx·Σy) / (n·Σx² − (Σx)²), the intercept mean(y) − b·mean(x), or intercept
 * + b·x at the point _x. Reset clears the sums between uses.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// For FORECAST, FORECAST_LINEAR,INTERCEPT,SLOPE function.
	/// </summary>
	internal class ParallelAlgorithmFORECAST : AbstractParallel1DNumberAlgorithm
	{
        /// <summary>
        /// Selects which result Result returns.
        /// </summary>
        private readonly FunctionIndex _func;
        private readonly FormulaCalcRelInfo _relInfo;
        /// <summary>
        /// The x to forecast at, evaluated only when Result is read.
        /// </summary>
        private readonly IFormulaCalcNode _x;

        /// <summary>
        /// Σx over value2, Σy over value1, Σxy and Σx², with _count pairs.
        /// </summary>
        private double _sumx = 0;
        private double _sumy = 0;
        private double _xy = 0;
        private double _x2 = 0;
        private int _count = 0;

		internal ParallelAlgorithmFORECAST(FunctionIndex func, FormulaCalcRelInfo relInfo, IFormulaCalcNode x)
		{
			_func = func;
		    _relInfo = relInfo;
		    _x = x;
		}

		public override void Reset()
		{
			_sumx = 0;
			_sumy = 0;
			_xy = 0;
			_x2 = 0;
		    _count = 0;
		}

        /// <summary>
        /// No pair may be skipped, since every pair changes _count even when both values are zero.
        /// </summary>
        public override bool IsNegligibleAlways(double value1, double value2)
		{
			return false;
		}

        public override bool IsNegligible(double value1, double value2)
		{
		    return false;
		}

		public override IFormulaCalcNode Process(double value1, double value2)
		{
		    _count++;
            _sumy += value1;
            _sumx += value2;
            _xy += value1 * value2;
            _x2 += value2 * value2;
            return null;
		}

		/// <summary>
		/// value1 is scaled by count first, so _xy gets value1·value2·count from one product;
		/// value2 is scaled only after its square is added. Example: value1 2, value2 3 and count 4
		/// add 8 to Σy, 24 to Σxy, 36 to Σx² and 12 to Σx.
		/// </summary>
		public override IFormulaCalcNode Process(double value1, double value2, int count)
		{
			_count += count;
	        value1 *= count;
		    _sumy += value1;
		    _xy += value1 * value2;
			_x2 += value2 * value2 * count;
		    value2 *= count;
			_sumx += value2;
			return null;
		}

		public override IFormulaCalcNode Result
		{
			get
			{
                // The denominator is zero when all x are equal or there are no pairs, which gives
                // #DIV/0!. Example: x values 1, 2, 3 give 3·14 − 36 = 6.
                double a = _x2 * _count - _sumx * _sumx;
				double b;
                IFormulaCalcNode result;

				if (a == 0)
				{
					result = FormulaNodeError.DivInstance;
				}
				else
				{
                    b = (_xy * _count - _sumx * _sumy) / a;
                    switch (_func)
					{
					case FunctionIndex.INTERCEPT:
						var a1 = _sumy / _count - b * _sumx / _count;
						result = FormulaNodeValueUtil.GetMathCalculatedResult(a1);
						break;
					case FunctionIndex.SLOPE:
						var b1 = b;
						result = FormulaNodeValueUtil.GetMathCalculatedResult(b1);
						break;
					case FunctionIndex.FORECAST:
					case FunctionIndex.FORECAST_LINEAR:
                        var inter = _sumy / _count - b * _sumx / _count;
						var slope = b;
					    var ds = new double[1];
					    // Converts _x to a number in ds[0]; a non-null return is the node to give
					    // back instead.
					    var resu = FormulaNodeValueUtil.GetParamValues(new[] { _x },_relInfo,0,ds,FormulaValueAcceptedType.SBN);
					    if (resu != null)
					    {
                            result = resu;
					    }
					    else result = FormulaNodeValueUtil.GetMathCalculatedResult(inter + slope * ds[0]);
						break;
					default:
						// Any function other than the four listed throws.
						throw new CellsException(ExceptionType.InvalidOperator,"Invalid function in FORECAST algorithm.");
					}
				}
			    return result;
			}
		}

	    public override IFormulaCalcNode ResultOfEmpty
	    {
	        // No pairs give #DIV/0!.
	        get { return FormulaNodeError.DivInstance; }
	    }
	}
}
