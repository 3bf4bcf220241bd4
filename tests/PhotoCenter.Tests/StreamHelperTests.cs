/*
 * Round-trips a dictionary of MetaDataInfo through StreamHelper's file serialization and checks
 * each field survives. It also checks that reading a file that no longer exists gives an empty
 * collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PhotoCenter.Utils;
using Xunit;

namespace PhotoCenter.Tests
{
    public class StreamHelperTests
    {
        [Fact]
        public void ThumbnailDetailsFileKeepsEachPhotosDetails()
        {
            // A fresh GUID name keeps this file from clashing with other runs in the temp folder.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
            var details = new Dictionary<string, MetaDataInfo>
            {
                { @"c:\pics\beach.jpg", new MetaDataInfo { Path = @"c:\pics\beach.jpg", Title = "Beach", DateTaken = new DateTime(2010, 7, 1), Modified = new DateTime(2011, 2, 3, 4, 5, 6) } }
            };
            // The finally block deletes the file even when an assertion fails.
            try
            {
                StreamHelper.Serialize<Dictionary<string, MetaDataInfo>>(details, file);
                var read = StreamHelper.Deserialize<Dictionary<string, MetaDataInfo>>(file);

                MetaDataInfo beach = Assert.Single(read).Value;
                Assert.Equal("Beach", beach.Title);
                Assert.Equal(new DateTime(2010, 7, 1), beach.DateTaken);
                Assert.Equal(new DateTime(2011, 2, 3, 4, 5, 6), beach.Modified);
                Assert.Equal(@"c:\pics\beach.jpg", beach.Path);
            }
            finally
            {
                File.Delete(file);
            }
            // After deletion, Deserialize must return an empty dictionary, not throw or give null.
            Assert.Empty(StreamHelper.Deserialize<Dictionary<string, MetaDataInfo>>(file));
        }
    }
}
