/*
 * Drives a bar of twelve menu buttons. The constructor binds the XAML buttons into an array and
 * starts a 100 ms UI timer that keeps the tenth button's play or pause symbol, title and enabled
 * state in step with the global playlist. A click selects the clicked button when it allows
 * selection, then raises ButtonClicked. SetSelected and GetSelectedUri set and read that selection
 * from outside, and Dispose stops and detaches the timer.
 */
using PhotoCenter.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ZenPoint;
using ZenPoint.Extensions;

namespace PhotoCenter
{
    public partial class MenuSystem : UserControl, IDisposable
    {
        /// <summary>
        /// Index i holds Menu(i+1), so buts[9] is Menu10, the button the timer treats as
        /// play/pause.
        /// </summary>
        SelectButton[] buts = new SelectButton[12];

        public MenuSystem()
        {
            InitializeComponent();
            buts[0] = Menu1;
            buts[1] = Menu2;
            buts[2] = Menu3;
            buts[3] = Menu4;
            buts[4] = Menu5;
            buts[5] = Menu6;
            buts[6] = Menu7;
            buts[7] = Menu8;
            buts[8] = Menu9;
            buts[9] = Menu10;
            buts[10] = Menu11;
            buts[11] = Menu12;

            changeTimer = new DispatcherTimer(DispatcherPriority.Render);
            changeTimer.Interval = TimeSpan.FromMilliseconds(100);
            changeTimer.Tick += changeTimer_Tick;
            changeTimer.Start();
        }
        DispatcherTimer changeTimer;

        void changeTimer_Tick(object sender, EventArgs e)
        {
            // Until the application window exists the timer is left running, so this check just
            // repeats every 100 ms.
            if (Globals.ApplicationWindow == null)
            {
                return;
            }
            // Stopping while the state is read and restarting at the end makes the next tick come
            // a full interval after this one finishes.
            changeTimer.Stop();

            // When paused the button offers Play, otherwise Pause, so the symbol and title show
            // what a click would do.
            if (Globals.Playlist.IsPaused)
            {
                symPause.Visibility = System.Windows.Visibility.Hidden;
                symPlay.Visibility = System.Windows.Visibility.Visible;

                buts[9].Title = Properties.Resources.Play;
            }
            else
            {
                symPause.Visibility = Visibility.Visible;
                symPlay.Visibility = System.Windows.Visibility.Hidden;

                buts[9].Title = Properties.Resources.Pause;
            }
            UpdateButtons();

            changeTimer.Start();
        }

        public void SetSelected(int index)
        {
            // Only the button at index is selected, and only if its CanSelect allows it; every
            // other button is cleared, so an out-of-range index or a non-selectable button leaves
            // nothing selected.
            for (int i = 0; i < buts.Length; i++)
            {
                var but = buts[i];
                if ((i == index) && but.CanSelect)
                    but.IsSelected = true;
                else
                    but.IsSelected = false;
            }
        }

        private void UpdateButtons()
        {
            bool hasFullControl = Globals.Playlist.HasFullControl;
            // Enabled with full control, while paused, or when a current playlist reports
            // CanPause; for example, with no full control, not paused and CanPause false, the
            // button is disabled.
            buts[9].IsEnabled = hasFullControl || Globals.Playlist.IsPaused || (Globals.Playlist.HasPlaylist && Globals.Playlist.CurrentPlaylist.CanPause);
        }

        public string GetSelectedUri()
        {
            // Returns the Tag text of the first selected button, or an empty string when none is
            // selected.
            foreach (SelectButton but in buts)
            {
                if (but.IsSelected)
                    return but.Tag.ToString();
            }
            return "";
        }

        #region Handling
        private event ButtonClickedEventHandler buttonClicked;
        public event ButtonClickedEventHandler ButtonClicked
        {
            add
            {
                // Locking makes concurrent subscribe and unsubscribe calls run one at a time, so
                // no handler change is lost.
                lock (this)
                {
                    buttonClicked += value;
                }
            }
            remove
            {
                lock (this)
                {
                    buttonClicked -= value;
                }
            }
        }


        private void MenuItemClick(object sender, RoutedEventArgs e)
        {
            SelectButton menu = sender as SelectButton;

            // A non-selectable button leaves the current selection as it is.
            if (menu.CanSelect)
            {
                foreach (SelectButton but in buts)
                {
                    if (but == menu)
                        but.IsSelected = true;
                    else
                        but.IsSelected = false;
                }
            }

            // The event is raised for every click, selectable or not.
            if (buttonClicked != null)
                buttonClicked(sender, e);
        }
        #endregion

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Stops the timer and unhooks the tick handler so no further tick runs; the field is then
        /// null.
        /// </summary>
        public void Dispose()
        {
            changeTimer.Stop();
            changeTimer.Tick -= changeTimer_Tick;
            changeTimer = null;
        }
    }
}
