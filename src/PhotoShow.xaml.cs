/*
 * Once the page loads, the window is switched to full size and the photo at the constructor's path
 * is shown. ChangePicture decodes the photo through GetPicture, adds it to canvasImages at the
 * window's size and starts a fade and zoom. A mouse-up on rectAll navigates to a FolderStart page.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using DigitalCenter.Utils;
using PhotoCenter.Utils;
using ZenPoint;

namespace PhotoCenter
{
	/// <summary>
	/// Shows a single photo full screen with a zoom and fade-in animation.
	/// </summary>
	public partial class PhotoShow : ZenPluginApplication
	{
		Random rnd = new Random();
		List<string> photos;
		int picID;
		string path;

		public PhotoShow(string path)
		{
			this.path = path;
			InitializeComponent();

			this.Loaded += PictureShow_Loaded;
		}


		private void PictureShow_Loaded(object sender, RoutedEventArgs e)
		{
			DigitalCenter.Utils.Globals.ApplicationWindow.ToggleFullSize();
			// Detaching keeps the full-size toggle and the first picture to one run if Loaded is
			// raised again.
			this.Loaded -= PictureShow_Loaded;

			rectAll.MouseUp += new MouseButtonEventHandler(rectAll_MouseUp);
			ChangePicture(path);
		}

		void rectAll_MouseUp(object sender, MouseButtonEventArgs e)
			{
			// Detached first so a second click cannot navigate again.
			rectAll.MouseUp -= new MouseButtonEventHandler(rectAll_MouseUp);

			FolderStart uc = new FolderStart();
			uc.SetWindow(Utils.Globals.ApplicationWindow, Utils.Globals.MainFrame);
			Utils.Globals.ApplicationWindow.AppFrame.Navigate(uc);
			}

		private void ChangePicture(string path)
		{
			double width = DigitalCenter.Utils.Globals.ApplicationWindow.ActualWidth;
			double height = DigitalCenter.Utils.Globals.ApplicationWindow.ActualHeight;

			BitmapImage image = GetPicture(path);

			Image pic = new Image();
			pic.Source = image;
			// Uniform keeps the aspect ratio inside the window-sized box, so a tall photo leaves
			// bars at the sides.
			pic.Stretch = Stretch.Uniform;
			pic.Width = width;
			pic.Height = height;
			canvasImages.Children.Add(pic);
			
			DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
			// Paced key times split the second by distance: 1 to 1.5 and back are 0.5 each, so
			// each leg takes half a second.
			animation.KeyFrames.Add(new LinearDoubleKeyFrame(1.5, KeyTime.Paced));
			animation.KeyFrames.Add(new LinearDoubleKeyFrame(1, KeyTime.Paced));
			// Stop returns the scale to its base of 1, which matches the last key frame, so
			// nothing jumps.
			animation.FillBehavior = FillBehavior.Stop;
			animation.Duration = TimeSpan.FromSeconds(1.0);
			animation.AccelerationRatio = animation.DecelerationRatio = 0.2;
			animation.Completed += da_Completed;
			
			DoubleAnimationUsingKeyFrames animation2 = new DoubleAnimationUsingKeyFrames();
			animation2.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromPercent(0)));
			animation2.KeyFrames.Add(new LinearDoubleKeyFrame(1, KeyTime.FromPercent(1)));
			animation2.Duration = TimeSpan.FromSeconds(1.0);
			// Scaling about the centre keeps the zoom from growing out of the top-left corner.
			pic.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
			pic.RenderTransform = new ScaleTransform(1, 1);


			pic.BeginAnimation(UIElement.OpacityProperty, animation2);
			pic.RenderTransform.BeginAnimation(ScaleTransform.ScaleXProperty, animation);
			pic.RenderTransform.BeginAnimation(ScaleTransform.ScaleYProperty, animation);
		}

		private void da_Completed(object sender, EventArgs e)
		{
			AnimationTimeline timeline = sender as AnimationTimeline;
			if (timeline != null)
			{
				timeline.Completed -= da_Completed;
			}
		}

		private BitmapImage GetPicture(string path)
			{
			BitmapImage image = new BitmapImage();

			image.CacheOption = BitmapCacheOption.None;
			image.BeginInit();
			image.UriSource = new Uri(path, UriKind.Absolute);
			// Only the width is given, so the height follows the aspect ratio; a width of 0
			// decodes at full size.
			image.DecodePixelWidth = (int)ActualWidth;
			RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.LowQuality);
			image.EndInit();

			image.Freeze();
			return image;
			}
	}
}
