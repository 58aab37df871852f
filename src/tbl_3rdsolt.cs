	/*
	 * Loads a seven-column table from the file ReadDatFile returns and keeps its rows three ways:
	 * in file order, by m_id, and by the pair (m_itemID, m_count). Tabletbl_3rdsolt is reached
	 * through a shared SingletonHolder instance, Load runs once, and the three collections are
	 * filled from the same parsed rows, so any lookup made before Load comes back empty.
	 */
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using System.Collections;


	public class TableItemtbl_3rdsolt 
	{
		public int 		m_id;
		public string 		m_name;
		public int 		m_itemID;
		public int 		m_count;
		public int 		m_prob; 
		public float 		m_result;
		public int 		m_type;

		//	必要构造
		public TableItemtbl_3rdsolt(){}
		/// <summary>
		/// Copy constructor: copies every field into a separate object with the same row values.
		/// </summary>
		public TableItemtbl_3rdsolt(TableItemtbl_3rdsolt inst)
		{
			this.m_id = inst.m_id;
			this.m_name = inst.m_name;
			this.m_itemID = inst.m_itemID;
			this.m_count = inst.m_count;
			this.m_prob = inst.m_prob;
			this.m_result = inst.m_result;
			this.m_type = inst.m_type;

		}
	}

	public  class Tabletbl_3rdsolt
	{
	 
		/// <summary>
		/// Set once Load finishes; later Load calls return false without reading.
		/// </summary>
		public bool isTableLoaded = false; 
		//	数据读入分类
		private const int offset = 3;
		// 用序号保存各条	
		private List<TableItemtbl_3rdsolt> listData = new List<TableItemtbl_3rdsolt> ();
		// Id为键
		private Dictionary<int, TableItemtbl_3rdsolt> _data = new Dictionary<int, TableItemtbl_3rdsolt>();
		// m_itemID=0 and  m_count=1为键 下标一必须为int类型
		private MultiKeyDictionary.MultiKeyDictionary<int, int, TableItemtbl_3rdsolt> _compData = new MultiKeyDictionary.MultiKeyDictionary<int, int, TableItemtbl_3rdsolt>();

		//	必要构造
		public Tabletbl_3rdsolt(){}
		public static Tabletbl_3rdsolt Instance()
		{
			return SingletonHolder<Tabletbl_3rdsolt>.Instance();
		}
	#region 	单数据库相关接口
		public List<TableItemtbl_3rdsolt> ListData()
		{         
			return listData;
		}
				 
		/// <summary>
		/// Returns null for an unknown id instead of throwing.
		/// </summary>
		public TableItemtbl_3rdsolt FindItem(int key)
		{
			if(_data.ContainsKey(key))
			{
				return _data [key] as TableItemtbl_3rdsolt;
			}
			else
			{
				return null;
			}
		}
		public Dictionary<int, TableItemtbl_3rdsolt> AllData()
		{
			return _data;
		}
	#endregion
	#region 	多数据库相关接口
        /// <summary>
        /// Looks a row up by m_itemID and then m_count, returning null when the pair is absent.
        /// </summary>
        public TableItemtbl_3rdsolt FindItem(int key1, int key2)
        {
            if (_compData.ContainsKey(key1, key2))
            {
                return _compData [key1, key2];
            }
            else
            {
                return null;
            }
        }

        public MultiKeyDictionary.MultiKeyDictionary<int, int, TableItemtbl_3rdsolt> AllCompData()
        {
            return _compData;
        }
	#endregion
		// Use this for initialization
		public bool Load(string strXlsFilePath ,bool key)
		{
			if (isTableLoaded)
				return false;
			ArrayList fileArray = ReadDatFile.Instance.GetFileStringArray(strXlsFilePath ,key);
			string[] csvContent;		
			// The row index starts at offset, so the first three lines of the file are never
			// parsed as data.
			for (int i = offset; i < fileArray.Count; i++) {
				csvContent = ReadDatFile.Instance.GetDateByLine((string)fileArray[i]);
				// A short row ends loading altogether; a blank one ends it silently, while a short
				// non-blank one logs a warning first.
				if (csvContent.Length < 7) {
						if (csvContent.Length > 0 && csvContent [0].Length != 0) {
							Debug.LogWarning ("columns not enough in " + strXlsFilePath);
						}
						break;
				}
				TableItemtbl_3rdsolt stTableItem = new TableItemtbl_3rdsolt ();
				// A row with a bad number is logged and skipped, and later rows still load.
				try {
					stTableItem.m_id = int.Parse (csvContent [0]);
					stTableItem.m_name = csvContent [1];
					stTableItem.m_itemID = int.Parse (csvContent [2]);
					stTableItem.m_count = int.Parse (csvContent [3]);
					stTableItem.m_prob = int.Parse (csvContent [4]);
					stTableItem.m_result = float.Parse (csvContent [5]);
					stTableItem.m_type = int.Parse (csvContent [6]);
					} catch (Exception e) {
					Debug.LogWarning ("contents[0] parse Failed in " + strXlsFilePath);
					Debug.LogWarning (e);
					continue;
				}
				
				// Dictionary.Add throws on a repeated m_id, which would stop Load before
				// isTableLoaded is set.
				_data.Add (stTableItem.m_id, stTableItem); 
				_compData.Add (stTableItem.m_itemID ,stTableItem.m_count, stTableItem);
				listData.Add (stTableItem);
				}
				isTableLoaded = true;
				return true;
				}
				}
