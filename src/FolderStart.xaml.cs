/*
 * Hosts the photo plugin. On first load it publishes its frame, its window and itself into the
 * shared Globals so that pages can reach them, and then opens the folder browser page in its
 * frame. Clicks from the control strip are dispatched by each button's Tag string to the
 * slideshow, the volume popup, the playlist controls or a return to the menu.
 */
namespace PhotoCenter
{
    using DigitalCenter.Plugins;
    using DigitalCenter.Pages;
    using PhotoCenter.Pages;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using PhotoCenter.Utils;
    using ZenPoint;
    using DigitalCenter;

    [Plugin(DigitalCenter.Plugins.PluginType.Core, "PhotoCenter", "PhotoCenter.png", typeof(FrontIcon))]
    public partial class FolderStart: ZenPluginApplication
    {
        public FolderStart()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(FolderStart_Loaded);
            this.Unloaded += new RoutedEventHandler(FolderStart_Unloaded);
        }

        void FolderStart_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= new RoutedEventHandler(FolderStart_Unloaded);
        }

        /// <summary>
        /// The handler unsubscribes first, so this setup runs only once. The Globals are filled
        /// before navigating because the Folders page reads Globals.ApplicationWindow and
        /// Globals.MainFrame.
        /// </summary>
        void FolderStart_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(FolderStart_Loaded);
            Globals.MainFrame = this.FrameMain;
            Globals.ApplicationWindow = (MainPage)ApplicationWindow;
            Globals.Application = this;
            this.FrameMain.Navigate(new Uri("PhotoCenter;component/Pages/Folders.xaml", UriKind.RelativeOrAbsolute)); 
        }

        public bool IsSlideshowEnable
        {
            get;
            set;
        }

        /// <summary>
        /// Each tag is compared in turn, and a button with no Tag does nothing. Any exception is
        /// swallowed, including one from a sender that is not a SelectButton or from a frame that
        /// is not showing a Folders page.
        /// </summary>
        private void MSystem_ButtonClicked(object sender, EventArgs e)
        {
            try
            {
                SelectButton button = sender as SelectButton;
                if (button.Tag != null)
                {
                    var tag = button.Tag.ToString();
                    if (tag == "SLIDESHOW")
                    { 
                        (this.FrameMain.Content as PhotoCenter.Pages.Folders).SetCurrent();

                        // SetCurrent, called just above, has pushed the shown folder and navigator
                        // index onto the history, so the Folders page can restore that position
                        // when the user returns.
                        PhotoApplication app = new PhotoApplication();
                        ApplicationConstants.ApplicationFrame.Navigate(app);
                    }

                    if (tag == "VOLUME")
                    { DigitalCenter.Utils.Globals.ApplicationWindow.ShowPopup(new DigitalCenter.PopupVolume()); }

                    if (tag == "FOREWARD")
                    { PhotoCenter.Utils.Globals.Playlist.Foreward(); }

                    if (tag == "BACKWARD")
                    { PhotoCenter.Utils.Globals.Playlist.Backward(); }

                    if (tag == "PAUSE")
                    { PhotoCenter.Utils.Globals.Playlist.PausePlaylist(); }

                    if (tag == "MENU")
                    {
                        // In party mode, a user who is not logged in is sent to the login page
                        // instead of the menu.
                        if ((Application.Current as DigitalCenter.App).PartyMode && !DigitalCenter.Utils.Globals.ApplicationWindow.Users.isLoggedin())
                        { 
                            PageLogin p = new PageLogin();
                            this.ApplicationFrame.Navigate(p);
                        }
                        else
                        { DigitalCenter.Utils.Globals.ApplicationWindow.BackToMenu(); }
                    }
                }
            }
            catch
            { }
        }
    }
}
