/*
 * Fills a ScratchCollection from the rows of a VSDX Scratch section. For each row, NewScratch runs
 * first and chooses the current Scratch. Later X, Y, A, B, C and D handlers all write into that
 * shared m_Scratch field, so NewScratch must run before them. If it has not run, m_Scratch is
 * still null and those handlers throw.
 */
using System.Xml;

namespace Aspose.Diagram
{
    internal class ScratchMapperVsdx : ElementNodeMapper
    {
        /// <summary>
        /// The collection is supplied by the caller, so rows are added to or updated in that
        /// caller's object.
        /// </summary>
        private ScratchCollection m_Scratchs;
        /// <summary>
        /// Holds the row chosen by the most recent NewScratch call.
        /// </summary>
        private Scratch m_Scratch;

        public ScratchMapperVsdx(Node parentNode, ScratchCollection scratchs, XmlHelper xmlHelper) : base(parentNode, xmlHelper)
        {
            this.m_Scratchs = scratchs;
            this.FillKeyFunc();
        }

        protected void FillKeyFunc()
        {
            ///<Scratch>
            this.SetKeyFunc(Consts.Scratch, new ElementNodeFunc(this, nameof(NewScratch)));

            ///<Scratch * X>
            this.SetKeyFunc(Consts.Scratch_X, new ElementNodeFunc(this, nameof(LoadX)));

            ///<Scratch * Y>
            this.SetKeyFunc(Consts.Scratch_Y, new ElementNodeFunc(this, nameof(LoadY)));

            ///<Scratch * A>
            this.SetKeyFunc(Consts.Scratch_A, new ElementNodeFunc(this, nameof(LoadA)));

            ///<Scratch * B>
            this.SetKeyFunc(Consts.Scratch_B, new ElementNodeFunc(this, nameof(LoadB)));

            ///<Scratch * C>
            this.SetKeyFunc(Consts.Scratch_C, new ElementNodeFunc(this, nameof(LoadC)));

            ///<Scratch * D>
            this.SetKeyFunc(Consts.Scratch_D, new ElementNodeFunc(this, nameof(LoadD)));
        }

        ///<summary>
        /// 新建 Scratch
        ///</summary>
        public void NewScratch()
        {
            //读取 IX
            int iX = this.XmlHelper.GetIntValue(Consts.IX, int.MinValue);

            // Looks up rows by IX. If a second row has an IX already in the collection, that
            // Scratch is updated in place and no duplicate is added.
            if (this.m_Scratchs.IsExist(iX))
            {
                //取出当前 Scratch
                this.m_Scratch = this.m_Scratchs[iX];
            }
            else
            {
                //添加新 Scratch
                this.m_Scratch = new Scratch(XmlNode);
                // IX is set before Add, so the new entry is already under its key when later rows
                // with the same IX call IsExist.
                this.m_Scratch.IX = iX;
                this.m_Scratchs.Add(this.m_Scratch);
            }
        }

        ///<summary>
        /// 读取 X
        ///</summary>
        public void LoadX()
        {
            this.SelectCurrentNode(this.m_Scratch.X);
        }

        ///<summary>
        /// 读取 Y
        ///</summary>
        public void LoadY()
        {
            this.SelectCurrentNode(this.m_Scratch.Y);
        }

        ///<summary>
        /// 读取 A
        ///</summary>
        public void LoadA()
        {
            this.SelectCurrentNode(this.m_Scratch.A.Ufev);

            // The current Val is the fallback argument, so when GetIntValue returns its fallback,
            // A keeps the value it already held. LoadB, LoadC and LoadD follow the same pattern.
            this.m_Scratch.A.Val = this.XmlHelper.GetIntValue(Consts.Common_Value, this.m_Scratch.A.Val);
        }

        ///<summary>
        /// 读取 B
        ///</summary>
        public void LoadB()
        {
            this.SelectCurrentNode(this.m_Scratch.B.Ufev);

            this.m_Scratch.B.Val = this.XmlHelper.GetIntValue(Consts.Common_Value, this.m_Scratch.B.Val);
        }

        ///<summary>
        /// 读取 C
        ///</summary>
        public void LoadC()
        {
            this.SelectCurrentNode(this.m_Scratch.C.Ufev);

            this.m_Scratch.C.Val = this.XmlHelper.GetIntValue(Consts.Common_Value, this.m_Scratch.C.Val);
        }

        ///<summary>
        /// 读取 D
        ///</summary>
        public void LoadD()
        {
            this.SelectCurrentNode(this.m_Scratch.D.Ufev);

            this.m_Scratch.D.Val = this.XmlHelper.GetIntValue(Consts.Common_Value, this.m_Scratch.D.Val);
        }
    }
}
