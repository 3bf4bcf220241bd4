using System.Windows.Controls;
using DigitalCenter.Pages;

namespace PhotoCenter.Utils
{
    /// <summary>
    /// The plug-in's frame, host window and start page, set by FolderStart_Loaded; Playlist is the
    /// host's music playlist.
    /// </summary>
    public static class Globals
    {
        public static Frame MainFrame { get; set; }
        public static MainPage ApplicationWindow { get; set; }
        public static FolderStart Application { get; set; }

        public static DigitalCenter.Utils.Player Playlist
        {
            get { return DigitalCenter.Utils.Globals.Playlist; }
        }
    }
}
