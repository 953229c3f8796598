/*
 * Saves and restores the GameState string and read-flag dictionaries as one binary file in the
 * application data folder. Save copies both dictionaries into a SaveEntity and serializes it. Load
 * first writes the current state if no file exists, then deserializes through a binder that limits
 * which types may appear, and copies the result back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Security;


// セーブ・ロード

public class SaveData
{
	[Serializable]
	public class SaveEntity
	{
		public int saveVersion = 100;	// セーブデータのバージョン
		public Dictionary<string ,string> dicString;
		public Dictionary<string ,bool> dicReaded;
	}
	const string FILENAME = "save.dat";

	sealed class SaveBinder : SerializationBinder
	{
		static readonly Type[] allowed = {
			typeof(SaveEntity),
			typeof(Dictionary<string, string>),
			typeof(Dictionary<string, bool>),
			typeof(KeyValuePair<string, string>),
			typeof(KeyValuePair<string, bool>),
			typeof(string), typeof(bool), typeof(int),
			EqualityComparer<string>.Default.GetType(),
		};

		/// <summary>
		/// Arrays are checked by element type, so the dictionaries' KeyValuePair arrays pass; any
		/// unlisted type throws, and Load then stops without touching GameState.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName){
			Type t = Type.GetType(typeName + ", " + assemblyName);
			Type e = (t != null && t.IsArray) ? t.GetElementType() : t;
			if (e != null && Array.IndexOf(allowed, e) >= 0) return t;
			throw new SerializationException("[Save]unexpected type:" + typeName);
		}
	}

	public void Save(){
		SaveEntity se = _Save100 ();
		string path = Application.dataPath + "/" + FILENAME;
		BinaryFormatter bf= new BinaryFormatter();
		using(FileStream fs = new FileStream(path,FileMode.Create,FileAccess.Write, FileShare.ReadWrite)){
			bf.Serialize(fs,se);
		}
	}

	/// <summary>
	/// Any failure to open the file read-write, including a missing file, is reported as locked.
	/// </summary>
	public bool IsFileLocked(){
		string path = Application.dataPath + "/" + FILENAME;
		FileStream fs = null;
		try{
			fs = new FileStream(path,FileMode.Open,FileAccess.ReadWrite,FileShare.ReadWrite);
		}catch{
			return true;
		}finally{
			if( fs != null ) fs.Close();
		}
		return false;
	}

	SaveEntity _Save100(){
		SaveEntity se = new SaveEntity ();
		GameState gs = GameState.Instance;
		// Copies the dictionaries, so later GameState changes don't alter the snapshot being
		// written.
		se.dicString = new Dictionary<string, string>(gs.dicString);
		se.dicReaded = new Dictionary<string, bool> (gs.dicReaded);
		Debug.Log ("[Save]save");
		return se;
	}

	public bool Exists(){
		string path = Application.dataPath + "/" + FILENAME;
		return File.Exists (path);
	}

	public void Load(){
		string path = Application.dataPath + "/" + FILENAME;
		// On a first run this writes the current state, so the load that follows reads it straight
		// back.
		if( !File.Exists(path) ) Save();
		BinaryFormatter bf= new BinaryFormatter();
		bf.Binder = new SaveBinder();
		using(FileStream fs = new FileStream(path,FileMode.Open)){
			SaveEntity se = (SaveEntity)bf.Deserialize(fs);
			if( se != null ) _Load100( se );
		}
	}

	void _Load100(SaveEntity s){
		GameState gs = GameState.Instance;
		gs.dicString = new Dictionary<string, string>(s.dicString);
		gs.dicReaded = new Dictionary<string, bool> (s.dicReaded);
		Debug.Log ("[Save]load");
	}
}
