// Small working replacement for Easy Save 2: "file?tag=name" keeps a value under that tag, as JSON in that file
// under Application.persistentDataPath.
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2 {
	static JObject Read(string id, out string path, out string tag){
		string[] parts = id.Split("?tag=");
		path = Path.Combine(Application.persistentDataPath, parts[0]);
		tag = parts[1];
		return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
	}

	public static void Save<T>(T value, string id){
		JObject file = Read(id, out string path, out string tag);
		file[tag] = JToken.FromObject(value);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, file.ToString());
	}

	public static bool Exists(string id){
		return Read(id, out _, out string tag).ContainsKey(tag);
	}

	public static T Load<T>(string id){
		return Read(id, out _, out string tag)[tag].ToObject<T>();
	}
}
