using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the .dat config tables: UTF-8 text, one row a line, columns split by a tab.
/// </summary>
public class ReadDatFile
{
	private static readonly ReadDatFile instance = new ReadDatFile();

	public static ReadDatFile Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Returns the file's lines in order, each without its line end; a missing file gives an empty list.
	/// </summary>
	// key: true = a missing file is an error and is logged as one; false = a missing file is quietly an empty table.
	public ArrayList GetFileStringArray(string path, bool key)
	{
		ArrayList lines = new ArrayList();
		if (!File.Exists(path))
		{
			if (key)
			{
				Debug.LogError("table file not found: " + path);
			}
			return lines;
		}
		foreach (string line in File.ReadAllText(path, Encoding.UTF8).Split('\n'))
		{
			lines.Add(line.TrimEnd('\r'));
		}
		// A final line end leaves one empty string after it, which is not a line.
		if (lines.Count > 0 && ((string)lines[lines.Count - 1]).Length == 0)
		{
			lines.RemoveAt(lines.Count - 1);
		}
		return lines;
	}

	/// <summary>
	/// Splits one line into its tab-separated columns; an empty line gives one empty column.
	/// </summary>
	public string[] GetDateByLine(string line)
	{
		return line.Split('\t');
	}
}
