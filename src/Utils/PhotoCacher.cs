/*
 * Builds and reads a per-folder thumbnail cache for the photo library. The single instance,
 * created on first access to Instance, starts one caching pass. That pass reads root folders from
 * Photopaths.txt, or falls back to a Photos folder, and walks each tree. In each folder it keeps a
 * hidden digithumbs subfolder with 164×164 JPEG thumbnails, a thumbs.dat dictionary of metadata
 * keyed by lower-cased path, and a rendered folderthumb.jpg preview. GetPhotos waits for that pass
 * to finish, then turns the cache into FolderItem lists, building its WPF objects on the UI
 * dispatcher.
 */
using log4net;
using PhotoCenter.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ZenPoint.Extensions;
using Application = System.Windows.Application;

namespace PhotoCenter.Utils
{
    public class PhotoCacher
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);



        /// <summary>
        /// Double-checked locking: the second null test inside the lock stops two threads from both
        /// constructing. The first access creates the instance and so starts the caching pass.
        /// </summary>
        public static PhotoCacher Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new PhotoCacher();
                    }
                }
                return instance;
            }
        }

        private static object syncRoot = new object();

        private static PhotoCacher instance = null;


        private PhotoCacher()
        {
            // The caching pass is handed to ExecuteInBackgroundWorker with FinishedCaching as the
            // action for its end, which sets the flag GetPhotos waits for.
            BackgroundWorkerExtensions.ExecuteInBackgroundWorker(DoCaching, FinishedCaching);
        }

        /// <summary>
        /// volatile makes the write from FinishedCaching visible to the waiting loop in GetPhotos
        /// on another thread.
        /// </summary>
        private volatile bool isCachingFinished = false;
        private void FinishedCaching()
        {
            isCachingFinished = true;
        }

        private void DoCaching()
        {
            CacheImages();
        }

        /// <summary>
        /// Returns true as soon as one of the four image patterns matches a file directly in path.
        /// Otherwise it searches subdirectories depth-first and stops at the first that reports
        /// pictures. Example: a folder with no images of its own but a child holding a.png yields
        /// true.
        /// </summary>
        private static bool HasPictures(string path)
        {
            var has = false;
            foreach (var ext in new[] { "*.jpg", "*.bmp", "*.jpeg", "*.png" })
            {
                if (has) return true;

                var f = Directory.GetFiles(path, ext);
                if (f.Length > 0)
                    return true;
            }

            foreach (var dir in Directory.GetDirectories(path))
            {
                if (has) return true;
                has = HasPictures(dir);
            }

            return has;
        }

        /// <summary>
        /// Builds the list of root folders; each line of Photopaths.txt next to the assembly is
        /// kept if that directory exists and has pictures somewhere beneath it.
        /// </summary>
        private static List<String> GetDirectories()
        {
            var onlinedirs = new List<String>();
            FileInfo fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            string curDir = fileInfo.Directory.ToString();

            var useDefault = true;
            if (File.Exists(curDir + @"\Photopaths.txt"))
            {
                using (StreamReader sr = File.OpenText(curDir + @"\Photopaths.txt"))
                {
                    string s = sr.ReadLine();
                    while (s != null)
                    {
                        if (Directory.Exists(s) && HasPictures(s))
                            onlinedirs.Add(s);
                        s = sr.ReadLine();
                    }
                }
                if (onlinedirs.Count > 0)
                {
                    useDefault = false;
                }
            }

            // The Photos folder beside the assembly is used when the file is absent or none of its
            // lines qualified; it is added without the existence and picture checks.
            if (useDefault)
            {
                string pdir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Photos";
                onlinedirs.Add(pdir);
            }

            return onlinedirs;
        }

        public void CacheImages()
        {
            var onlinedirs = GetDirectories();

            // Each root is cached recursively, one after another on the calling thread.
            foreach (var dir in onlinedirs)
                CacheDir(dir);
        }

        /// <summary>
        /// Always returns an info with Path set; any exception is swallowed, leaving the fields not
        /// yet reached at their defaults.
        /// </summary>
        private static MetaDataInfo getMetadata(string imageFile)
        {
            MetaDataInfo mdi = new MetaDataInfo
            {
                Path = imageFile
            };

            try
            {
                BitmapMetadata md;
                string date = "";
                string name = "";
                using (FileStream stream = new FileStream(imageFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BitmapSource decoder = BitmapFrame.Create(stream);

                    FileInfo fileInfo = new FileInfo(imageFile);
                    // Modified is set before the metadata is read, so it survives a failure
                    // further on; CacheDir compares it with the file's write time to spot changed
                    // files.
                    mdi.Modified = fileInfo.LastWriteTime;

                    md = (BitmapMetadata)decoder.Metadata;
                    date = md.DateTaken;
                    name = md.Title;
                }

                DateTime dt;
                // A DateTaken text that doesn't parse leaves DateTaken at its default.
                if (DateTime.TryParse(date, out dt)) mdi.DateTaken = dt;

                mdi.Title = name;
            }
            catch
            {

            }

            return mdi;
        }

        private void CacheDir(string directory)
        {
            #region thumbcaching
            //Caching
            {
                List<BitmapImage> folderImages = new List<BitmapImage>();

                string thumbDir = directory + @"\digithumbs";
                if (!Directory.Exists(thumbDir))
                {
                    var di = Directory.CreateDirectory(thumbDir);
                    di.Attributes = di.Attributes | FileAttributes.Hidden;
                }

                // Keyed by lower-cased full file path, matching fileStr below.
                var dic = StreamHelper.Deserialize<Dictionary<string, MetaDataInfo>>(thumbDir + @"\thumbs.dat");

                var added = false;
                foreach (var ext in new[] { "*.jpg", "*.bmp", "*.jpeg", "*.png" })
                    foreach (var s in Directory.GetFiles(directory, ext))
                    {
                        // Lower-casing matches the dictionary keys and makes the folder.jpg test
                        // case-insensitive; folder.jpg is left out of caching.
                        var fileStr = s.ToLower();
                        if (fileStr.EndsWith(@"\folder.jpg"))
                            continue;
                        {
                            var info = new FileInfo(fileStr);

                            // There are three cases. A file not in the dictionary gets metadata
                            // and a thumbnail, reusing a thumbnail file that already exists. A
                            // file whose write time differs from the stored Modified gets new
                            // metadata and a forced new thumbnail. An unchanged file just loads
                            // its thumbnail. The first four images found go to the folder preview.
                            if (!dic.ContainsKey(fileStr))
                            {
                                dic.Add(fileStr, getMetadata(fileStr));
                                var img = GetPicture(fileStr, 164, 164, true, false);
                                if (folderImages.Count < 4)
                                    folderImages.Add(img);
                                added = true;
                            }
                            else if (dic[fileStr].Modified != info.LastWriteTime)
                            {
                                //update
                                dic.Remove(fileStr);
                                dic.Add(fileStr, getMetadata(fileStr));
                                var img = GetPicture(fileStr, 164, 164, true, true);
                                if (folderImages.Count < 4)
                                    folderImages.Add(img);
                                added = true;
                            }
                            else
                            {
                                var img = GetPicture(fileStr, 164, 164, true, false);
                                if (folderImages.Count < 4)
                                    folderImages.Add(img);
                            }
                        }
                    }

                // The dictionary and folder preview are written only when an entry was added or
                // changed, or the preview file is missing.
                if (added || !File.Exists(thumbDir + @"\folderthumb.jpg"))
                {
                    StreamHelper.Serialize<Dictionary<string, MetaDataInfo>>(dic, thumbDir + @"\thumbs.dat");

                    // ImageFolder is a WPF control, so it is created and rendered on the UI
                    // thread; Invoke blocks this caller until that is done.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            var folder = new ImageFolder();

                            if (folderImages.Count < 4)
                            {
                                var subDirs = Directory.GetDirectories(directory);
                                // Empty slots get a placeholder, but no more than the subdirectory
                                // count minus one, the one being digithumbs, which exists by now.
                                // Example: one image and three subdirectories give missing = 3 and
                                // a limit of 2, so two placeholders and three images in all.
                                for (int missing = 4 - folderImages.Count, i = 0; i < missing && i < subDirs.Length - 1; i++)
                                    folderImages.Add(new BitmapImage(new Uri("../Images/photo22.png", UriKind.RelativeOrAbsolute)));
                            }

                            // A failure while setting a slot is ignored, and the preview is still
                            // rendered with the slots already set.
                            try
                            {
                                if (folderImages.Count > 0)
                                    folder.Image1 = folderImages[0];
                                if (folderImages.Count > 1)
                                    folder.Image2 = folderImages[1];
                                if (folderImages.Count > 2)
                                    folder.Image3 = folderImages[2];
                                if (folderImages.Count > 3)
                                    folder.Image4 = folderImages[3];
                            }
                            catch
                            {
                            }

                            ImageHelper.RenderToImage(folder, 164, 164, thumbDir + @"\folderthumb.jpg");

                            // Make triple sure it's hidden
                            var fi = new FileInfo(thumbDir + @"\folderthumb.jpg");
                            // The hidden attribute is added again after the render rewrote the
                            // file.
                            fi.Attributes = fi.Attributes | FileAttributes.Hidden;
                        }));
                }
            }
            #endregion

            // Recurses into every subfolder except the thumbnail folder, compared
            // case-insensitively.
            foreach (var dir in Directory.GetDirectories(directory))
            {
                if (!dir.ToLower().EndsWith(@"\digithumbs"))
                    CacheDir(dir);
            }
        }


        /// <summary>
        /// Returns a width×height bitmap for the image at path. When asked, it also writes that
        /// bitmap as a hidden JPEG thumbnail with the file's name under digithumbs. Any failure
        /// returns null, which callers store or pass on.
        /// </summary>
        private static BitmapImage GetPicture(string path, int width, int height, bool cacheThumbs, bool forceCreate)
        {
            {
                try
                {
                    var info = new FileInfo(path);
                    string thumbnail = info.Directory + @"\digithumbs\" + info.Name;
                    // A new thumbnail is decoded when none exists, when forced, or when the source
                    // file is empty; otherwise the stored thumbnail is loaded.
                    if (!File.Exists(thumbnail) || forceCreate || info.Length == 0)
                    {
                        var b = new BitmapImage();
                        b.CacheOption = BitmapCacheOption.Default;
                        b.BeginInit();
                        b.UriSource = new Uri(path, UriKind.Absolute);
                        b.DecodePixelWidth = width;
                        // With both decode sizes set, the result fills exactly width×height
                        // whatever the source's aspect ratio.
                        b.DecodePixelHeight = height;
                        RenderOptions.SetBitmapScalingMode(b, BitmapScalingMode.LowQuality);
                        b.EndInit();
                        // Frozen so the bitmap can be used on a thread other than the one that
                        // decoded it, such as the UI thread inside CacheDir's Invoke.
                        b.Freeze();

                        if (cacheThumbs)
                        {
                            // A hidden file can't be opened with Create, so an existing thumbnail is truncated.
                            using (FileStream stream = new FileStream(thumbnail, File.Exists(thumbnail) ? FileMode.Truncate : FileMode.Create))
                            {
                                // Quality 30 keeps thumbnail files small.
                                var encoder = new JpegBitmapEncoder()
                                {
                                    QualityLevel = 30,
                                    Frames = { BitmapFrame.Create(b) }
                                };
                                encoder.Save(stream);
                                // Make triple sure image is hidden
                                var fi = new FileInfo(thumbnail);
                                fi.Attributes = fi.Attributes | FileAttributes.Hidden;

                            }
                        }
                        // The freshly decoded bitmap is returned rather than the file just
                        // written.
                        return b;
                    }
                    // Frozen, as above, so that the UI thread can use it.
                    var cached = new BitmapImage(new Uri(thumbnail, UriKind.Absolute));
                    cached.Freeze();
                    return cached;
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Lists the subfolders and images of each given directory as FolderItems and passes the
        /// list to finishAction as the worker's end action.
        /// </summary>
        public void GetPhotos(List<string> directories, Action<List<FolderItem>> finishAction)
        {
            List<FolderItem> folder = new List<FolderItem>();
            BackgroundWorkerExtensions.ExecuteInBackgroundWorker(() =>
                {
                // Spins until the caching pass has finished, so thumbs.dat and the thumbnails are
                // in place before they are read.
                do
                {
                } while (!isCachingFinished);
                foreach (var dir in directories)
                {
                    {
                        string thumbDir = dir + @"\digithumbs";

                        var dirs = Directory.GetDirectories(dir);
                        foreach (var dir2 in dirs)
                        {
                            string thumbdir2 = dir2 + @"\digithumbs";
                            // The thumbnail folder is not listed as a subfolder.
                            if (!dir2.ToLower().EndsWith(@"\digithumbs"))
                            {
                                // Items are added through the UI dispatcher because AddToFolderDir
                                // and AddToFolder create unfrozen bitmaps, which belong to the
                                // thread that makes them. Invoke is synchronous, so list order
                                // follows the loops: subfolders first, then files.
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                                    new Action(() =>
                                    {
                                        AddToFolderDir(folder, thumbdir2, dir2.ToLower());
                                    }
                                        ));
                            }
                        }

                        // Metadata written by CacheDir supplies DateTaken and Title for each file.
                        var dic = StreamHelper.Deserialize<Dictionary<string, MetaDataInfo>>(thumbDir + @"\thumbs.dat");

                        foreach (var ext in new[] { "*.jpg", "*.bmp", "*.jpeg", "*.png" })
                            foreach (var path in Directory.GetFiles(dir, ext))
                            {
                                var fileStr = path.ToLower();
                                if (fileStr.EndsWith(@"\folder.jpg"))
                                    continue;

                                FileInfo finfo = new FileInfo(fileStr);
                                {
                                    DateTime dateTaken = DateTime.MinValue;
                                    string title = "";

                                    // A file missing from the dictionary gets DateTime.MinValue
                                    // and an empty title.
                                    if (dic.ContainsKey(fileStr))
                                    {
                                        var mdi = dic[fileStr];
                                        dateTaken = mdi.DateTaken;
                                        title = mdi.Title;
                                    }

                                    Application.Current.Dispatcher.Invoke(
                                        DispatcherPriority.Normal,
                                        new Action(() =>
                                        {
                                            AddToFolder(folder, dateTaken, thumbDir, finfo, fileStr, title);
                                        }
                                            ));
                                }
                            }
                    }
                }
                }, ()=>
                {
                    finishAction(folder);
                });
        }

        /// <summary>
        /// Takes the text after the last backslash and capitalises only its first letter, so
        /// c:\photos\summer trip becomes Summer trip.
        /// </summary>
        static string GetTitle(string path)
        {
            var file = path.Substring(path.LastIndexOf(@"\") + 1);
            return file.Substring(0, 1).ToUpper() + file.Substring(1).ToLower();
        }


        /// <summary>
        /// Folder entry: uses the folder's folderthumb.jpg as its image when present, otherwise
        /// null, with DateTaken MinValue and Index 0.
        /// </summary>
        private void AddToFolderDir(List<FolderItem> folder, string thumbDir, string dirStr)
        {
            {
                BitmapImage img = null;
                if (File.Exists(thumbDir + @"\folderthumb.jpg"))
                {
                    img = new BitmapImage(new Uri(thumbDir + @"\folderthumb.jpg",
                                                  UriKind.Absolute));
                }
                folder.Add(new FolderItem
                {
                    DateTaken = DateTime.MinValue,
                    Folder = true,
                    Image = img,
                    Index = 0,
                    Path = dirStr,
                    Title = GetTitle(dirStr)
                });
            }
        }

        /// <summary>
        /// File entry: the image is the same-named file in the thumbnail folder, or null when no
        /// thumbnail exists.
        /// </summary>
        private void AddToFolder(List<FolderItem> folder, DateTime dateTaken, string thumbDir, FileInfo finfo, string fileStr, string title)
        {
            {
                BitmapImage img = null;
                if (File.Exists(thumbDir + @"\" + finfo.Name))
                {
                    {
                        img = new BitmapImage(new Uri(
                                  thumbDir + @"\" + finfo.Name,
                                  UriKind.Absolute));
                    }
                }
                {
                    folder.Add(new FolderItem
                    {
                        DateTaken = dateTaken,
                        Folder = false,
                        Image = img,
                        Index = 0,
                        Path = fileStr,
                        Title = title
                    });
                }
            }
        }
    }
}
