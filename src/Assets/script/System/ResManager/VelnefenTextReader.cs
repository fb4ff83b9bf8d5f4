/*
 * Loads a text resource by name, splits each line on commas into a MovieFrame (a command and an
 * object name), and keeps the frames in line order. GetMovieFrame returns null past the end. A
 * line that cannot be parsed also stores null, which a caller reading by index sees as the end.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.IO;
public class VelnefenTextReader {
	#region fields
	private List<MovieFrame> m_Frame = new List<MovieFrame>();
	#endregion

	#region Core
	public VelnefenTextReader(string iFileName)
	{
        UnityEngine.TextAsset textAsset = UnityEngine.Resources.Load(iFileName, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
		
		StringReader sr = new StringReader(textAsset.text);
		while(true)
		{
			string _LineString = sr.ReadLine();
			if(_LineString == null)
			{
				break;
			}
			
			string[] _Coms = _LineString.Split(',');
			
			m_Frame.Add(Parser(_Coms));
		}
	}

	public MovieFrame GetMovieFrame(int iIndex)
	{
		if(iIndex >= m_Frame.Count)
			return null;

		return m_Frame[iIndex];
	}
	#endregion
	
	#region Tool
	MovieFrame Parser(string[] iComs)
	{
		// The minimum is the number of public fields on MovieFrame, currently 2. For example,
		// "rotateY,90" gives Com "rotateY" and ObjectName "90", while "finish" alone or a blank
		// line gives null, and extra fields are ignored.
		if(iComs.Length < typeof(MovieFrame).GetFields().Length)
		{
			UnityEngine.Debug.LogError("输入不足");
			return null;
		}
		
		MovieFrame _frame = new MovieFrame();
		_frame.Com = iComs[0];
		_frame.ObjectName = iComs[1];

		UnityEngine.Debug.Log(_frame.Com);
		UnityEngine.Debug.Log(_frame.ObjectName);
		
		return _frame;
	}
	#endregion
}

public class MovieFrame
{
	public string Com = string.Empty;
	public string ObjectName = string.Empty;
}
