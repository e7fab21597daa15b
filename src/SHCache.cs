/*
 * Stores text and PNG textures as files in Unity's temporary cache folder, one file per key, named
 * by the key's MD5 helper fingerprint. Callers check existence or age with the same key, then read
 * back text or a texture. Missing files give null or count as expired.
 */
using UnityEngine;
using System;
using System.IO;

public class SHCache {   
    public static string md5CodeForKey(string key) {
        MD5 md5 = new MD5();
        md5.Value = key;
        return md5.FingerPrint;
    }

    public static bool isFileExist(string key) {
        string filePath = pathForKey(key);
        return System.IO.File.Exists(filePath);
    }

    /// <summary>
    /// A missing file counts as expired. Otherwise the file expires strictly after its last write
    /// time plus expiredSeconds, in local time. Example: written at 10:00:00 with 3600 seconds, it
    /// is still fresh at exactly 11:00:00 and expired after.
    /// </summary>
    public static bool isFileExpired(string key, double expiredSeconds) {
        string filePath = pathForKey(key);
        if (System.IO.File.Exists(filePath)) {
            DateTime expireTime = System.IO.File.GetLastWriteTime(filePath).AddSeconds(expiredSeconds);
            return DateTime.Compare(DateTime.Now, expireTime) > 0;
        }
        return true;
    }
    
    public static string pathForKey(string key) {
		return Application.temporaryCachePath + "/" + md5CodeForKey(key);
    }

    public static string textsForKey(string key) {
        string filePath = pathForKey(key);
        if (System.IO.File.Exists(filePath)) {
            return System.IO.File.ReadAllText(filePath);
        }
        return null;
    }
    
    public static Texture2D textureForKey(string key, int width, int height) {
        string filePath = pathForKey(key);
        if (System.IO.File.Exists(filePath)) {
            byte[] data = System.IO.File.ReadAllBytes(filePath);
            if (data != null)
            {
                // The size passed in is only the starting size, because LoadImage replaces it with
                // the decoded image's size. A failed decode returns null.
                Texture2D texture = new Texture2D(width, height);
                if (texture.LoadImage(data))
                {
                    return texture;
                }
            }
        }
        return null;
    }

    public static void cacheTexts(string texts, string key) {
        // Empty text or an empty key writes nothing, so an empty string is never cached and read
        // back.
        if (string.IsNullOrEmpty(texts) || string.IsNullOrEmpty(key)) {
            return;
        }
        string cacheFile = pathForKey(key);
        System.IO.File.WriteAllText(cacheFile, texts);
    }
    

    public static void cacheTexture(Texture2D texture, string key) {
        if (null == texture || string.IsNullOrEmpty(key)) {
            return;
        }
        string cacheFile = pathForKey(key);
        // The texture is always re-encoded as PNG, and any existing file for the key is
        // overwritten.
        byte[] data = texture.EncodeToPNG();
        System.IO.File.WriteAllBytes(cacheFile, data);
    }

    public static void deleteCache(string key) {
        if (string.IsNullOrEmpty(key)) {
            return;
        }
        string cacheFile = pathForKey(key);
        if (System.IO.File.Exists(cacheFile)) {
            System.IO.File.Delete(cacheFile);
        }
    }
}
