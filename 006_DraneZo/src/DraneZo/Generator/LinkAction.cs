/*
 * Describes what happens when a link is activated, as a type of action plus the fields that action
 * may use: a menu item, a file name, a web URL and a sound file. No member checks that the fields
 * fit the chosen type, and Clone produces a separate copy.
 */
using System;

namespace DraneZo.Generator
{
    [Obsolete("DraneZo.Generator namespace is obsolete", false)]
    public class LinkAction
    {
        private LinkActionType linkActionType;
        private MenuItemType menuItemType;
        private string fileName;
        private string webUrl;
        private string soundFileName;

        public LinkAction()
        {
        }

        public LinkActionType LinkActionType
        { 
            get{return linkActionType;}
            set {this.linkActionType=value;}
        }

        public MenuItemType MenuItemType
        {
            get { return menuItemType; }
            set { this.menuItemType = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { this.fileName = value; }
        }

        public string WebUrl
        {
            get { return webUrl; }
            set { this.webUrl = value; }
        }

        public string SoundFileName
        {
            get { return soundFileName; }
            set { this.soundFileName = value; }
        }
        /// <summary>
        /// Builds a new instance and copies all five fields across. The strings are shared, but
        /// .NET strings are immutable, so the copy cannot change them. The return type is object,
        /// so callers must cast.
        /// </summary>
        public object Clone()
        {
            LinkAction _linkAction=new LinkAction();
            _linkAction.FileName=this.FileName;
            _linkAction.LinkActionType=this.LinkActionType;
            _linkAction.MenuItemType=this.MenuItemType;
            _linkAction.SoundFileName=this.SoundFileName;
            _linkAction.WebUrl=this.WebUrl;
            return _linkAction;
        }
    }
}
