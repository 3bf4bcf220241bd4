namespace PhotoCenter.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FolderBack.xaml
    /// </summary>
    public partial class FolderBack: UserControl
    {
        /// <summary>
        /// Empty control; it has only its generated initialization.
        /// </summary>
        public FolderBack()
        {
            InitializeComponent();
        }
    }
}
