using System.Collections.Generic;

/// <summary>
/// A stage's pass award: gift id to count.
/// </summary>
public class LevelPassData
{
    public Dictionary<int, int> getAward;
}
