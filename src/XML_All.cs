/*
 * Defines two data tables, each made of a row class with one public field per column and a table
 * class that loads rows from a data file and indexes them. Load gets the file's lines from
 * ReadDatFile and skips the leading lines before offset. It splits each remaining line into
 * columns and adds the parsed row both to a list in file order and to a dictionary keyed by the id
 * column. A line with too few columns ends loading, and a row that fails to parse is logged and
 * skipped. Lookups find nothing until Load has run on the same object.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class TableItemtbl_fundation
{
	public int m_id;
	public String m_name;
	public int m_resulttype;
	public int m_count;
	public String m_icon;

public TableItemtbl_fundation()
    {
    }
/// <summary>
/// Copies every field one by one; the string fields can be shared because strings are immutable.
/// </summary>
public TableItemtbl_fundation(TableItemtbl_fundation inst)
    {
		m_id = inst.m_id;
		m_name = inst.m_name;
		m_resulttype = inst.m_resulttype;
		m_count = inst.m_count;
		m_icon = inst.m_icon;
    }
}

public class Tabletbl_fundation
{
    // the table index shift
    private const int offset = 3; 
    /// <summary>
    /// This is set once the loop ends, so a second Load returns false without reading the file or
    /// adding the same ids again.
    /// </summary>
    public bool isTableLoaded;
    private List<TableItemtbl_fundation> listData = new List<TableItemtbl_fundation>();
    /// <summary>
    /// Holds the same row objects as listData, keyed by m_id.
    /// </summary>
    private Dictionary<int, TableItemtbl_fundation> _data = new Dictionary<int, TableItemtbl_fundation>();

    public Tabletbl_fundation() { }
    public static Tabletbl_fundation Instance(){ 
        return SingletonHolder<Tabletbl_fundation>.Instance();

    }

    /// <summary>
    /// 加载列表 对外接口
    /// </summary>
    public List<TableItemtbl_fundation> ListData() {
        return listData;
    }
    /// <summary>
    /// 通过key来查询数据 对外接口
    /// </summary>
    public TableItemtbl_fundation FindItem(int key)
    {
        // An unknown key gives null rather than throwing.
        if (_data.ContainsKey(key))
        {
            return _data[key];
        }
        return null;
    }
    /// <summary>
    /// 获取加载后的XML表数据  对外接口
    /// </summary>
    public Dictionary<int, TableItemtbl_fundation> AllData()
    {
        return _data;
    }
    /// <summary>
    /// 检查XML是否解析成功 ,失败则报错
    /// </summary>
    public bool Load(string strXlsFilePath, bool key)
    {
        if (isTableLoaded) return false;
        ArrayList dataArray = ReadDatFile.Instance.GetFileStringArray(strXlsFilePath, key);
        for (int i = offset; i < dataArray.Count; i++)
        {
            string[] contents = ReadDatFile.Instance.GetDateByLine((string)dataArray[i]);
            // Fewer than five columns stops the whole load, not just this line. A line whose first
            // column is empty ends loading silently, and any other short line logs a warning
            // first.
            if (contents.Length < 5)
            {
                if (contents.Length > 0 && contents[0].Length != 0)
                {
                    Debug.LogWarning("columns not enough in " + strXlsFilePath);
                }
                break;
            }

            TableItemtbl_fundation tild = new TableItemtbl_fundation();
            //  赋值
            try
            {
		        tild.m_id = int.Parse(contents[0]);
		        tild.m_name = (contents[1]);
		        tild.m_resulttype = int.Parse(contents[2]);
		        tild.m_count = int.Parse(contents[3]);
		        tild.m_icon = (contents[4]);
            }
            catch (Exception e)
            {
                // A parse failure skips only this row, and any fields already set on tild are
                // dropped with it.
                Debug.LogWarning("contents[0] parse Failed in " + strXlsFilePath);
                Debug.LogWarning(e);
                continue;
            }
            // Add sits outside the try, so a repeated id throws out of Load before isTableLoaded
            // is set, and the rows added before it stay in both collections.
            _data.Add(tild.m_id, tild);
            listData.Add(tild);
        }
        isTableLoaded = true;
        return true;
    }
}

public class TableItemtbl_sign
{
	public int m_id;
	public String m_name;
	public int m_resulttype;
	public int m_count;
	public int m_totalresulttype;
	public int m_totalcount;
	public String m_icon;

public TableItemtbl_sign()
    {
    }
public TableItemtbl_sign(TableItemtbl_sign inst)
    {
		m_id = inst.m_id;
		m_name = inst.m_name;
		m_resulttype = inst.m_resulttype;
		m_count = inst.m_count;
		m_totalresulttype = inst.m_totalresulttype;
		m_totalcount = inst.m_totalcount;
		m_icon = inst.m_icon;
    }
}

public class Tabletbl_sign
{
    // the table index shift
    private const int offset = 3; 
    public bool isTableLoaded;
    private List<TableItemtbl_sign> listData = new List<TableItemtbl_sign>();
    private Dictionary<int, TableItemtbl_sign> _data = new Dictionary<int, TableItemtbl_sign>();

    public Tabletbl_sign() { }
    public static Tabletbl_sign Instance(){ 
        return SingletonHolder<Tabletbl_sign>.Instance();

    }

    /// <summary>
    /// 加载列表 对外接口
    /// </summary>
    public List<TableItemtbl_sign> ListData() {
        return listData;
    }
    /// <summary>
    /// 通过key来查询数据 对外接口
    /// </summary>
    public TableItemtbl_sign FindItem(int key)
    {
        if (_data.ContainsKey(key))
        {
            return _data[key];
        }
        return null;
    }
    /// <summary>
    /// 获取加载后的XML表数据  对外接口
    /// </summary>
    public Dictionary<int, TableItemtbl_sign> AllData()
    {
        return _data;
    }
    /// <summary>
    /// 检查XML是否解析成功 ,失败则报错
    /// </summary>
    public bool Load(string strXlsFilePath, bool key)
    {
        if (isTableLoaded) return false;
        ArrayList dataArray = ReadDatFile.Instance.GetFileStringArray(strXlsFilePath, key);
        for (int i = offset; i < dataArray.Count; i++)
        {
            string[] contents = ReadDatFile.Instance.GetDateByLine((string)dataArray[i]);
            // Same rule as the other table's Load, but seven columns are required here.
            if (contents.Length < 7)
            {
                if (contents.Length > 0 && contents[0].Length != 0)
                {
                    Debug.LogWarning("columns not enough in " + strXlsFilePath);
                }
                break;
            }

            TableItemtbl_sign tild = new TableItemtbl_sign();
            //  赋值
            try
            {
		        tild.m_id = int.Parse(contents[0]);
		        tild.m_name = (contents[1]);
		        tild.m_resulttype = int.Parse(contents[2]);
		        tild.m_count = int.Parse(contents[3]);
		        tild.m_totalresulttype = int.Parse(contents[4]);
		        tild.m_totalcount = int.Parse(contents[5]);
		        tild.m_icon = (contents[6]);
            }
            catch (Exception e)
            {
                Debug.LogWarning("contents[0] parse Failed in " + strXlsFilePath);
                Debug.LogWarning(e);
                continue;
            }
            // A repeated id throws here just as in the other table, leaving isTableLoaded false.
            _data.Add(tild.m_id, tild);
            listData.Add(tild);
        }
        isTableLoaded = true;
        return true;
    }
}
