/*
 * Shows a looping full-window slideshow of the collected photos in random order, one image at a
 * time. On first load it enlarges the application window, wires a click on the overlay rectangle
 * to open the folder browser, and starts the chain. ChangePicture adds an image and animates it,
 * and when its 10-second zoom completes, da_Completed removes it and calls ChangePicture again.
 * GetNextPicture walks the shuffled list with a wrapping index.
 */
using PhotoCenter.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using ZenPoint;
using ZenPoint.Extensions;

namespace PhotoCenter
{
    public partial class PhotoApplication : ZenPluginApplication
    {
        private Random rnd = new Random();

        public PhotoApplication()
        {
            InitializeComponent();
            Loaded += PictureShow_Loaded;
        }


        void PictureShow_Loaded(object sender, RoutedEventArgs e)
        {
            DigitalCenter.Utils.Globals.ApplicationWindow.ToggleFullSize();
            rectAll.MouseUp += rectAll_MouseUp;
            // Detaching itself makes this setup run only on the first Loaded event.
            Loaded -= PictureShow_Loaded;

            photos = PhotoCollector.GetPhotos(false).Randomized().ToList();

            ChangePicture();
        }

        void rectAll_MouseUp(object sender, MouseButtonEventArgs e)
        {
            FolderStart folderStart = new FolderStart();
            folderStart.SetWindow(Globals.ApplicationWindow, Globals.MainFrame);
            Globals.ApplicationWindow.AppFrame.Navigate(folderStart);
        }


        private int picID;
        private List<string> photos;

        private void ChangePicture()
        {
            // Each image is sized to the application window, and Uniform stretch fits it inside
            // without cropping.
            var width = DigitalCenter.Utils.Globals.ApplicationWindow.ActualWidth;
            var height = DigitalCenter.Utils.Globals.ApplicationWindow.ActualHeight;
            var image = GetNextPicture();

            Image pic = new Image();
            pic.Source = image;
            pic.Stretch = Stretch.Uniform;
            pic.Width = width;
            pic.Height = height;

            canvasImages.Children.Add(pic);

            //Animate
            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            // Starting from the transform's base scale of 1, paced key frames split the time by
            // distance: 1 to 1.5 and back to 1.0 are equal steps of 0.5, so each takes half of the
            // 10 seconds, eased by the acceleration and deceleration ratios.
            da.KeyFrames.Add(new LinearDoubleKeyFrame(1.5, KeyTime.Paced));
            da.KeyFrames.Add(new LinearDoubleKeyFrame(1.0, KeyTime.Paced));
            // Stop lets the scale return to its base value once the clock ends.
            da.FillBehavior = FillBehavior.Stop;
            da.Duration = TimeSpan.FromSeconds(10);
            da.AccelerationRatio = da.DecelerationRatio = 0.2;
            da.Completed += da_Completed;

            DoubleAnimationUsingKeyFrames fade = new DoubleAnimationUsingKeyFrames();
            // Opacity fades in over the first 3 seconds, holds until 9 seconds and fades out by
            // 10, so the picture is invisible when the zoom ends and it is swapped.
            fade.KeyFrames.Add(new LinearDoubleKeyFrame(0.0, KeyTime.FromPercent(0)));
            fade.KeyFrames.Add(new LinearDoubleKeyFrame(1.0, KeyTime.FromPercent(0.3)));
            fade.KeyFrames.Add(new LinearDoubleKeyFrame(1.0, KeyTime.FromPercent(0.9)));
            fade.KeyFrames.Add(new LinearDoubleKeyFrame(0.0, KeyTime.FromPercent(1)));

            fade.Duration = TimeSpan.FromSeconds(10);

            pic.RenderTransformOrigin = new Point(0.5, 0.5);
            pic.RenderTransform = new ScaleTransform(1, 1);

            pic.BeginAnimation(Image.OpacityProperty, fade);
            // One clock drives both scales, so completion advances the slideshow once.
            AnimationClock scale = da.CreateClock();
            pic.RenderTransform.ApplyAnimationClock(ScaleTransform.ScaleXProperty, scale);
            pic.RenderTransform.ApplyAnimationClock(ScaleTransform.ScaleYProperty, scale);
        }


        void da_Completed(object sender, EventArgs e)
        {
            AnimationClock clock = sender as AnimationClock;
            if (clock != null)
                clock.Completed -= da_Completed;

            // With one image shown at a time, index 0 is the picture that just finished.
            if (canvasImages.Children.Count > 0)
                canvasImages.Children.RemoveAt(0);

            ChangePicture();
        }

        private BitmapImage GetNextPicture()
        {
            // With no photos a null source is returned; the Image is still added and animated, so
            // the loop keeps running with nothing visible.
            if (photos.Count == 0)
                return null;

            BitmapImage btm = new BitmapImage();
            btm.CacheOption = BitmapCacheOption.None;
            btm.BeginInit();
            btm.UriSource = new Uri(photos[picID], UriKind.Absolute);
            // Example: with 3 photos the index goes 0, 1, 2, then wraps to 0.
            picID++;
            if (picID >= photos.Count)
                picID = 0;
            // Decoding at the control's width keeps memory down; with only the width set, the
            // height follows the aspect ratio.
            btm.DecodePixelWidth = (int)ActualWidth;
            RenderOptions.SetBitmapScalingMode(btm, BitmapScalingMode.LowQuality);
            btm.EndInit();
            // Freezing makes the bitmap read-only before it is assigned to the Image.
            btm.Freeze();
            return btm;
        }
    }
}
