namespace Aspose.Diagram
{
    internal sealed class HelpCommandHandler : ProcessorBase
    {
        private Help help;

        /// <summary>
        /// help is dereferenced before the base constructor runs, so a null help throws here.
        /// </summary>
        public HelpCommandHandler(Help help, DisposableBase owner) : base(help.GetContainer(), owner)
        {
            this.help = help;
        }

        /// <summary>
        /// Null and any name other than the two exact, case-sensitive strings are ignored without
        /// error.
        /// </summary>
        public void HandleCommand(string command)
        {
            string str1 = command;
            if (str1 != null)
            {
                if (str1 == "Help")
                {
                    this.ShowHelpTopic();
                }
                else
                {
                    if (!(str1 == "Copyright"))
                    {
                        return;
                    }
                    this.ShowCopyright();
                }
            }
        }

        protected void RegisterCommands()
        {
            // Binds the commands to the method names given here, which match the handlers
            // defined in this class.
            this.GetOptions().Register("Help", new MethodInvoker[] { new MethodInvoker(this, "ShowHelpTopic") });
            this.GetOptions().Register("Copyright", new MethodInvoker[] { new MethodInvoker(this, "ShowCopyright") });
        }

        public void ShowHelpTopic()
        {
            this.ApplyValue(this.help.HelpTopic);
        }

        public void ShowCopyright()
        {
            this.ApplyValue(this.help.Copyright);
        }
    }
}
