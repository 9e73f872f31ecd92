using System;
using System.Collections.Generic;
using UnityEngine;
using RalsaZa.Core;
using MelbeNor.Language;

namespace MelbeNor.Metadata
{
	/// <summary>
	/// Loads the moves from Resources/MoveMetadata: tab-separated, a header of Key, AndroidIAPID and
	/// one column per language, then one move a line.
	/// </summary>
	public class MetaDataController : MonoSingleton<MetaDataController>
	{
		private List<string> m_Keys = new List<string>();
		private Dictionary<string, MoveMetadata> m_Data = new Dictionary<string, MoveMetadata>();

		private void Awake()
		{
			TextAsset asset = (TextAsset)Resources.Load("MoveMetadata");
			string[] lines = asset.text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			string[] header = lines[0].Split('\t');

			for (int i = 1; i < lines.Length; ++i)
			{
				string[] cells = lines[i].Split('\t');
				MoveMetadata data = new MoveMetadata();
				data.AndroidIAPID = cells[1];
				for (int j = 2; j < header.Length; ++j)
				{
					data.Names[(LanguageType)Enum.Parse(typeof(LanguageType), header[j])] = cells[j];
				}
				m_Keys.Add(cells[0]);
				m_Data.Add(cells[0], data);
			}
		}

		public string[] GetOrderedDataKeys()
		{
			return m_Keys.ToArray();
		}

		public MoveMetadata GetData(string key)
		{
			return m_Data[key];
		}

		/// <summary>
		/// The move's name in the current language; a key it does not hold gives an empty name.
		/// </summary>
		public string GetLocalizedName(string key)
		{
			MoveMetadata data;
			if (!m_Data.TryGetValue(key, out data))
			{
				return string.Empty;
			}
			return data.Names[LanguageController.Instance.Language];
		}
	}
}
