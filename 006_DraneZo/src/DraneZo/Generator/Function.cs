using System;

namespace DraneZo.Generator
{
    /// <summary>
    /// Function is used for describing the codes for colors in the pdf document
    /// </summary>
    public abstract class Function
    {
        /// <summary>
        /// The domain defaults to [0, 1]. The range stays null until assigned.
        /// </summary>
        private float[] mDomainContents = new float[2] { 0.0F, 1.0F };
        private float[] mRangeContents;
        internal int mNargs;
        private FunctionKind mFunctionType;
        /// <summary>
        /// This would be the constructor
        /// </summary>
        internal Function(FunctionKind functionType)
        {
            mFunctionType = functionType;
        }

        internal FunctionKind GetFunctionType()
        {
            return mFunctionType;
        }
        /// <summary>
        /// Returns copy of current instance.
        /// </summary>
        public abstract object Clone();
        /// <summary>
        /// This would set domain of current instance.
        /// </summary>
        public float[] Domain
        {
            // Domain and Range store and return the caller's array itself, so later edits to that
            // array show up in this function.
            get { return this.mDomainContents; }
            set { this.mDomainContents = value; }
        }
        /// <summary>
        /// This would set range for current instance.
        /// </summary>
        public float[] Range
        {
            get { return this.mRangeContents; }
            set { this.mRangeContents = value; }
        }

		/// <summary>
		/// This would clone the function
		/// </summary>
        protected void CopyTo(Function func)
        {
            // Arrays are copied into new arrays, so source and target share no storage. When a
            // source array is null, the target keeps its own value (for a new function, domain [0,
            // 1] and range null).
            func.mFunctionType = this.mFunctionType;

            if (this.mDomainContents != null)
            {
                func.mDomainContents = new float[this.mDomainContents.Length];
                Array.Copy(this.mDomainContents, func.mDomainContents, this.mDomainContents.Length);
            }
            if (this.mRangeContents != null)
            {
                func.mRangeContents = new float[this.mRangeContents.Length];
                Array.Copy(this.mRangeContents, func.mRangeContents, this.mRangeContents.Length);
            }
        }
    }
}
