using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Keeps each object as one JSON file, written with the engine's JsonUtility rules (public and
    /// [SerializeField] fields).
    /// </summary>
    public class JsonDataSerializer : IDataSerializer
    {
        #region IDataSerializer implementation

        /// <summary>
        /// Creates the folder if needed and replaces the whole file. Null data writes nothing.
        /// </summary>
        public void Save<T>(T data, string path)
        {
            if (null == data)
            {
                Debug.LogError("nothing to save at " + path);
                return;
            }

            string json = JsonUtility.ToJson(data);
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Written beside the target first, so a failed write never leaves half a file.
            string tempPath = path + ".tmp";
            File.WriteAllText(tempPath, json, Encoding.UTF8);
            File.Move(tempPath, path, true);
        }

        /// <summary>
        /// Returns default(T), null for classes, when the file is missing, empty or not readable
        /// as T.
        /// </summary>
        public T Load<T>(string path)
        {
            if (!Exists(path))
            {
                return default(T);
            }

            try
            {
                string json = File.ReadAllText(path, Encoding.UTF8);
                if (string.IsNullOrWhiteSpace(json))
                {
                    return default(T);
                }

                return JsonUtility.FromJson<T>(json);
            }
            catch (Exception e)
            {
                Debug.Log("could not read " + path + " : " + e.Message);
                return default(T);
            }
        }

        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// A missing file is not an error.
        /// </summary>
        public void Delete(string path)
        {
            if (Exists(path))
            {
                File.Delete(path);
            }
        }

        #endregion
    }
}
