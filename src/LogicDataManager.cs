/*
 * The logic data tables, read from LogicData.txt: tab-separated rows of character (id, image, name
 * key, skill id or 0), skill (id, description key) and string (key, text).
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace BPCore.Logic
{
	public class CharacterData
	{
		public string image;
		public string name;
		public int skill;
	}

	public class SkillData
	{
		public string description;
	}

	public class CharacterDataStorage
	{
		public Dictionary<int, CharacterData> m_datas = new Dictionary<int, CharacterData>();

		/// <summary>
		/// An id missing from the table throws KeyNotFoundException.
		/// </summary>
		public CharacterData GetCharacterData(int id) => m_datas[id];
	}

	public class SkillDataStorage
	{
		public Dictionary<int, SkillData> m_datas = new Dictionary<int, SkillData>();

		/// <summary>
		/// A skill id of 0, or one with no row, gives null instead of throwing.
		/// </summary>
		public SkillData GetSkillData(CharacterData data) => m_datas.GetValueOrDefault(data.skill);
	}

	public class StringBagStorage
	{
		public Dictionary<string, string> m_strings = new Dictionary<string, string>();

		/// <summary>
		/// A missing key throws, unlike the skill lookup.
		/// </summary>
		public string GetString(string key) => m_strings[key];
	}

	public class LogicDataManager : TMonoSingleton<LogicDataManager>
	{
		public CharacterDataStorage CharacterDataStorage = new CharacterDataStorage();
		public SkillDataStorage SkillDataStorage = new SkillDataStorage();
		public StringBagStorage StringBagStorage = new StringBagStorage();

		/// <summary>
		/// Runs when Instance first adds the component, so the tables are filled before any lookup
		/// made through Instance.
		/// </summary>
		private void Awake()
		{
			// The file is read next to the running assembly; if it is missing, Awake throws.
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "LogicData.txt")))
			{
				// Rows with any other first column, blank lines included, are skipped. A repeated
				// id or key overwrites the earlier row. A short row or a non-numeric number
				// throws.
				string[] cols = line.Split('\t');
				if (cols[0] == "character")
					CharacterDataStorage.m_datas[int.Parse(cols[1])] = new CharacterData { image = cols[2], name = cols[3], skill = int.Parse(cols[4]) };
				else if (cols[0] == "skill")
					SkillDataStorage.m_datas[int.Parse(cols[1])] = new SkillData { description = cols[2] };
				else if (cols[0] == "string")
					StringBagStorage.m_strings[cols[1]] = cols[2];
			}
		}
	}
}
