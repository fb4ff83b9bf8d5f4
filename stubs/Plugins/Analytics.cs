// Stands in for the Playtomic analytics client and the IntoWow I2WSDK tracker: no server; each metric is printed.
using System.Globalization;
using UnityEngine;

public static class Playtomic
{
	public static readonly Playtomic_Log Log = new Playtomic_Log();

	public static void Initialize(long gameId, string guid, string apiKey)
	{
		Debug.Log("playtomic: Initialize " + gameId + " " + guid + " " + apiKey);
	}
}

public class Playtomic_Log
{
	public void View() { Debug.Log("playtomic: View"); }
	public void Play() { Debug.Log("playtomic: Play"); }
	public void CustomMetric(string name, string group) { Debug.Log("playtomic: CustomMetric " + name + " " + group); }
	public void LevelCounterMetric(string name, int level) { Debug.Log("playtomic: LevelCounterMetric " + name + " " + level); }
	public void LevelAverageMetric(string name, int level, double value) { Debug.Log("playtomic: LevelAverageMetric " + name + " " + level + " " + value.ToString("0.##", CultureInfo.InvariantCulture)); }
	public void ForceSend() { Debug.Log("playtomic: ForceSend"); }
}

public class I2WSDK
{
	public static readonly I2WSDK Instance = new I2WSDK();

	public void TrackOpen() { Debug.Log("i2wsdk: TrackOpen"); }
}
