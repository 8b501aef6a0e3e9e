/*
 * Loads each game table from a tab-separated text asset into an array of row objects, filling by
 * reflection the public fields named in the header row. It serves their texts in Korean or
 * English, and packs the player's progress into a byte array and save file. LoadAll has to run
 * before any text getter or table lookup. SaveForEncrypt and LoadForDecrypt must keep the same
 * byte layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using AssemblyCSharp;

/// <summary>
/// The game's tables, read from tab-separated text assets under Resources/Table (header row = the
/// field names; a row's id is its index), their texts in the current language, and the save.
/// </summary>
public class TableMgr
{
	/// <summary>
	/// Field names must match the header cells exactly; columns without a matching field are
	/// skipped, and fields without a column keep their defaults.
	/// </summary>
	public class Fighter { public int Group; }
	public class Mission { public int EpisodeNo; public int DifficultyLevel; public int Mission_Text; public int ClearRewardM1; public int ClearRewardG1; public int AccessFee_M; }
	public class Episode { public int EpiSodeNo; public string Name_Korean; public string Name_English; }
	public class Mission_Text { public string MissTitle_Korean; public string MissTitle_English; public string MissOrder_Korean; }
	public class Text_UI { public string Text_Korean; public string Text_English; }
	public class Text_Message { public int RType; public string Text_Korean; public string Text_English; }
	public class Item_Consumable { public int Gold; public string Name_Korean; public string Name_English; }
	public class Shop_Exchange { public string USD; public int ItemIndex; public string ProductID; }
	public class Shop_BattleZone { public int ItemIndex; }

	public static Fighter[] fighter;
	public static Mission[] mission;
	public static Episode[] episode;
	public static Mission_Text[] mission_text;
	public static Text_UI[] text_ui;
	public static Text_Message[] text_message;
	public static Item_Consumable[] item_consumable;
	public static Shop_Exchange[] shop_exchange;
	public static Shop_BattleZone[] shop_battleZone;

	public static string PATH_TABLE = "Table/";
	public static string PATH_TEXT_MESSAGE = PATH_TABLE + "text_message";

	public const int KOREAN = 0;
	public const int ENGLISH = 1;
	public static string PREFS_LANGUAGE = "Language";
	/// <summary>
	/// English until LoadForPrefs reads the stored choice.
	/// </summary>
	public static int language = ENGLISH;

	public static void LoadAll()
	{
		fighter = Load<Fighter>("fighter");
		mission = Load<Mission>("mission");
		episode = Load<Episode>("episode");
		mission_text = Load<Mission_Text>("mission_text");
		text_ui = Load<Text_UI>("text_ui");
		item_consumable = Load<Item_Consumable>("item_consumable");
		shop_exchange = Load<Shop_Exchange>("shop_exchange");
		shop_battleZone = Load<Shop_BattleZone>("shop_battleZone");
		// Loaded through LoadTexMessage, which can also be called on its own with another asset.
		LoadTexMessage(Resources.Load(PATH_TEXT_MESSAGE) as TextAsset);
		LoadForPrefs();
	}

	public static void LoadTexMessage(TextAsset asset)
	{
		text_message = Parse<Text_Message>(asset);
	}

	/// <summary>
	/// The language from the player's prefs; English when unset.
	/// </summary>
	public static void LoadForPrefs()
	{
		language = PlayerPrefs.GetInt(PREFS_LANGUAGE, ENGLISH);
	}

	static T[] Load<T>(string name) where T : new()
	{
		// Resources.Load with "as TextAsset" gives null when the asset is missing or not text, and
		// Parse then throws on asset.text.
		return Parse<T>(Resources.Load(PATH_TABLE + name) as TextAsset);
	}

	static T[] Parse<T>(TextAsset asset) where T : new()
	{
		// Carriage returns are removed so CRLF files split the same, and trailing newlines are
		// trimmed so no empty last row appears. For example, "A\tB\r\n1\t2\r\n" gives the lines
		// "A\tB" and "1\t2", which is one row.
		string[] lines = asset.text.Replace("\r", "").TrimEnd('\n').Split('\n');
		string[] header = lines[0].Split('\t');
		// Row i of the array is file line i + 1. A file holding only a header gives an empty
		// array.
		T[] rows = new T[lines.Length - 1];
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split('\t');
			rows[i - 1] = new T();
			// A short row leaves its later fields at their defaults, and cells beyond the header
			// are ignored.
			for (int c = 0; c < header.Length && c < cells.Length; c++)
			{
				FieldInfo field = typeof(T).GetField(header[c]);
				// An empty cell keeps the default (0 or null). Other cells are converted with the
				// invariant culture, so "1.5" reads the same everywhere, but text in an int column
				// throws FormatException.
				if (field != null && cells[c] != "")
					field.SetValue(rows[i - 1], Convert.ChangeType(cells[c], field.FieldType, CultureInfo.InvariantCulture));
			}
		}
		return rows;
	}

	static string GetText(string korean, string english)
	{
		// Any language value other than KOREAN gives the English text.
		return language == KOREAN ? korean : english;
	}

	/// <summary>
	/// idx is the row's array index; an index out of range throws IndexOutOfRangeException.
	/// </summary>
	public static string Text_UIGetText(int idx)
	{
		return GetText(text_ui[idx].Text_Korean, text_ui[idx].Text_English);
	}

	public static string Text_MessageGetText(int idx)
	{
		return GetText(text_message[idx].Text_Korean, text_message[idx].Text_English);
	}

	public static string MissionText_MissTitle(int idx)
	{
		return GetText(mission_text[idx].MissTitle_Korean, mission_text[idx].MissTitle_English);
	}

	public static string EpisodeGetText(int idx)
	{
		return GetText(episode[idx].Name_Korean, episode[idx].Name_English);
	}

	public static string Item_Consumable_Name(int idx)
	{
		return GetText(item_consumable[idx].Name_Korean, item_consumable[idx].Name_English);
	}

	//========================================================
	// The save: episode states of both groups and the four kill counters.

	public static byte[] saveData;
	/// <summary>
	/// Static, and read by Constant's field initializers, so it sizes saveData1 and saveData2 when
	/// Constant.Instance is created.
	/// </summary>
	public static int EPISODE_CNT = 3;

	public static string GetSaveFilePath()
	{
		return Path.Combine(Application.persistentDataPath, "save.dat");
	}

	/// <summary>
	/// Writes the progress into saveData and, when toFile, to the save file too.
	/// </summary>
	public static void SaveForEncrypt(bool toFile)
	{
		Constant cons = Constant.Instance;
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		// Layout: an int32 length and the bytes of group 1, the same for group 2, then four int64
		// counters. With 3 episodes that is 4 + 3 + 4 + 3 + 4 × 8 = 46 bytes.
		writer.Write(cons.saveData1.Length);
		writer.Write(cons.saveData1);
		writer.Write(cons.saveData2.Length);
		writer.Write(cons.saveData2);
		writer.Write(NPCMgr.InfantryKilled);
		writer.Write(NPCMgr.AircraftsDestroyed);
		writer.Write(NPCMgr.VehiclesDestroyed);
		writer.Write(NPCMgr.BuildingsDestroyed);
		// saveData is replaced even when toFile is false, so LoadForDecrypt(true) can read the
		// progress back without the file.
		saveData = stream.ToArray();

		if (toFile)
			File.WriteAllBytes(GetSaveFilePath(), saveData);
	}

	/// <summary>
	/// Reads the progress from saveData; unless fromSaveData, saveData is read from the save file
	/// first, and a missing file gives a new player's save.
	/// </summary>
	public static void LoadForDecrypt(bool fromSaveData)
	{
		Constant cons = Constant.Instance;
		if (!fromSaveData)
		{
			if (!File.Exists(GetSaveFilePath()))
			{
				// The first episode of each group is open (4), the rest locked (0).
				cons.saveData1 = new byte[EPISODE_CNT];
				// Fresh arrays are all zero (locked). Index 0 then becomes 4, meaning open, and
				// every kill counter is reset.
				cons.saveData2 = new byte[EPISODE_CNT];
				cons.saveData1[0] = 4;
				cons.saveData2[0] = 4;
				NPCMgr.InfantryKilled = NPCMgr.AircraftsDestroyed = NPCMgr.VehiclesDestroyed = NPCMgr.BuildingsDestroyed = 0;
				return;
			}
			saveData = File.ReadAllBytes(GetSaveFilePath());
		}

		// Reads back in write order. The array lengths come from the data, so an older save with a
		// different EPISODE_CNT keeps its own sizes. Data that ends early makes ReadInt32 or
		// ReadInt64 throw EndOfStreamException.
		BinaryReader reader = new BinaryReader(new MemoryStream(saveData));
		cons.saveData1 = reader.ReadBytes(reader.ReadInt32());
		cons.saveData2 = reader.ReadBytes(reader.ReadInt32());
		NPCMgr.InfantryKilled = reader.ReadInt64();
		NPCMgr.AircraftsDestroyed = reader.ReadInt64();
		NPCMgr.VehiclesDestroyed = reader.ReadInt64();
		NPCMgr.BuildingsDestroyed = reader.ReadInt64();
	}
}
