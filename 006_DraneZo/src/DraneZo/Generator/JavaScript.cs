namespace DraneZo.Generator
{
    /// <summary>
    /// Represents JavaScript information.
    /// </summary>
    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class JavaScript
    {
        private string scriptContent;
        private string id;
        /// <summary>
        /// Internal position, 0 until SetIndex is called. Neither constructor sets it, and ID stays
        /// null unless assigned.
        /// </summary>
        private int index;

        /// <summary>
        /// Initializes a new instance of the JavaScript class.
        /// </summary>
        public JavaScript()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.Generator.JavaScript"/> class.
        /// </summary>
        /// <param name="script">The script.</param>
        public JavaScript(string script)
        {
            // The script text is stored as given. Null and empty strings are accepted without
            // checks.
            this.ScriptContent = script;
        }

        /// <summary>
        /// Gets or sets JavaScript content.
        /// </summary>
        public string ScriptContent
        {
            get { return this.scriptContent; }
            set { this.scriptContent = value; }
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        internal int GetIndex()
        {
            return this.index;
        }

        internal void SetIndex(int value)
        {
            this.index = value;
        }
    }
}
