/*
 * Photo metadata whose equality and hash depend on Path alone.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml.XPath;

namespace PhotoCenter.Utils
{
	[Serializable()]
	public class MetaDataInfo
	{
		public string Path { get; set; }
		public DateTime DateTaken { get; set; }
		public string Title { get; set; }
		public DateTime Modified { get; set; }

		public bool Equals(MetaDataInfo obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Paths are compared case-sensitively, while GetHashCode lowers their case; paths that
			// differ only in case are unequal but may share a hash.
			return Equals(obj.Path, Path);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof(MetaDataInfo)) return false;
			return Equals((MetaDataInfo)obj);
		}
		public override int GetHashCode()
		{
      if(Path == null)
        return 0;
			return Path.ToLower().GetHashCode();
		}

		public static bool operator ==(MetaDataInfo left, MetaDataInfo right)
		{
			// The static object.Equals handles nulls first, so two nulls compare equal.
			return Equals(left, right);
		}

		public static bool operator !=(MetaDataInfo left, MetaDataInfo right)
		{
			return !Equals(left, right);
		}
	}
}
