/*
 * Serializable save record for a stage's index, unlock, level and star condition.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class StagePrefs
{
    public int index;
    public int unlock;
    public int level;
    public int starCondition;

    public StagePrefs()
    {
    }

    public StagePrefs(int _index, int _unlock, int _level, int _starCondition)
    {
        index = _index;
        unlock = _unlock;
        level = _level;
        starCondition = _starCondition;
    }

    /// <summary>
    /// Produces JSON-like key/value pairs without enclosing braces: for example, index 2 and unlock
    /// 1 give "Index":2, "Unlock":1, and so on.
    /// </summary>
    public override string ToString()
    {
        return
            $"\"Index\":{index}, \"Unlock\":{unlock}, \"Level\":{level}, \"Star Condition\":{starCondition}";
    }

}
