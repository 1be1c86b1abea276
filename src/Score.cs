using System.Collections.Generic;

/// <summary>
/// Named counters of the current run ("Points", "DarkScore", "BlackDragon", "Rank", ...) and its
/// time. Static, so a run's result is still there in the GameOver scene.
/// </summary>
public static class Score {

	private static Dictionary<string, int> counters = new Dictionary<string, int>();
	private static float time = 0;

	public static void Reset() {
		counters.Clear();
		time = 0;
	}

	public static void Add(string name, int amount) {
		counters[name] = Get(name) + amount;
	}

	public static void Set(string name, int value) {
		counters[name] = value;
	}

	/// <summary>
	/// 0 for a counter never set since the last Reset.
	/// </summary>
	public static int Get(string name) {
		int value;
		counters.TryGetValue(name, out value);
		return value;
	}

	public static int Get() {
		return Get("Points");
	}

	public static void UpdateTime(float deltaTime) {
		time += deltaTime;
	}

	public static float GetTime() {
		return time;
	}
}
