/*
 * Tests PhotoCollector's shortcut handling and folder selection against real files in a
 * TestFolder. ShellLink writes a minimal shell link whose target is the LinkInfo's base path
 * joined to its suffix. This lets IsLink and GetShortcutTarget be checked on a shortcut, a plain
 * file and a missing file. GetDirectories is checked against Photopaths.txt contents: a missing
 * folder, a folder without pictures, and a folder with a picture several levels down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PhotoCenter.Utils;
using Xunit;

namespace PhotoCenter.Tests
{
    public class PhotoCollectorTests
    {
        /// <summary>
        /// A shell link file (MS-SHLLINK) with an ID list and a LinkInfo whose LocalBasePath and
        /// CommonPathSuffix give the target.
        /// </summary>
        private static byte[] ShellLink(string localBasePath, string commonPathSuffix)
        {
            List<byte> link = new List<byte>();
            // The 0x4C-byte header begins with its own size and the shell link CLSID; LinkFlags at
            // 0x14 set HasLinkTargetIDList (0x1) and HasLinkInfo (0x2), so an ID list and then a
            // LinkInfo follow.
            byte[] header = new byte[0x4C];
            BitConverter.GetBytes(0x4C).CopyTo(header, 0);
            new Guid("00021401-0000-0000-C000-000000000046").ToByteArray().CopyTo(header, 4);
            BitConverter.GetBytes(0x1 | 0x2).CopyTo(header, 0x14);
            link.AddRange(header);
            // IDListSize of 4 comes before the four ID-list bytes, so a reader can skip straight
            // to LinkInfo.
            link.AddRange(BitConverter.GetBytes((ushort)4));
            link.AddRange(new byte[] { 2, 0, 0, 0 });

            // Both strings are null-terminated in the system ANSI code page, as LinkInfo's
            // non-Unicode paths are.
            byte[] basePath = Encoding.Default.GetBytes(localBasePath + "\0");
            byte[] suffix = Encoding.Default.GetBytes(commonPathSuffix + "\0");
            const int headerSize = 0x1C;
            // Writes seven ints: LinkInfoSize, header size, flags (1 = VolumeIDAndLocalBasePath),
            // VolumeID offset, LocalBasePath offset, network link offset and CommonPathSuffix
            // offset; these seven ints make the 0x1C-byte header, so with a 10-byte base path and
            // a 10-byte suffix the size is 48 and the suffix starts at 38.
            foreach (int field in new[] { headerSize + basePath.Length + suffix.Length, headerSize, 1, 0, headerSize, 0, headerSize + basePath.Length })
                link.AddRange(BitConverter.GetBytes(field));
            link.AddRange(basePath);
            link.AddRange(suffix);
            return link.ToArray();
        }

        [Fact]
        public void ShortcutsAreToldFromPlainFilesAndResolvedToTheirTargets()
        {
            using (TestFolder test = new TestFolder())
            {
                string target = Path.Combine(test.Folder("holiday"), "beach.jpg");
                string link = Path.Combine(test.Root, "beach.lnk");
                // The base path ends with a separator, so joining it with the suffix rebuilds the
                // target's full path.
                File.WriteAllBytes(link, ShellLink(Path.GetDirectoryName(target) + Path.DirectorySeparatorChar, "beach.jpg"));
                File.WriteAllText(target, "plain");

                Assert.True(PhotoCollector.IsLink(link));
                Assert.False(PhotoCollector.IsLink(target));
                // A shortcut resolves to its target and a plain file to itself; a missing file
                // gives an empty string and is not a link.
                Assert.Equal(target, PhotoCollector.GetShortcutTarget(link));
                Assert.Equal(target, PhotoCollector.GetShortcutTarget(target));
                Assert.Equal("", PhotoCollector.GetShortcutTarget(Path.Combine(test.Root, "missing.lnk")));
                Assert.False(PhotoCollector.IsLink(Path.Combine(test.Root, "missing.lnk")));
            }
        }

        [Fact]
        public void PhotoFoldersAreTheSavedFoldersThatHoldPicturesAtAnyDepth()
        {
            using (TestFolder test = new TestFolder())
            {
                string deep = test.Folder("holiday");
                File.WriteAllText(Path.Combine(test.Folder(Path.Combine("holiday", "2010", "beach")), "sea.png"), "");
                string noPictures = test.Folder("documents");
                File.WriteAllText(Path.Combine(test.Folder(Path.Combine("documents", "letters")), "letter.txt"), "");
                string missing = Path.Combine(test.Root, "missing");

                test.SavePaths(missing, deep, noPictures);
                // Only holiday qualifies, with sea.png three levels down; the missing folder and
                // documents, which holds only a .txt, are left out.
                Assert.Equal(new[] { deep }, PhotoCollector.GetDirectories());

                // When no saved folder qualifies, or Photopaths.txt is gone, the result is the
                // Photos folder beside the assembly.
                string photos = TestFolder.AssemblyFolder + "\\Photos";
                test.SavePaths(missing, noPictures);
                Assert.Equal(new[] { photos }, PhotoCollector.GetDirectories());
                File.Delete(TestFolder.PhotopathsFile);
                Assert.Equal(new[] { photos }, PhotoCollector.GetDirectories());
            }
        }
    }
}
