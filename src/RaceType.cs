/// <summary>
/// A race mode that RaceManager drives every frame once the race has started.
/// </summary>
public interface RaceType {
	int totallaps { get; set; }

	bool isgamestart { get; set; }

	void UpdateRace (float time);
}
