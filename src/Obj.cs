/// <summary>
/// Obj.cs
/// 오브젝트 모음 및 인터페이스.
/// </summary>

using UnityEngine;

public class Obj
{
	public string nick;
	public string guid;
	public long rank;
	public long score;
	
	/// <summary>
	/// Starts both strings as empty rather than null, and both counts at zero.
	/// </summary>
	public Obj()
	{
		nick = string.Empty;
		guid = string.Empty;
		rank = 0;
		score = 0;
	}
	
	/// <summary>
	/// Stores the four arguments unchecked, so null strings or negative values pass through.
	/// </summary>
	public Obj(string _nick, string _guid, long _rank, long _score)
	{
		nick = _nick;
		guid = _guid;
		rank = _rank;
		score = _score;
	}
}
