	/*
	 * Loads a seven-column table of display data (name, icon, background, effect, animation and
	 * sound names) from a ReadDatFile file and keeps the rows in file order and by m_id, behind a
	 * shared SingletonHolder instance. Load runs once, and FindItem returns null for a missing id.
	 */
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using System.Collections;


	public class TableItemtbl_3rdsolt_item 
	{
		public int 		m_id;
		public string 		m_name;
		public string 		m_icon;
		public string 		m_bg; 
		public string 		m_effect;
		public string 		m_anim;
		public string 		m_soundEff;

		//	必要构造
		public TableItemtbl_3rdsolt_item(){}
		public TableItemtbl_3rdsolt_item(TableItemtbl_3rdsolt_item inst)
		{
			this.m_id = inst.m_id;
			this.m_name = inst.m_name;
			this.m_icon = inst.m_icon;
			this.m_bg = inst.m_bg;
			this.m_effect = inst.m_effect;
			this.m_anim = inst.m_anim;
			this.m_soundEff = inst.m_soundEff;

		}
	}

	public  class Tabletbl_3rdsolt_item
	{
	 
		public bool isTableLoaded = false; 
		//	数据读入分类
		private const int offset = 3;
		// 用序号保存各条	
		private List<TableItemtbl_3rdsolt_item> listData = new List<TableItemtbl_3rdsolt_item> ();
		// Id为键
		private Dictionary<int, TableItemtbl_3rdsolt_item> _data = new Dictionary<int, TableItemtbl_3rdsolt_item>();

		//	必要构造
		public Tabletbl_3rdsolt_item(){}
		public static Tabletbl_3rdsolt_item Instance()
		{
			return SingletonHolder<Tabletbl_3rdsolt_item>.Instance();
		}
	#region 	单数据库相关接口
		public List<TableItemtbl_3rdsolt_item> ListData()
		{         
			return listData;
		}
				 
		public TableItemtbl_3rdsolt_item FindItem(int key)
		{
			if(_data.ContainsKey(key))
			{
				return _data [key] as TableItemtbl_3rdsolt_item;
			}
			else
			{
				return null;
			}
		}
		public Dictionary<int, TableItemtbl_3rdsolt_item> AllData()
		{
			return _data;
		}
	#endregion
		// Use this for initialization
		public bool Load(string strXlsFilePath ,bool key)
		{
			if (isTableLoaded)
				return false;
			ArrayList fileArray = ReadDatFile.Instance.GetFileStringArray(strXlsFilePath ,key);
			string[] csvContent;		
			for (int i = offset; i < fileArray.Count; i++) {
				csvContent = ReadDatFile.Instance.GetDateByLine((string)fileArray[i]);
				// The first row with under seven columns ends loading, with a warning only if it
				// is not blank.
				if (csvContent.Length < 7) {
						if (csvContent.Length > 0 && csvContent [0].Length != 0) {
							Debug.LogWarning ("columns not enough in " + strXlsFilePath);
						}
						break;
				}
				TableItemtbl_3rdsolt_item stTableItem = new TableItemtbl_3rdsolt_item ();
				// Only m_id is parsed, so a row is skipped only for a bad id; the other columns
				// are kept as strings.
				try {
					stTableItem.m_id = int.Parse (csvContent [0]);
					stTableItem.m_name = csvContent [1];
					stTableItem.m_icon = csvContent [2];
					stTableItem.m_bg = csvContent [3];
					stTableItem.m_effect = csvContent [4];
					stTableItem.m_anim = csvContent [5];
					stTableItem.m_soundEff = csvContent [6];
					} catch (Exception e) {
					Debug.LogWarning ("contents[0] parse Failed in " + strXlsFilePath);
					Debug.LogWarning (e);
					continue;
				}
				
				// A repeated m_id makes Dictionary.Add throw and ends the load.
				_data.Add (stTableItem.m_id, stTableItem); 
				listData.Add (stTableItem);
				}
				isTableLoaded = true;
				return true;
				}
				}
