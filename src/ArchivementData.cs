/// <summary>
/// Achievement counters, saved by DataManager with BinaryFormatter. All start at 0.
/// </summary>
[System.Serializable]
public class ArchivementData
{
    public int KoCounter;
    public int UnlockCharacterCounter;
    public int gameoverCounter;
}
