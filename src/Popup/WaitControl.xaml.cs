/*
 * WPF user control whose code-behind only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace PhotoCenter.Popup
{
    /// <summary>
    /// Interaction logic for WaitControl.xaml
    /// </summary>
    public partial class WaitControl : UserControl
    {
        public WaitControl()
        {
            InitializeComponent();
        }
    }
}
