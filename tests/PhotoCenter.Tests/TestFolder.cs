using System;
using System.IO;
using PhotoCenter.Utils;
using Xunit;

// The tests share Photopaths.txt beside the assembly, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoCenter.Tests
{
    /// <summary>A temporary folder tree for one test; Photopaths.txt beside the assembly is removed with it.</summary>
    public sealed class TestFolder : IDisposable
    {
        public static readonly string AssemblyFolder = Path.GetDirectoryName(typeof(PhotoCollector).Assembly.Location);
        public static readonly string PhotopathsFile = Path.Combine(AssemblyFolder, "Photopaths.txt");

        public TestFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "photocenter-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            File.Delete(PhotopathsFile);
        }

        public string Root { get; private set; }

        /// <summary>Creates the folder (a relative path under Root) and returns its full path.</summary>
        public string Folder(string relative)
        {
            return Directory.CreateDirectory(Path.Combine(Root, relative)).FullName;
        }

        public void SavePaths(params string[] folders)
        {
            File.WriteAllLines(PhotopathsFile, folders);
        }

        public void Dispose()
        {
            File.Delete(PhotopathsFile);
            Directory.Delete(Root, true);
        }
    }
}
