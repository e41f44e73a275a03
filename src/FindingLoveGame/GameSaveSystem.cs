/*
 * Turns objects into encrypted JSON strings and back, either for a caller to upload or through
 * IFileStorage files. Writing serializes with LitJson, then encrypts with SecurityHelper; reading
 * reverses both steps, so the same key must be used on both sides. A null string in yields null
 * out instead of reaching the decryptor or the JSON parser.
 */
using LitJson;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class GameSaveSystem: AbstractSystem, IGameSaveSystem
    {
        protected override void OnInit() { }

        private string EncryptString(object data,string encryptKey = "123456")
        {
            return SecurityHelper.SEncryptString(JsonMapper.ToJson(data ), encryptKey);
        }

        private string DecryptString(string str, string encryptKey = "123456")
        {
            // Null input stops here, so both readers can return null rather than passing null to
            // SecurityHelper.
            if (str == null)
            {
                return null;
            }
            return SecurityHelper.SDecryptString(str,encryptKey);
        }

        /// <summary>
        /// Returns the encrypted string without storing it; ParseDownLoad reverses it.
        /// </summary>
        public string SaveUpload(object data, string encryptKey = "123456")
        {
            return EncryptString(data,encryptKey);
        }

        public T ParseDownLoad<T>(string str, string encryptKey = "123456") where T : class
        {
            string result = DecryptString(str, encryptKey);
            if (result == null)
            {
                Debug.Log("云存档数据不存在");
                return null;
            }
            return JsonMapper.ToObject<T>(result);
        }

        public void Save(object data,string fileName, string encryptKey = "123456")
        {
            IFileStorage fs = this.GetUtility<IFileStorage>();
            string str = EncryptString(data, encryptKey);
            fs.SaveString(str, fileName);
        }

        /// <summary>
        /// Same steps as ParseDownLoad, but the string comes from a file, and a null result is
        /// returned without logging.
        /// </summary>
        public T Read<T>(string fileName, string encryptKey = "123456") where T : class
        {
            IFileStorage fs = this.GetUtility<IFileStorage>();
            string str = fs.LoadString(fileName);
            string result = DecryptString(str, encryptKey);
            if (result == null)
            {
                return null;
            }
            return JsonMapper.ToObject<T>(result);
        }

        public void DeleteFile(string fileName)
        {
            IFileStorage fs = this.GetUtility<IFileStorage>();
            fs.DeleteFile(fileName);
        }
    }
}
