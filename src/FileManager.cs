/*
 * Keeps saved graphs in PlayerPrefs under numeric ids, with "filename_<id>" holding the name and
 * "filedata_<id>" the content, and "file_ids" listing known ids joined by ";". Start loads that
 * list into file_ids. save and delete change the per-id keys and then rewrite the list through
 * saveFids, so Start must run first or the rewritten list drops earlier ids.
 */
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class FileManager : MonoBehaviour
{
	public Array file_ids;
	public virtual void Start()
	{
		file_ids = new Array();
		if (PlayerPrefs.HasKey("file_ids"))
		{
			string s = PlayerPrefs.GetString("file_ids");
			string[] a = s.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < a.Length; i++)
			file_ids.Push("" + a[i]);
		}
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Returns the lowest positive id with no stored filename, as a string. With filename_1 and
	/// filename_3 present it returns "2", so an id freed by delete is used again.
	/// </summary>
	public virtual object getFid()
	{
		{
			int i = 1;
			while (true)
			{
				if (!(PlayerPrefs.HasKey("filename_" + i)))
				return "" + i;
				++i;
			}
		}
	}

	/// <summary>
	/// Walks ids in list order and returns the first one whose stored name equals filename exactly,
	/// or -1 when none matches or the list is empty.
	/// </summary>
	public virtual int getFidFromFilename(string filename)
	{
		foreach (object fid in file_ids)
		{
			if (PlayerPrefs.GetString("filename_" + fid) == filename)
			return int.Parse((string)fid);
		}
		return -1;
	}

	public virtual bool fileExists(string fid)
	{
		return PlayerPrefs.HasKey("filename_" + fid);
	}

	public virtual string getFilename(string fid)
	{
		return (!(PlayerPrefs.HasKey("filename_" + fid))) ? "" : PlayerPrefs.GetString(
			"filename_" + fid);
	}

	public virtual string getFiledata(string fid)
	{
		return (!(PlayerPrefs.HasKey("filedata_" + fid))) ? "" : PlayerPrefs.GetString(
			"filedata_" + fid);
	}

	public virtual void save(string fid, string filename, string filedata)
	{
		PlayerPrefs.SetString("filename_" + fid, filename);
		PlayerPrefs.SetString("filedata_" + fid, filedata);
		bool found = false;
		// Equals compares the string values, so saving under an id that is already listed
		// overwrites its keys without adding the id a second time.
		foreach (object existing in file_ids)
		{
			if (Equals(existing, fid))
			{
				found = true;
				break;
			}
		}
		if (!(found))
		file_ids.Push(fid);
		saveFids();
	}

	public virtual void delete(string fid)
	{
		PlayerPrefs.DeleteKey("filename_" + fid);
		PlayerPrefs.DeleteKey("filedata_" + fid);
		Array tmp = new Array();
		foreach (object existing in file_ids)
		{
			if (!(Equals(existing, fid)))
			tmp.Push(existing);
		}
		file_ids.Clear();
		file_ids = tmp;
		saveFids();
	}

	/// <summary>
	/// Joins ids with ";" and no trailing separator, as in "1;2;5", which is the form Start splits
	/// back apart.
	/// </summary>
	public virtual void saveFids()
	{
		string s = "";
		bool first = true;
		foreach (object fid in file_ids)
		{
			if (!(first))
			s += ";";
			s += "" + fid;
			first = false;
		}
		PlayerPrefs.SetString("file_ids", s);
	}
	#pragma warning disable 1591
	public virtual void  Main (){}
	#pragma warning restore 1591
}
