// Stand-in for the Windows shell's COM library (Shell32): folders of the file system, their items,
// and the target of a shell link file (MS-SHLLINK), read from the file itself.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Shell32
{
    public class Shell
    {
        /// <summary>The folder at that path, or null when it does not exist.</summary>
        public Folder NameSpace(object folder)
        {
            string path = Convert.ToString(folder);
            return Directory.Exists(path) ? new Folder(path) : null;
        }
    }

    public class Folder
    {
        private readonly string path;

        internal Folder(string path)
        {
            this.path = path;
        }

        /// <summary>The item of that file name in the folder, or null when there is no such file.</summary>
        public FolderItem ParseName(string name)
        {
            string file = Path.Combine(path, name);
            return File.Exists(file) ? new FolderItem(file) : null;
        }
    }

    public class FolderItem
    {
        private static readonly byte[] LinkClsid = new Guid("00021401-0000-0000-C000-000000000046").ToByteArray();
        private readonly byte[] data;

        internal FolderItem(string path)
        {
            data = File.ReadAllBytes(path);
        }

        /// <summary>True when the file starts with a shell link header: its size 0x4C and the link CLSID.</summary>
        public bool IsLink
        {
            get { return data.Length >= 0x4C && BitConverter.ToInt32(data, 0) == 0x4C && data.Skip(4).Take(16).SequenceEqual(LinkClsid); }
        }

        public object GetLink
        {
            get { return IsLink ? new ShellLinkObject(data) : null; }
        }
    }

    public class ShellLinkObject
    {
        private const int HasLinkTargetIDList = 0x1;
        private const int HasLinkInfo = 0x2;

        internal ShellLinkObject(byte[] data)
        {
            int flags = BitConverter.ToInt32(data, 0x14);
            int offset = 0x4C;
            if ((flags & HasLinkTargetIDList) != 0)
                offset += 2 + BitConverter.ToUInt16(data, offset);
            Path = "";
            if ((flags & HasLinkInfo) != 0)
                Path = ReadString(data, offset + BitConverter.ToInt32(data, offset + 0x10))
                    + ReadString(data, offset + BitConverter.ToInt32(data, offset + 0x18));
        }

        /// <summary>The link's target: the LinkInfo's LocalBasePath followed by its CommonPathSuffix.</summary>
        public string Path { get; private set; }

        private static string ReadString(byte[] data, int start)
        {
            int end = Array.IndexOf(data, (byte)0, start);
            return Encoding.Default.GetString(data, start, end - start);
        }
    }
}
