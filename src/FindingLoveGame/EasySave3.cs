/*
 * Stores and loads keyed values through ES3, with every call sharing one settings object set to
 * the cache location, and stamps the current time under a fixed key.
 */
using System;
using FindingLoveGame;
using QFramework;
using Utils.TimeUtils;
using UnityEngine;

namespace FindingLoveGame
{
    public class EasySave3 : IStorage
    {
        
        /// <summary>
        /// Shared by Save, Load and SaveUnixTime, so all three use the same cache location.
        /// </summary>
        ES3Settings settings = new ES3Settings( ES3.Location.Cache );

        /// <summary>
        /// 使用ES3来序列化的文件无法离开Unity编辑器读取
        /// 因此Save存放的是我们自己索引好的数据
        /// 名字、等级等
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <typeparam name="T"></typeparam>
        public void Save<T>(string key, T value)
        {
            ES3.Save(key, value, settings);
        }

        public T Load<T>(string key, T defaultValue)
        {
            return ES3.Load(key, defaultValue, settings);
        }

        /// <summary>
        /// Writes the current local time, converted by TimeHelper, under the key "UT".
        /// </summary>
        public void SaveUnixTime()
        {
            ES3.Save("UT",TimeHelper.ConvertDateTime(DateTime.Now), settings);
        }
    }
}
