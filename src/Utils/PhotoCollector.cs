/*
 * Static helpers that find picture folders, gather image paths and keep a hidden "digithumbs"
 * cache inside each browsed folder. The cache holds JPEG thumbnails, a serialized metadata
 * dictionary (thumbs.dat) and a composite folder icon. GetPhotos takes the top of the
 * "folderhistory" stack, or the folders listed in Photopaths.txt, and collects images recursively.
 * CollectFolder creates the cache folder, writes thumbnails through GetPicture, and refreshes
 * metadata whose stored modification time no longer matches the file. It then rebuilds the folder
 * icon only when the metadata changed. Only jpg, bmp, jpeg and png files are considered, files
 * named folder.jpg are skipped, and paths containing \digithumbs are not descended into.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shell32;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using PhotoCenter.Controls;
using System.Reflection;
using System.Windows.Media.Effects;

namespace PhotoCenter.Utils
{
    public static class PhotoCollector
    {
        /// <summary>
        /// Resolves the file through the Shell32 COM namespace of its directory. Any exception,
        /// including a directory the shell cannot open, yields false.
        /// </summary>
        public static bool IsLink(string shortcutFilename)
        {
            try
            {
                string pathOnly = System.IO.Path.GetDirectoryName(shortcutFilename);
                string filenameOnly = System.IO.Path.GetFileName(shortcutFilename);

                Shell32.Shell shell = new Shell32.Shell();
                Shell32.Folder folder = shell.NameSpace(pathOnly);
                Shell32.FolderItem folderItem = folder.ParseName(filenameOnly);
                if (folderItem != null)
                {
                    return folderItem.IsLink;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns the link's target for a shortcut and the input path unchanged for an ordinary
        /// file. It returns an empty string when the item is not found or any shell call throws.
        /// </summary>
        public static string GetShortcutTarget(string shortcutFilename)
        {
            try
            {
                string pathOnly = System.IO.Path.GetDirectoryName(shortcutFilename);
                string filenameOnly = System.IO.Path.GetFileName(shortcutFilename);

                Shell32.Shell shell = new Shell32.Shell();
                Shell32.Folder folder = shell.NameSpace(pathOnly);
                Shell32.FolderItem folderItem = folder.ParseName(filenameOnly);
                if (folderItem != null)
                {
                    if (folderItem.IsLink)
                    {
                        Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)folderItem.GetLink;
                        return link.Path;
                    }
                    else
                        return shortcutFilename;
                }
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Depth-first: subfolders are collected before the current folder's own files, so deeper
        /// pictures come first. Files are grouped by extension in the order of the pattern list.
        /// With useThumbs, C:\P\a.jpg is replaced by C:\P\digithumbs\a.jpg when that cached copy
        /// exists.
        /// </summary>
        private static void CollectPhotos(string path, List<string> photos, bool useThumbs)
        {
            string[] dirs = Directory.GetDirectories(path);
            foreach (string dir in dirs)
            {
                // The test runs on the lowercased full path, so it skips any folder whose path
                // contains \digithumbs, whatever its case.
                if (!dir.ToLower().Contains(@"\digithumbs"))
                    CollectPhotos(dir, photos, useThumbs);
            }
            string[] extensions = new string[] { "*.jpg", "*.bmp", "*.jpeg", "*.png" };
            foreach (string extension in extensions)
            {
                string[] files = Directory.GetFiles(path, extension);
                foreach (string file in files)
                {
                    if (!file.ToLower().Contains(@"\folder.jpg"))
                    {
                        FileInfo fi = new FileInfo(file);
                        if (useThumbs && File.Exists(fi.Directory + @"\digithumbs\" + fi.Name))
                        {
                            photos.Add(fi.Directory + @"\digithumbs\" + fi.Name);
                        }
                        else
                        {
                            photos.Add(file);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Reads Photopaths.txt beside the executing assembly, one folder per line. It keeps only
        /// lines that name an existing folder containing at least one picture somewhere below it.
        /// If the file is missing or no line qualifies, the result is the single folder "Photos"
        /// beside the assembly. That folder is not checked for existence.
        /// </summary>
        internal static List<string> GetDirectories()
        {
            List<string> retValue = new List<string>();
            FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
            string dir = fi.Directory.ToString();
            bool useDefault = true;
            if(File.Exists(dir + @"\Photopaths.txt"))
            {
                using (StreamReader sr = File.OpenText(dir + @"\Photopaths.txt"))
                {
                    string photoPath = sr.ReadLine();
                    while (photoPath != null)
                    {
                        if (Directory.Exists(photoPath) && HasPictures(photoPath))
                        {
                            retValue.Add(photoPath);
                        }
                        photoPath = sr.ReadLine();
                    }
                    sr.Close();
                }
                if (retValue.Count > 0)
                    useDefault = false;
            }
            if (useDefault)
            {
                string photoDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Photos";
                retValue.Add(photoDirectory);
            }
            return retValue;
        }

        /// <summary>
        /// Returns true as soon as any pattern matches in this folder; otherwise it recurses into
        /// subfolders and stops at the first hit. Digithumbs folders are searched too, so a cache
        /// of thumbnails alone counts as pictures.
        /// </summary>
        internal static bool HasPictures(string path)
        {
            string[] extensions = new string[] { "*.jpg", "*.bmp", "*.jpeg", "*.png" };
            bool returnVal = false;
            foreach (string extension in extensions)
            {
                if (returnVal)
                    return true;
                string[] files = Directory.GetFiles(path, extension);
                if (files.Count() > 0)
                    return true;
            }
            string[] subFolders = Directory.GetDirectories(path);
            foreach (string subFolder in subFolders)
            {
                if (returnVal)
                    return true;
                returnVal = HasPictures(subFolder);
            }
            return returnVal;
        }


        /// <summary>
        /// GetStack creates and stores an empty "folderhistory" stack when none exists. The most
        /// recently pushed folder wins. A null entry or an empty path falls back to every
        /// configured directory.
        /// </summary>
        public static List<string> GetPhotos(bool useThumbs)
        {
            List<string> photos = new List<string>();
            FolderHist fh = null;
            if(PropertyHelper.GetStack<FolderHist>("folderhistory").Count > 0)
            {
                fh = PropertyHelper.GetStack<FolderHist>("folderhistory").Peek();
            }
            if(fh == null || string.IsNullOrEmpty(fh.Path))
            {
                List<string> directories = GetDirectories();
                foreach (string directory in directories)
                {
                    if (!directory.ToLower().Contains(@"\digithumbs"))
                        CollectPhotos(directory, photos, useThumbs);
                }
            }
            else
            {
                if(!fh.Path.ToLower().Contains(@"\digithumbs"))
                    CollectPhotos(fh.Path, photos, useThumbs);
            }
            return photos;
        }


        /// <summary>
        /// Picks up to four pictures with getFirst and decodes each at 82x82. It renders them as a
        /// 164x164 digithumb.jpg inside the folder's digithumbs directory, which must already
        /// exist. With two pictures, only Image1 and Image2 are set.
        /// </summary>
        internal static void BuildFolderIcon(string path)
        {
            List<string> firstPaths = new List<string>();
            getFirst(path, firstPaths);

            ImageFolder imgFolder = new ImageFolder();
            if (firstPaths.Count > 0)
            {
                // cacheThumbs is false here, so building the icon never writes thumbnail files.
                imgFolder.Image1 = GetPicture(firstPaths[0], 82, 82, false);
                if (firstPaths.Count > 1)
                {
                    imgFolder.Image2 = GetPicture(firstPaths[1], 82, 82, false);
                    if (firstPaths.Count > 2)
                        imgFolder.Image3 = GetPicture(firstPaths[2], 82, 82, false);
                    if (firstPaths.Count > 3)
                        imgFolder.Image4 = GetPicture(firstPaths[3], 82, 82, false);
                }
            }
            ImageHelper.RenderToImage(imgFolder, 164, 164, path + @"\digithumbs\digithumb.jpg");
        }

        /// <summary>
        /// Opens the file with read sharing so other readers are not blocked; DateTaken stays unset
        /// when the metadata date is missing or does not parse, or the picture has no readable metadata.
        /// </summary>
        internal static MetaDataInfo getMetadata(string imageFile)
        {
            MetaDataInfo mdi = new MetaDataInfo() { Path = imageFile };
            string dateTaken = "";
            string title = "";

            FileStream fs = new FileStream(imageFile,
                                          FileMode.Open,
                                          FileAccess.Read,
                                          FileShare.Read);

            try
            {
                // wic decoder
                BitmapSource image = BitmapFrame.Create(fs);
                FileInfo fi = new FileInfo(imageFile);
                // This is reached only after decoding succeeds. If BitmapFrame.Create throws,
                // Modified keeps its default value, so CollectFolder sees a mismatch and reads the
                // file again on every visit.
                mdi.Modified = fi.LastWriteTime;

                BitmapMetadata md = (BitmapMetadata)image.Metadata;
                dateTaken = md.DateTaken;
                title = md.Title;
            }
            catch
            {
            }
            finally
            {
                fs.Dispose();
            }
            DateTime tmpTimeTaken;
            // TryParse uses the current culture, and the empty string left by a failed read does
            // not parse.
            if (DateTime.TryParse(dateTaken, out tmpTimeTaken))
            {
                mdi.DateTaken = tmpTimeTaken;
            }
            mdi.Title = title;
            return mdi;
        }

        /// <summary>
        /// The result keeps the leading backslash: "C:\P\Trip" gives "\Trip". A path with no
        /// backslash makes LastIndexOf return -1, and Substring then throws.
        /// </summary>
        internal static string GetTitle(string path)
        {
            return path.Substring(path.LastIndexOf("\\"));
        }

        /// <summary>
        /// Metadata is keyed by the lowercased full file path. A missing or unreadable thumbs.dat
        /// deserializes to a new empty dictionary, so every picture counts as new on the first
        /// visit. Subfolders are added before pictures, all with Index 0.
        /// </summary>
        internal static void CollectFolder(string path, List<FolderItem> list)
        {
            string thumbs = path + @"\digithumbs";
            if (!Directory.Exists(thumbs))
            {
                DirectoryInfo di = Directory.CreateDirectory(thumbs);
                // The cache folder is hidden so it does not appear among the user's folders.
                di.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }
            string[] dirs = Directory.GetDirectories(path);
            foreach (string dir in dirs)
            {
                // Unlike the other filters this has no leading backslash, so a subfolder is
                // skipped whenever "digithumbs" occurs anywhere in its lowercased path.
                if (!dir.ToLower().Contains("digithumbs"))
                    list.Add(new FolderItem() { Folder = true, Index = 0, Path = dir, Title = GetTitle(dir) });
            }
            string[] extensions = new string[] { "*.jpg", "*.bmp", "*.jpeg", "*.png" };
            bool changed = false;
            Dictionary<string, MetaDataInfo> metaData = StreamHelper.Deserialize<Dictionary<string, MetaDataInfo>>(thumbs + "\\thumbs.dat");
            foreach (string extension in extensions)
            {
                string[] files = Directory.GetFiles(path, extension);
                foreach (string file in files)
                {
                    if (!file.ToLower().Contains(@"\folder.jpg"))
                    {
                        MetaDataInfo mdi = null;
                       // The thumbnail is requested before the metadata check, so each visit
                       // writes any missing cached JPEG, whether or not the metadata changed.
                       BitmapImage thumb = GetPicture(file, 164, 164, true);
                        if (!metaData.ContainsKey(file.ToLower()))
                        {
                            changed = true;
                            mdi = getMetadata(file);
                            metaData.Add(file.ToLower(), mdi);
                        }
                        else
                        {
                            FileInfo fi = new FileInfo(file);
                            mdi = metaData[file.ToLower()];
                            // An equal stored write time means the cached title and date are
                            // reused without opening the image.
                            if(mdi.Modified != fi.LastWriteTime)
                            {
                                changed = true;
                                mdi = getMetadata(file);
                                // Remove followed by Add replaces the stale entry under the same
                                // key.
                                metaData.Remove(file.ToLower());
                                metaData.Add(file.ToLower(), mdi);
                            }
                        }
                       list.Add(new FolderItem() { Folder = false, Index = 0, Path = file, Image = thumb, Title = mdi.Title, DateTaken = mdi.DateTaken });
                    }
                }
            }
            // The dictionary is saved and the icon rebuilt only when at least one entry was added
            // or replaced.
            if (changed)
            {
                StreamHelper.Serialize(metaData, thumbs + "\\thumbs.dat");
                BuildFolderIcon(path);
            }
        }


        /// <summary>
        /// Fills paths with at most four entries, preferring cached thumbnails. It scans this
        /// folder extension by extension, then recurses into non-digithumbs subfolders until four
        /// are found. Example: one picture here and five in a subfolder gives that one plus the
        /// subfolder's first three.
        /// </summary>
        internal static void getFirst(string path, List<string> paths)
        {
            string[] extensions = new string[] { "*.jpg", "*.bmp", "*.jpeg", "*.png" };
            foreach (string extension in extensions)
            {
                string[] files = Directory.GetFiles(path, extension);
                foreach (string file in files)
                {
                    if (!file.ToLower().Contains(@"\folder.jpg"))
                    {
                        FileInfo fi = new FileInfo(file);
                        if (File.Exists(fi.Directory + @"\digithumbs\" + fi.Name))
                        {
                            paths.Add(fi.Directory + @"\digithumbs\" + fi.Name);
                        }
                        else
                        {
                            paths.Add(file);
                        }
                        if (paths.Count >= 4)
                            break;
                    }
                }
                if (paths.Count >= 4)
                    break;
            }
            if (paths.Count < 4)
            {
                string[] dirs = Directory.GetDirectories(path);
                foreach (string dir in dirs)
                {
                    if (!dir.ToLower().Contains(@"\digithumbs"))
                    {
                        getFirst(dir, paths);
                        if(paths.Count >= 4)
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// When a cached copy exists, it is loaded at its stored size and width and height are
        /// ignored. A path already inside digithumbs looks for digithumbs\digithumbs\name, which is
        /// absent, so the given thumbnail itself is decoded.
        /// </summary>
        internal static BitmapImage GetPicture(string path, int width, int height, bool cacheThumbs)
        {
            FileInfo fi = new FileInfo(path);
            string thumbPath = fi.Directory + @"\digithumbs\" + fi.Name;
            if (!File.Exists(thumbPath))
            {
                BitmapImage bm = new BitmapImage();
                bm.CacheOption = BitmapCacheOption.Default;
                bm.BeginInit();
                bm.UriSource = new Uri(path, UriKind.Absolute);
                // Setting both decode sizes scales the picture to exactly width by height without
                // keeping its aspect ratio. For example, 4000x3000 becomes 164x164.
                bm.DecodePixelWidth = width;
                bm.DecodePixelHeight = height;
                RenderOptions.SetBitmapScalingMode(bm, BitmapScalingMode.LowQuality);
                bm.EndInit();
                // Freezing makes the bitmap read-only so it can be used from other threads.
                bm.Freeze();
                if (cacheThumbs)
                {
                    // FileMode.Create throws if the digithumbs folder does not exist.
                    // CollectFolder creates it before calling this method.
                    using (FileStream stream = new FileStream(thumbPath, FileMode.Create))
                    {
                        JpegBitmapEncoder encoder = new JpegBitmapEncoder()
                        {
                            QualityLevel = 30,
                        };
                        encoder.Frames.Add(BitmapFrame.Create(bm));
                        encoder.Save(stream);
                        FileInfo fil = new FileInfo(thumbPath);
                        fil.Attributes = fil.Attributes | FileAttributes.Hidden;
                    }
                }
                return bm;
            }
            else
            {
                return new BitmapImage(new Uri(thumbPath, UriKind.Absolute));
            }
        }
    }
}
