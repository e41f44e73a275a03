/*
 * Declares save routines that turn objects into strings or named files using an encryption key,
 * and read them back as typed class objects. Each method defaults encryptKey to the same literal,
 * so callers that omit it on both sides use matching keys.
 */
using QFramework;
using UnityEngine;
using LitJson;

namespace FindingLoveGame
{
	public interface IGameSaveSystem : ISystem
	{
        string SaveUpload(object data, string encryptKey = "123456");
        T ParseDownLoad<T>(string str, string encryptKey = "123456") where T : class;
        void Save(object data, string fileName, string encryptKey = "123456");
        T Read<T>(string fileName, string encryptKey = "123456") where T : class;
        void DeleteFile(string fileName);
    }
}
