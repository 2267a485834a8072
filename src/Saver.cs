/*
 * Persists single values as XML files in Application.persistentDataPath using a
 * DataContractSerializer for the given type. Load returns default(T) when the file is missing or
 * fails to parse as XML or as T, so callers get zero, null or DateTime.MinValue instead of a parse
 * exception. Save replaces the whole file each time. Paths are built once per name and cached in a
 * static dictionary.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public static class Saver
{

        private static Dictionary<string, string> cachedPath;

        static Saver()
        {
                cachedPath = new Dictionary<string, string>();
        }

        public static T Load<T>(string fileName)
        {
                string path = GetFilePath(fileName);

                if (File.Exists(path))
                {
                        using (FileStream fs = File.OpenRead(path))
                        {
                                try
                                {
                                        // Only serialization and XML errors are turned into
                                        // default(T); an error while opening the file happens
                                        // outside the try and reaches the caller.
                                        return (T)new DataContractSerializer(typeof(T)).ReadObject(fs);
                                }
                                catch (SerializationException)
                                {
                                        return default(T);
                                }
                                catch (XmlException)
                                {
                                        return default(T);
                                }
                        }
                }
                else
                        return default(T);
        }

        public static void Save<T>(string fileName, T data)
        {
                using (FileStream fs = File.Create(GetFilePath(fileName)))
                {
                        new DataContractSerializer(typeof(T)).WriteObject(fs, data);
                }
        }

        private static string GetFilePath(string fileName)
        {
                string path;
                // On a miss TryGetValue leaves path null, and Add runs only after such a miss, so
                // it never meets a duplicate key.
                cachedPath.TryGetValue(fileName, out path);
                if (path == null)
                {
                        path = Path.Combine(Application.persistentDataPath, fileName);
                        cachedPath.Add(fileName, path);
                }
                return path;
        }
}
