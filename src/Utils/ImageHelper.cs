using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace PhotoCenter.Utils
{
    public static class ImageHelper
    {
        public static void RenderToImage(UIElement element, int width, int height, string path)
        {
            // Arrange the surface
            // VERY IMPORTANT
            element.Arrange(new Rect(new Size(width, height)));

            var bmp = new RenderTargetBitmap(
                width,
                height,
                96, // WPFs logical resolution
                96, // WPFs logical resolution
                PixelFormats.Pbgra32);// Pay attention to this format

            bmp.Render(element);

            BitmapEncoder encoder = new JpegBitmapEncoder();

            encoder.Frames.Add(BitmapFrame.Create(bmp));
            // Overwrites any existing file at the path; a hidden one can't be opened with Create, so it is truncated.
            using (Stream s = new FileStream(path, File.Exists(path) ? FileMode.Truncate : FileMode.Create))
            {
                encoder.Save(s);
            }
        }
    }
}
