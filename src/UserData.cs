/// <summary>
/// Saved by DataManager with BinaryFormatter. The value is stored as DataManager passes it (XORINT
/// form).
/// </summary>
[System.Serializable]
public class UserData
{
    public int selectCharacter;

    public UserData(int selectCharacter)
    {
        this.selectCharacter = selectCharacter;
    }
}
