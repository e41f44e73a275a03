/*
 * Saves, reads and deletes caller-named text files in a Json folder under the persistent data
 * path, adding a .txt extension. Each method builds the same path and first creates the folder if
 * it is missing, so a read or delete before any save still leaves the folder in place.
 */
using System.IO;
using FindingLoveGame;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class FileStorage : IFileStorage
    {
        /// <summary>
        /// 将字符串储存到文件
        /// </summary>
        /// <param name="txtText"></param>
        /// <param name="fileName"></param>
        public void SaveString(string txtText, string fileName)
        {
            //获取文件路径
            string path = Application.persistentDataPath + "/Json";
            //创建文件夹
            if (!Directory.Exists(path))
            {
                // Creating the folder first lets WriteAllText succeed on the very first save;
                // WriteAllText replaces any existing file of the same name.
                Directory.CreateDirectory(path);
            }

            //文件储存路径和文件后缀
            path += "/" + fileName + ".txt";

            //存
            File.WriteAllText(path, txtText);
        }

        /// <summary>
        /// 从文件中读取字符串
        /// </summary>
        /// <returns></returns>
        public string LoadString(string fileName)
        {
            string path = Application.persistentDataPath + "/Json";
            //先判断文件夹是否存在
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            path += "/" + fileName + ".txt";
            //判断文件是否存在
            if (!File.Exists(path))
            {
                Debug.Log("文件不存在");
                // A missing file yields null rather than an exception, so callers must check the
                // result for null.
                return null;
            }

            var txtText = File.ReadAllText(path);
            return txtText;
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileName"></param>
        public void DeleteFile(string fileName)
        {
            string path = Application.persistentDataPath + "/Json";
            //先判断文件夹是否存在
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path += "/" + fileName + ".txt";
            //判断文件是否存在
            if (File.Exists(path))
            {
                // Checking existence first makes deleting an absent file a no-op.
                File.Delete(path);
            }
        }
    }
}
