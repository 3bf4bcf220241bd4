/*
 * An animated menu tile that shows photos from the collection. On load it decodes a pool of
 * maxPics small thumbnails, cycling through the photo list, and fills six image slots with random
 * picks and tilts. Each time the storyboard completes, the back three images and angles move to
 * the front three. The back three then get new picks and angles, and the storyboard restarts, so
 * the tile keeps shuffling.
 */
namespace PhotoCenter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using ZenPoint;
    using PhotoCenter.Properties;
    using PhotoCenter.Utils;

    /// <summary>
    /// Interaction logic for FrontIcon.xaml
    /// </summary>
    public partial class FrontIcon: ZenPoint.FrontIconControl
    {
        public FrontIcon()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(FrontIcon_Loaded);
            this.Unloaded += new RoutedEventHandler(FrontIcon_Unloaded);
        }

        /// <summary>
        /// Size of the thumbnail pool that is decoded up front. Every pick for a slot is drawn only
        /// from this pool.
        /// </summary>
        private const int maxPics = 15;

        private List<BitmapImage> pics = new List<BitmapImage>();
        private List<string> photos;
        private Random rnd = new Random();
        /// <summary>
        /// Index into photos of the next file to decode. It wraps to 0 after the last file, so with
        /// 4 photos the 15 loads go 0, 1, 2, 3, 0, 1 and so on.
        /// </summary>
        private int picID = 0;

        void FrontIcon_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= new RoutedEventHandler(FrontIcon_Unloaded);
        }

        /// <summary>
        /// Returns null for an empty list or when decoding throws, so the pool can hold null
        /// entries, and a null entry leaves its slot blank. Decoding at a width of 164 keeps each
        /// bitmap small, and Freeze makes it read-only.
        /// </summary>
        private BitmapImage GetNextPicture()
        {
            if (photos.Count == 0)
            {
                return null;
            }

            try
            {
                BitmapImage bi = new BitmapImage();
                bi.CacheOption = BitmapCacheOption.None;
                bi.BeginInit();
                bi.UriSource = new Uri(photos[picID], UriKind.Absolute); // place your thumbnail here
                picID++;
                if (picID >= photos.Count)
                {
                    picID = 0;
                }
                bi.DecodePixelWidth = 164;                       // or some other value
                RenderOptions.SetBitmapScalingMode(bi, BitmapScalingMode.LowQuality);
                bi.EndInit();
                bi.Freeze();
                return bi;
            }
            catch (Exception)
            {
                return null;
            }
        }

        void FrontIcon_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(FrontIcon_Loaded);
            PhotoCacher cacher = PhotoCacher.Instance;

            // When no photos are found, the pool stays empty and the slots are never filled.
            // Otherwise the loop adds exactly maxPics entries, so the pool holds either 0 or 15
            // items.
            this.photos = PhotoCollector.GetPhotos(true);
            if (photos.Count > 0)
            {
                for (int i = 0; i < maxPics; i++)
                {
                    this.pics.Add(GetNextPicture());
                }

                // rnd.Next(maxPics - 1) yields an index from 0 to 13, which is always inside the
                // 15-entry pool.
                img1.Source = pics[rnd.Next(maxPics - 1)];
                img2.Source = pics[rnd.Next(maxPics - 1)];
                img3.Source = pics[rnd.Next(maxPics - 1)];

                img4.Source = pics[rnd.Next(maxPics - 1)];
                img5.Source = pics[rnd.Next(maxPics - 1)];
                img6.Source = pics[rnd.Next(maxPics - 1)];

                // Tilt in degrees: rnd.Next(60) gives 0 to 59, so subtracting 30 gives -30 to 29.
                this.rot4.Angle = rnd.Next(60) - 30;
                this.rot5.Angle = rnd.Next(60) - 30;
                this.rot6.Angle = rnd.Next(60) - 30;
            }
        }

        /// <summary>
        /// Slots 1 to 3 take over the images and tilts that slots 4 to 6 showed in the pass that
        /// just finished.
        /// </summary>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            img1.Source = img4.Source;
            img2.Source = img5.Source;
            img3.Source = img6.Source;

            this.rot1.Angle = this.rot4.Angle;
            this.rot2.Angle = this.rot5.Angle;
            this.rot3.Angle = this.rot6.Angle;

            // These guards matter only for an empty pool. Once filled, the pool holds maxPics
            // entries, so all three checks pass together.
            if (pics.Count > 0)
            {
                img4.Source = pics[rnd.Next(maxPics - 1)];
            }

            if (pics.Count > 1)
            {
                img5.Source = pics[rnd.Next(maxPics - 1)];
            }

            if (pics.Count > 2)
            {
                img6.Source = pics[rnd.Next(maxPics - 1)];
            }

            this.rot4.Angle = rnd.Next(60) - 30;
            this.rot5.Angle = rnd.Next(60) - 30;
            this.rot6.Angle = rnd.Next(60) - 30;

            // Restarts the animation by looking up its resource key. FindResource throws if no
            // "OnLoaded1" resource can be found.
            Storyboard s1 = (Storyboard)FindResource("OnLoaded1");
            s1.Begin(this);
        }

        public override bool IsFinished
        {
            get
            {
                return true;
            }
        }
    }
}
