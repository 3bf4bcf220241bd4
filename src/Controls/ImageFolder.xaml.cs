/*
 * A user control that exposes four image slots as dependency properties, so markup or code can set
 * Image1 through Image4 and have them take part in WPF binding and styling. Each slot follows the
 * same pattern: a static registration with no metadata, plus a CLR wrapper that reads and writes
 * through GetValue and SetValue.
 */
namespace PhotoCenter.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for ImageFolder.xaml
    /// </summary>
    public partial class ImageFolder: UserControl
    {
        public ImageFolder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered with null metadata, so an unset slot reads as null and no change callback
        /// runs. The wrapper must go through GetValue and SetValue rather than a private field, or
        /// values set by bindings would not be seen.
        /// </summary>
        public static DependencyProperty Image1Property = DependencyProperty.Register("Image1", typeof(ImageSource), typeof(ImageFolder), null);
        [System.ComponentModel.Description("Image1")]
        [System.ComponentModel.Category("Appearance")]
        public ImageSource Image1
        {
            get { return (ImageSource)GetValue(Image1Property); }
            set { SetValue(Image1Property, value); }
        }

        public static DependencyProperty Image2Property = DependencyProperty.Register("Image2", typeof(ImageSource), typeof(ImageFolder), null);
        [System.ComponentModel.Description("Image2")]
        [System.ComponentModel.Category("Appearance")]
        public ImageSource Image2
        {
            get { return (ImageSource)GetValue(Image2Property); }
            set { SetValue(Image2Property, value); }
        }

        public static DependencyProperty Image3Property = DependencyProperty.Register("Image3", typeof(ImageSource), typeof(ImageFolder), null);
        [System.ComponentModel.Description("Image3")]
        [System.ComponentModel.Category("Appearance")]
        public ImageSource Image3
        {
            get { return (ImageSource)GetValue(Image3Property); }
            set { SetValue(Image3Property, value); }
        }

        public static DependencyProperty Image4Property = DependencyProperty.Register("Image4", typeof(ImageSource), typeof(ImageFolder), null);
        [System.ComponentModel.Description("Image4")]
        [System.ComponentModel.Category("Appearance")]
        public ImageSource Image4
        {
            get { return (ImageSource)GetValue(Image4Property); }
            set { SetValue(Image4Property, value); }
        }
    }
}
