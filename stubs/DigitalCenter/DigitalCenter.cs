// Stand-in for the DigitalCenter host program (WPF): only the members that PhotoCenter calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DigitalCenter.Pages;
using ZenPoint;

namespace DigitalCenter
{
    /// <summary>The host application.</summary>
    public class App : Application
    {
        /// <summary>In party mode only a logged-in user may leave a plug-in for the menu.</summary>
        public bool PartyMode { get; set; }
    }

    public static class ApplicationConstants
    {
        /// <summary>The main window's frame, where plug-ins and full-screen pages are shown.</summary>
        public static Frame ApplicationFrame { get; set; }
    }

    /// <summary>The host's volume popup, closed by its own button.</summary>
    public class PopupVolume : UserControl
    {
        public PopupVolume()
        {
            Button close = new Button { Content = "Close" };
            close.Click += (sender, e) => Utils.Globals.ApplicationWindow.HidePopup();
            Content = new StackPanel { Background = System.Windows.Media.Brushes.White, Children = { new Slider { Width = 200, Maximum = 100 }, close } };
        }
    }
}

namespace DigitalCenter.Pages
{
    /// <summary>The users of the host; someone is logged in once PageLogin has taken a name.</summary>
    public class Users
    {
        public string Name { get; set; }

        public bool isLoggedin()
        {
            return !String.IsNullOrEmpty(Name);
        }
    }

    /// <summary>
    /// The host window: the frame that holds the menu and the plug-ins, and a layer above it for
    /// popups.
    /// </summary>
    public class MainPage : ZenDigitalCenter
    {
        private readonly Border popup = new Border { Visibility = Visibility.Collapsed, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };

        public MainPage()
        {
            AppFrame = new Frame { NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden };
            Users = new Users();
            Content = new Grid { Children = { AppFrame, popup } };
            ApplicationConstants.ApplicationFrame = AppFrame;
            Utils.Globals.ApplicationWindow = this;
        }

        public Frame AppFrame { get; private set; }
        public Users Users { get; private set; }

        /// <summary>The host menu, shown by BackToMenu.</summary>
        public object Menu { get; set; }

        public void ShowPopup(UIElement element)
        {
            popup.Child = element;
            popup.Visibility = Visibility.Visible;
        }

        public void HidePopup()
        {
            popup.Child = null;
            popup.Visibility = Visibility.Collapsed;
        }

        public void ToggleFullSize()
        {
            bool full = WindowState == WindowState.Maximized && WindowStyle == WindowStyle.None;
            WindowStyle = full ? WindowStyle.SingleBorderWindow : WindowStyle.None;
            WindowState = full ? WindowState.Normal : WindowState.Maximized;
        }

        public void ResetScreenSize()
        {
            WindowStyle = WindowStyle.SingleBorderWindow;
            WindowState = WindowState.Normal;
        }

        public void BackToMenu()
        {
            ResetScreenSize();
            AppFrame.Navigate(Menu);
        }
    }

    /// <summary>The host's login page: a name, then back to the menu.</summary>
    public class PageLogin : UserControl
    {
        public PageLogin()
        {
            TextBox name = new TextBox { Width = 200 };
            Button login = new Button { Content = "Log in" };
            login.Click += (sender, e) =>
            {
                Utils.Globals.ApplicationWindow.Users.Name = name.Text;
                Utils.Globals.ApplicationWindow.BackToMenu();
            };
            Content = new StackPanel { Children = { name, login } };
        }
    }
}

namespace DigitalCenter.Plugins
{
    public enum PluginType
    {
        Core
    }

    /// <summary>Marks a plug-in's start page; FrontIcon is the type of its tile in the host menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        public PluginAttribute(PluginType type, string name, string icon, Type frontIcon)
        {
            Type = type;
            Name = name;
            Icon = icon;
            FrontIcon = frontIcon;
        }

        public PluginType Type { get; private set; }
        public string Name { get; private set; }
        public string Icon { get; private set; }
        public Type FrontIcon { get; private set; }
    }
}

namespace DigitalCenter.Controls
{
    /// <summary>The host's status bar under a plug-in.</summary>
    public class PageButtonStatus : UserControl
    {
    }
}

namespace DigitalCenter.Utils
{
    /// <summary>A list of music tracks.</summary>
    public class Playlist
    {
        public Playlist()
        {
            Tracks = new List<string>();
            CanPause = true;
        }

        public List<string> Tracks { get; private set; }
        public bool CanPause { get; set; }
    }

    /// <summary>The host's music player: the current playlist and the track playing in it.</summary>
    public class Player
    {
        public Playlist CurrentPlaylist { get; set; }
        public int Track { get; private set; }
        public bool IsPaused { get; private set; }
        public bool HasFullControl { get; set; }

        public bool HasPlaylist
        {
            get { return CurrentPlaylist != null && CurrentPlaylist.Tracks.Count > 0; }
        }

        public void PausePlaylist()
        {
            IsPaused = !IsPaused;
        }

        public void Foreward()
        {
            if (HasPlaylist)
                Track = (Track + 1) % CurrentPlaylist.Tracks.Count;
        }

        public void Backward()
        {
            if (HasPlaylist)
                Track = (Track + CurrentPlaylist.Tracks.Count - 1) % CurrentPlaylist.Tracks.Count;
        }
    }

    public static class Globals
    {
        private static readonly Player playlist = new Player();

        /// <summary>The host window, set when it is created.</summary>
        public static MainPage ApplicationWindow { get; set; }

        public static Player Playlist
        {
            get { return playlist; }
        }
    }
}

namespace DigitalCenter.PageTemplates
{
    public enum TemplateType
    {
        ImageTemplate
    }

    public delegate void ButtonClickHandler<T>(T button, int index);
    public delegate void DrawItemHandler<T>(T button, ZenPoint.Common.IInfo info, int index);

    /// <summary>Ties a page to a Navigator: it draws the navigator's buttons and reports their clicks.</summary>
    public class PageTemplate<T> : IDisposable where T : ContentButton
    {
        private readonly Navigator navigator;

        public event ButtonClickHandler<T> OnButtonClick;
        public event DrawItemHandler<T> OnDrawItem;

        public PageTemplate(Navigator navigator)
        {
            this.navigator = navigator;
            navigator.DrawItem += DrawItem;
            navigator.ButtonClick += ButtonClick;
        }

        private void DrawItem(ContentButton button, ZenPoint.Common.IInfo info, int index)
        {
            if (OnDrawItem != null)
                OnDrawItem((T)button, info, index);
        }

        private void ButtonClick(ContentButton button, int index)
        {
            if (OnButtonClick != null)
                OnButtonClick((T)button, index);
        }

        public void Dispose()
        {
            navigator.DrawItem -= DrawItem;
            navigator.ButtonClick -= ButtonClick;
        }
    }

    public class TemplateFactory
    {
        public object GetTemplate(TemplateType type, Navigator navigator)
        {
            return new PageTemplate<ContentButton>(navigator);
        }
    }
}
