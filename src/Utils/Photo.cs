/*
 * Wraps one image file. Setting Path loads a BitmapImage for the pixel size and format, and a
 * BitmapDecoder for the first frame's metadata. The read-only string properties report these
 * values, or fallback text when nothing is loaded. The display properties are marked XmlIgnore, so
 * XML serialization carries only Path, and setting Path on deserialization reloads the file.
 */
namespace PhotoCenter.Utils
{
    using System;
    using System.Text;
    using System.IO;
    using System.Xml.Serialization;
    using System.Windows.Media.Imaging;
    using System.Windows.Media;

    public class Photo
    {
        private BitmapImage _image;
        /// <summary>
        /// Created with OnLoad caching, so the file is read when the decoder is built.
        /// </summary>
        private BitmapDecoder _decoder;

        public BitmapImage Image
        {
            get { return _image; }
        }

        private string _path = "";

        public Photo()
        {
        }

        public Photo(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Any value other than "" is parsed as an absolute Uri and the file is opened at once, so
        /// a bad path throws from the setter. Null also takes this branch. An empty string clears
        /// both objects.
        /// </summary>
        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;

                if (_path != "")
                {
                    _image = new BitmapImage(new Uri(_path));
                    _decoder = BitmapDecoder.Create(new Uri(_path), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                }
                else
                {
                    _image = null;
                    _decoder = null;
                }
            }
        }

        /// <summary>
        /// Builds a frozen thumbnail 164 pixels wide, decoded at low scaling quality.
        /// </summary>
        private BitmapImage GetPicture(string path)
        {
            BitmapImage bi = new BitmapImage();
            bi.CacheOption = BitmapCacheOption.None;
            bi.BeginInit();
            bi.UriSource = new Uri (path, UriKind.Absolute); // place your thumbnail here
            bi.DecodePixelWidth = 164;                       // or some other value
            RenderOptions.SetBitmapScalingMode(bi, BitmapScalingMode.LowQuality);
            bi.EndInit();
            bi.Freeze();
            return bi;
        }

        [XmlIgnore]
        public string Title
        {
            get
            {
                // The "<untitled>" text is returned only when there is no decoder or the first
                // frame has no metadata. Metadata without a title returns null instead.
                if (_decoder != null && _decoder.Frames[0].Metadata != null)
                {
                    return (_decoder.Frames[0].Metadata as BitmapMetadata).Title;
                }
                else
                {
                    return "<untitled>";
                }
            }
        }

        [XmlIgnore]
        public string Size
        {
            get
            {
                // Reports the decoded pixel dimensions, for example "1920 x 1080".
                if (_image != null)
                {
                    StringBuilder result = new StringBuilder();
                    result.Append(this._image.PixelWidth);
                    result.Append(" x ");
                    result.Append(this._image.PixelHeight);
                    return result.ToString();
                }
                else
                {
                    return "unknown";
                }
            }
        }

        [XmlIgnore]
        public string Date
        {
            get
            {
                // Returns the metadata's DateTaken string as given, or "unknown" when there is no
                // decoder or metadata.
                if (_decoder != null && _decoder.Frames[0].Metadata != null)
                {
                    return (_decoder.Frames[0].Metadata as BitmapMetadata).DateTaken;
                }
                else
                {
                    return "unknown";
                }
            }
        }

        [XmlIgnore]
        public string Format
        {
            get
            {
                if (_image != null)
                {
                    return _image.Format.ToString();
                }
                else
                {
                    return "unknown";
                }
            }
        }
    }
}
