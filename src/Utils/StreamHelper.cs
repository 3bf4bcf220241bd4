/*
 * DataContractSerializer wrappers that write an object to a file and read it back. Deserialize
 * substitutes a fallback value for a missing file or content it cannot read.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace PhotoCenter.Utils
{
	public static class StreamHelper
	{
		public static void Serialize<T>(T obj, string path)
		{
			
			// FileMode.Create truncates an existing file. The serializer is built from obj's
			// runtime type, so obj must not be null.
			FileStream fs = new FileStream(path, FileMode.Create);
			DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
			try
			{
				serializer.WriteObject(fs, obj);
			}
			catch(SerializationException e)
			{
				// Only SerializationException is wrapped; other exceptions propagate unchanged.
				throw new Exception("Failed to serialize. Reason: " + e.Message);
			}
			finally
			{
				fs.Close();
			}

		}

		public static T Deserialize<T>(string path) where T:new()
		{
            if (!File.Exists(path))
            {
                // default(T) is non-null only for value types, so those return their default.
                // Reference types get a new T(), for example an empty dictionary for
                // CollectFolder.
                if (default(T) != null)
                    return default(T);
                else
                    return new T();
            }
			T result;
			// Opening is outside the try, so a locked or inaccessible file throws rather than
			// falling back.
			FileStream fs = new FileStream(path, FileMode.Open);
			try
			{
				DataContractSerializer serializer = new DataContractSerializer(typeof(T));
				result = (T)serializer.ReadObject(fs);
			}
			catch 
			{
                if (default(T) != null)
                    result = default(T);
                else
                    result = new T();    
			}
			finally
			{
				fs.Close();
			}
			return result;
		}
	}
}
