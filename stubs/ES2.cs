// Small working replacement for Easy Save 2's ES2 (not the asset itself): identifiers are
// "file?tag=T&encrypt=true&password=P"; each tag is one line of the file, and an encrypted tag
// holds its data AES-encrypted with a key derived from the password.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public static class ES2 {

	public static bool Exists(string identifier){
		return File.Exists(Parse(identifier, out _));
	}

	public static void Save<T>(T value, string identifier){
		string file = Parse(identifier, out Dictionary<string, string> settings);
		string data = value is int[] array ? string.Join(",", array) : value.ToString();
		Dictionary<string, string> tags = Read(file);
		tags[settings["tag"]] = Crypt(data, settings, true);
		File.WriteAllLines(file, tags.Select(t => t.Key + "\t" + t.Value));
	}

	public static T Load<T>(string identifier){
		return (T)Convert.ChangeType(Data(identifier), typeof(T));
	}

	public static T[] LoadArray<T>(string identifier){
		return Data(identifier).Split(',').Select(s => (T)Convert.ChangeType(s, typeof(T))).ToArray();
	}

	static string Data(string identifier){
		string file = Parse(identifier, out Dictionary<string, string> settings);
		return Crypt(Read(file)[settings["tag"]], settings, false);
	}

	static string Parse(string identifier, out Dictionary<string, string> settings){
		string[] parts = identifier.Split('?');
		settings = parts.Length < 2 ? new Dictionary<string, string>()
			: parts[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
		return parts[0];
	}

	static Dictionary<string, string> Read(string file){
		if(!File.Exists(file)) return new Dictionary<string, string>();
		return File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(l => l[0], l => l[1]);
	}

	// Salt and IV are new for each save and stored before the cipher text.
	static string Crypt(string data, Dictionary<string, string> settings, bool encrypt){
		if(!settings.TryGetValue("encrypt", out string on) || on != "true") return data;
		using Aes aes = Aes.Create();
		byte[] bytes = encrypt ? Encoding.UTF8.GetBytes(data) : Convert.FromBase64String(data);
		byte[] salt = encrypt ? RandomNumberGenerator.GetBytes(16) : bytes[..16];
		aes.Key = Rfc2898DeriveBytes.Pbkdf2(settings["password"], salt, 10000, HashAlgorithmName.SHA256, 32);
		if(!encrypt) return Encoding.UTF8.GetString(aes.DecryptCbc(bytes[32..], bytes[16..32]));
		aes.GenerateIV();
		return Convert.ToBase64String(salt.Concat(aes.IV).Concat(aes.EncryptCbc(bytes, aes.IV)).ToArray());
	}
}
