using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class FileManager : MonoBehaviour
{
	/// <summary>
	/// Slot ids of saved graphs, kept as strings and persisted as one ';'-joined PlayerPrefs value
	/// by saveFids.
	/// </summary>
	public Array file_ids;
	public virtual void Start()
	{
		file_ids = new Array();
		// Each id is pushed as a string so the equality checks in save and delete, which compare
		// against string ids, can match it.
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
	/// Returns the lowest positive slot number with no "filename_" key, as a string; after slots 1
	/// and 3 are deleted, the next call reuses 1.
	/// </summary>
	public virtual object getFid()
	{
		{
			int i = 1;
			bool cont = true;
			while (cont)
			{
				if (!(PlayerPrefs.HasKey("filename_" + (object)i)))
				return (object) ("" + (object)i);
				++i;
			}
		}
		// The loop only leaves by returning, so this line is never reached.
		return -1;
	}

	/// <summary>
	/// Returns -1 when no saved graph has this name; with duplicate names the first id in file_ids
	/// wins.
	/// </summary>
	public virtual int getFidFromFilename(string filename)
	{
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object) file_ids);
			while (enumerator.MoveNext())
			{
				object fid = enumerator.Current;
				{
					if (PlayerPrefs.GetString("filename_" + (object)fid) == filename)
					return (int) int.Parse(((string) RuntimeServices.Coerce(fid, typeof(string)
						)));
				}
			}
		}
		return -1;
	}

	public virtual bool fileExists(string fid)
	{
		return PlayerPrefs.HasKey("filename_" + (object)fid);
	}

	public virtual string getFilename(string fid)
	{
		// Missing slots give "" rather than throwing, for both name and data.
		return (!(PlayerPrefs.HasKey("filename_" + (object)fid))) ? "" : PlayerPrefs.GetString(
			"filename_" + (object)fid);
	}

	public virtual string getFiledata(string fid)
	{
		return (!(PlayerPrefs.HasKey("filedata_" + (object)fid))) ? "" : PlayerPrefs.GetString(
			"filedata_" + (object)fid);
	}

	/// <summary>
	/// Overwrites any graph already stored under fid; the id is appended to the list only once, so
	/// saving twice keeps one entry.
	/// </summary>
	public virtual void save(string fid, string filename, string filedata)
	{
		PlayerPrefs.SetString("filename_" + (object)fid, filename);
		PlayerPrefs.SetString("filedata_" + (object)fid, filedata);
		bool found = false;
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object) file_ids);
			while (enumerator.MoveNext())
			{
				object existing = enumerator.Current;
				{
					if (RuntimeServices.EqualityOperator(existing, fid))
					{
						found = true;
						break;
					}
				}
			}
		}
		if (!(found))
		file_ids.Push(fid);
		// The id list is rewritten after every save so it stays in step with the filename_ and
		// filedata_ keys.
		saveFids();
	}

	/// <summary>
	/// Removes both keys and every matching id, then rewrites the stored list; an unknown fid just
	/// rewrites the list unchanged.
	/// </summary>
	public virtual void delete(string fid)
	{
		PlayerPrefs.DeleteKey("filename_" + (object)fid);
		PlayerPrefs.DeleteKey("filedata_" + (object)fid);
		Array tmp = new Array();
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object) file_ids);
			while (enumerator.MoveNext())
			{
				object existing = enumerator.Current;
				{
					if (!(RuntimeServices.EqualityOperator(existing, fid)))
					tmp.Push(existing);
				}
			}
		}
		file_ids.Clear();
		file_ids = tmp;
		saveFids();
	}

	/// <summary>
	/// Joins ids with ';' and no trailing separator, so ids {1, 4} are stored as "1;4".
	/// </summary>
	public virtual void saveFids()
	{
		string s = "";
		bool first = true;
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object) file_ids);
			while (enumerator.MoveNext())
			{
				object fid = enumerator.Current;
				{
					if (!(first))
					s += ";";
					s += "" + fid;
					first = false;
				}
			}
		}
		PlayerPrefs.SetString("file_ids", s);
	}
	#pragma warning disable 1591
	public virtual void  Main (){}
	#pragma warning restore 1591
}
