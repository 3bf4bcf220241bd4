/*
 * A folder browser page that lists either the top-level photo directories or one chosen folder.
 * The listing uses an image template whose navigator draws each FolderItem as a button.
 * PhotoCacher collects the items and calls GotPhotos back, which fills the navigator and closes
 * the wait popup opened in the constructor. Position is kept on a shared "folderhistory" stack of
 * FolderHist entries: SetCurrent pushes the current folder and page index before leaving, and a
 * page opened without a folder pops the top entry to restore it.
 */
namespace PhotoCenter.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using PhotoCenter.Popup;
    using PhotoCenter.Properties;
    using PhotoCenter.Utils;
    using ZenPoint;

    /// <summary>
    /// Groups a Folders page with its input directories and the resulting items, so all three can
    /// be passed around as one object.
    /// </summary>
    public class ThreadParameter
    {
        public Folders Folders
        {
            get;
            set;
        }

        public List<string> Dirs
        {
            get;
            set;
        }

        public List<FolderItem> FolderList
        {
            get;
            set;
        }
    }

    public partial class Folders: AnimationBehaviorHost
    {
        /// <summary>
        /// Built by the template factory around the navigator. Its events are attached in the
        /// constructor, then detached and disposed on unload.
        /// </summary>
        private DigitalCenter.PageTemplates.PageTemplate<ContentButton> template;
        private List<FolderItem> folderList;
        /// <summary>
        /// The folder being shown, where null or an empty Path means the root list. At the root,
        /// Folders_Loaded replaces it with a fresh FolderHist, so after loading it is never null.
        /// </summary>
        private FolderHist folder;

        public Folders() : this(null)
        {
        }

        /// <summary>
        /// Passing null opens the entry on top of the history, or the root if the history is empty.
        /// The wait popup shown at the end stays up until GotPhotos hides it.
        /// </summary>
        public Folders(FolderHist folder)
        {
            this.InitializeComponent();
            Globals.ApplicationWindow.ResetScreenSize();

            this.folder = folder;
            DigitalCenter.PageTemplates.TemplateFactory fac = new DigitalCenter.PageTemplates.TemplateFactory();
            template = (DigitalCenter.PageTemplates.PageTemplate<ContentButton>)fac.GetTemplate(DigitalCenter.PageTemplates.TemplateType.ImageTemplate, navigator);
            template.OnButtonClick += new DigitalCenter.PageTemplates.ButtonClickHandler<ContentButton>(this.template_OnButtonClick);
            template.OnDrawItem += new DigitalCenter.PageTemplates.DrawItemHandler<ContentButton>(this.template_OnDrawItem);
            this.Unloaded += new RoutedEventHandler(this.Folders_Unloaded);
            this.Loaded += new RoutedEventHandler(this.Folders_Loaded);

            Globals.ApplicationWindow.ShowPopup(new WaitControl());
        }

        /// <summary>
        /// Null is pushed only before Folders_Loaded has run. Afterwards the root pushes a
        /// FolderHist with its default Path and the navigator index, and Folders_Loaded reads a
        /// null or empty Path as the root and restores that index.
        /// </summary>
        public void SetCurrent()
        {

            if (folder != null)
            {
                PropertyHelper.GetStack<FolderHist>("folderhistory").Push(new FolderHist() { Index = this.navigator.Index, Path = folder.Path });
            }
            else
            {
                PropertyHelper.GetStack<FolderHist>("folderhistory").Push(null);
            }
        }

        void Folders_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(Folders_Loaded);
            bool isRoot = true;
            this.folderList = new List<FolderItem>();

            // get the initial folder
            if (folder == null
                && PropertyHelper.GetStack<FolderHist>("folderhistory").Count > 0)
            {
                // Popping consumes the entry, so the stack stays in step with the pages the user
                // has passed through.
                folder = PropertyHelper.GetStack<FolderHist>("folderhistory").Pop();
            }

            List<string> dirs = new List<string>();
            if (folder == null
                || String.IsNullOrEmpty(folder.Path))
            {
                // Root case: the saved page index is kept if an entry was popped. The stack is
                // then cleared, since nothing lies above the root.
                if (folder != null)
                {
                    this.navigator.Index = this.folder.Index;
                }
                folder = new FolderHist();
                PropertyHelper.GetStack<FolderHist>("folderhistory").Clear();
                dirs.AddRange(PhotoCollector.GetDirectories());
                this.navigator.Title = "";
            }
            else
            {
                // Only the chosen path is handed on for collection.
                isRoot = false;
                this.navigator.Title = GetTitle(folder.Path);
                dirs.Add(folder.Path);
                this.navigator.Index = folder.Index;
            }

            // hide go back button if not in sub directory
            ButGoBack.Visibility = isRoot ? Visibility.Hidden : Visibility.Visible;

            // handle content in thread,
            // afterr that GotPhotos will be called to start navigation
            PhotoCacher.Instance.GetPhotos(dirs, GotPhotos);
        }

        /// <summary>
        /// Takes the text after the last backslash and capitalises it, so "C:\Photos\SUMMER trip"
        /// gives "Summer trip". An empty last segment, as in a path ending in a backslash, makes
        /// Substring(0, 1) throw.
        /// </summary>
        static string GetTitle(string path)
        {
            string title = path.Substring(path.LastIndexOf("\\") + 1);
            return title.Substring(0, 1).ToUpper() + title.Substring(1).ToLower();
        }

        /// <summary>
        /// Callback from PhotoCacher. It replaces the list that the click handler indexes into,
        /// then redraws the navigator and hides the wait popup.
        /// </summary>
        void GotPhotos(List<FolderItem> folders)
        {
            this.folderList = folders;
            this.navigator.SetDataSource(this.folderList);
            this.navigator.UpdateContent();
            Globals.ApplicationWindow.HidePopup();
        }

        /// <summary>
        /// The cast expects each info to be a FolderItem from folderList. Folders get an empty
        /// sub-label, while photos get the localized Date label. A DateTaken of DateTime.MinValue
        /// leaves the subtitle blank; any other date is shown as day-month-year with dashes.
        /// </summary>
        void template_OnDrawItem(ContentButton button, ZenPoint.Common.IInfo info, int index)
        {
            FolderItem item = (FolderItem)info;

            Image img = new Image();
            img.Width = 164;
            img.Height = 164;
            img.Source = item.Image;
            button.Title = item.Title;
            button.Content = img;
            button.SubLabel = item.Folder ? "" : PhotoCenter.Properties.Resources.Date + ":";
            button.SubTitle = item.DateTaken != DateTime.MinValue ? item.DateTaken.ToString("dd-MM-yyyy") : "";
            button.Tag = index;
        }

        /// <Summary>
        /// User selected another folder
        /// </Summary>
        void template_OnButtonClick(ContentButton button, int index)
        {
            // The index is a position in folderList, which is the navigator's data source.
            FolderItem item = this.folderList[index];

            if (item.Folder)
            {
                // Both branches save the current folder and page index first, so goBack, or a page
                // opened without a folder, can pop back to this position.
                this.SetCurrent();
                // A subfolder opens as a new page at index 0 in the same main frame.
                Folders f = new Folders(new FolderHist() { Index = 0, Path = item.Path });
                Globals.MainFrame.Navigate(f);
            }
            else
            {

                this.SetCurrent();

                // A photo opens PhotoShow in the application frame, with the window and the main
                // frame handed to it.
                PhotoShow show = new PhotoShow(item.Path);
                show.SetWindow(Globals.ApplicationWindow, Globals.MainFrame);
                Globals.ApplicationWindow.AppFrame.Navigate(show);
            }
        }

        /// <summary>
        /// Detaches from the template's events before disposing it.
        /// </summary>
        void Folders_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= new RoutedEventHandler(Folders_Unloaded);
            template.OnButtonClick -= new DigitalCenter.PageTemplates.ButtonClickHandler<ContentButton>(this.template_OnButtonClick);
            template.OnDrawItem -= new DigitalCenter.PageTemplates.DrawItemHandler<ContentButton>(this.template_OnDrawItem);
            this.template.Dispose();
        }

        /// <summary>
        /// Opens a new page with the popped entry. With an empty stack the folder stays null, so
        /// the new page shows the root.
        /// </summary>
        private void goBack(object sender, RoutedEventArgs e)
        {
            FolderHist folder = null;
            if (PropertyHelper.GetStack<FolderHist>("folderhistory").Count > 0 )
            {
                folder = PropertyHelper.GetStack<FolderHist>("folderhistory").Pop();
            }
            Folders f = new Folders(folder);
            Globals.MainFrame.Navigate(f);
        }
    }
}
