/// <summary>
/// One character's row, saved by DataManager with BinaryFormatter. The score is stored as
/// DataManager passes it (XORINT form).
/// </summary>
[System.Serializable]
public class CharacterData
{
    public bool isUnLock;
    public int score;

    public CharacterData(bool isUnLock, int score)
    {
        this.isUnLock = isUnLock;
        this.score = score;
    }
}
