// The host's part, and no more: opens PhotoCenter's admin page as the host's admin screen does
// (argument admin), or the host window with the plug-in's menu tile (WPF, so Windows only).
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DigitalCenter.Pages;
using DigitalCenter.Plugins;
using PhotoCenter;
using ZenPoint.Plugin;

namespace PhotoCenterExample
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "admin")
                System.Windows.Forms.Application.Run(CreateAdminWindow());
            else
                RunHost();
        }

        /// <summary>
        /// The admin screen: the admin plug-in's page, and a button that leaves it, so the page is
        /// asked about unsaved changes.
        /// </summary>
        public static Form CreateAdminWindow()
        {
            AdminPluginAttribute plugin = typeof(PhotoAdmin).GetCustomAttribute<AdminPluginAttribute>();
            Form window = new Form { Text = plugin.Name, ClientSize = new Size(486, 520) };
            Button close = new Button { Text = "Close", Dock = DockStyle.Bottom };
            close.Click += (sender, e) => window.Close();
            window.Controls.Add(new PhotoAdmin { Dock = DockStyle.Fill });
            window.Controls.Add(close);
            return window;
        }

        /// <summary>
        /// The host window showing the menu with the plug-in's tile; a click on the tile opens the
        /// plug-in in the window's frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunHost()
        {
            DigitalCenter.App app = new DigitalCenter.App();
            MainPage window = new MainPage { Title = "DigitalCenter", Width = 1024, Height = 768 };
            PluginAttribute plugin = typeof(FolderStart).GetCustomAttribute<PluginAttribute>();
            System.Windows.Controls.Button tile = new System.Windows.Controls.Button { Content = Activator.CreateInstance(plugin.FrontIcon), Width = 200, Height = 200 };
            tile.Click += (sender, e) =>
            {
                FolderStart start = new FolderStart();
                start.SetWindow(window, window.AppFrame);
                window.AppFrame.Navigate(start);
            };
            window.Menu = new System.Windows.Controls.StackPanel { Children = { new System.Windows.Controls.TextBlock { Text = plugin.Name }, tile } };
            window.BackToMenu();
            app.Run(window);
        }
    }
}
