/*
 * FolderItem holds one listing entry, flagged by Folder, with its title, path, index, image and
 * date taken; FolderHist pairs a path with an index.
 */
using System;
using System.Windows.Forms;
using ZenPoint.Common;
using DigitalCenter.Utils;
using System.IO;
using System.Windows.Media.Imaging;
using ZenPoint;

namespace PhotoCenter.Utils
{
	public class FolderItem : IInfo
	{
		public bool Folder { get; set; }
		public string Title { get; set; }
		public string Path { get; set; }
		public int Index { get; set; }
		public BitmapImage Image { get; set; }
		public DateTime DateTaken { get; set; }
	}

	public class FolderHist
	{
		public string Path { get; set; }
		public int Index { get; set; }
	}
}
