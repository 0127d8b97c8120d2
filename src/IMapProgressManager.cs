/// <summary>
/// Reads and saves a level's star count, keyed by a name and level.
/// </summary>
public interface IMapProgressManager
{
    int LoadLevelStarsCount(string name, int level);

    void SaveLevelStarsCount(string name, int level, int starsCount);
}
