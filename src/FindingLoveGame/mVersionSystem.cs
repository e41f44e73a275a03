/*
 * Reads the version number from a JSON Version.txt file under the hotfix resource path. If that
 * file does not exist, it logs a warning and returns "100".
 */
using System;
using System.IO;
using Config;
using LitJson;
using QFramework;
using UnityEngine;
using UnityEngine.Networking;

namespace FindingLoveGame
{
	public class mVersionSystem:AbstractSystem,IVersionSystem
	{
		protected override void OnInit()
		{
			
		}

		public string UpdateVersion()
		{
			string fileName = "Version.txt";
			string src      = Path.Combine(PathHelper.AppHotfixResPath, fileName);
			if (File.Exists(src))
			{
				VersionConfig versionConfig = JsonMapper.ToObject<VersionConfig>(File.ReadAllText(src));
				return versionConfig.Version.ToString();
			}
			Debug.LogWarning("本地未存在版本文件...Version.txt  尝试从沙盒路径下取得资源");
			return "100";
		}
	}
}
