	/*
	 * Loads a two-column table of (m_playCount, m_resultId) pairs from a ReadDatFile file into a
	 * list kept in file order, behind a shared SingletonHolder instance. It has no keyed lookup,
	 * so callers scan ListData themselves.
	 */
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using System.Collections;


	public class TableItemtbl_CheatBook 
	{
		public int 		m_playCount;
		public int 		m_resultId;

		//	必要构造
		public TableItemtbl_CheatBook(){}
		public TableItemtbl_CheatBook(TableItemtbl_CheatBook inst)
		{
			this.m_playCount = inst.m_playCount;
			this.m_resultId = inst.m_resultId;

		}
	}

	public  class Tabletbl_CheatBook
	{
	 
		public bool isTableLoaded = false; 
		//	数据读入分类
		private const int offset = 3;
		// 用序号保存各条	
		private List<TableItemtbl_CheatBook> listData = new List<TableItemtbl_CheatBook> ();

		//	必要构造
		public Tabletbl_CheatBook(){}
		public static Tabletbl_CheatBook Instance()
		{
			return SingletonHolder<Tabletbl_CheatBook>.Instance();
		}
	#region 	单数据库相关接口
		public List<TableItemtbl_CheatBook> ListData()
		{         
			return listData;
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
				// The first row with under two columns ends the load, after the first three file
				// lines have been skipped as offset says.
				if (csvContent.Length < 2) {
						if (csvContent.Length > 0 && csvContent [0].Length != 0) {
							Debug.LogWarning ("columns not enough in " + strXlsFilePath);
						}
						break;
				}
				TableItemtbl_CheatBook stTableItem = new TableItemtbl_CheatBook ();
				// A row whose numbers fail to parse is logged and skipped.
				try {
					stTableItem.m_playCount = int.Parse (csvContent [0]);
					stTableItem.m_resultId = int.Parse (csvContent [1]);
					} catch (Exception e) {
					Debug.LogWarning ("contents[0] parse Failed in " + strXlsFilePath);
					Debug.LogWarning (e);
					continue;
				}
				
				// Without a dictionary, rows with repeated play counts are all kept.
				listData.Add (stTableItem);
				}
				isTableLoaded = true;
				return true;
				}
				}
