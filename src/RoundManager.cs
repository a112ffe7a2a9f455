using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Brilalia;

/// <summary>
/// Scene singleton that picks opponent tiers and applies per-tier difficulty; a second copy
/// destroys itself. Unlike SoundManager, Awake does not keep this object across scene loads.
/// </summary>
public class RoundManager : MonoBehaviour
{
    public static RoundManager instance = null;

    private void Awake()
    {
        if (instance == null) instance = this;
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    public IEnumerator InitCoroutine()
    {
        yield return null;
    }

    /// <summary>
    /// 현재 라운드로 다음 상대의 테스크 번호를 정함
    /// </summary>
    /// <param name="currentRound">다음 상대 정하기에 필요한 화면에 보이는 라운드 (ex. 5라운드 8라운드 24라운드 = 라운드 33) </param>
    public int NextTier(int currentRound)
    {
        // Rows are the round index, which is the displayed round minus one, capped at 13. Columns
        // are tiers 1 to 7, and each value is the chance of that tier within its row's sum.
        float[,] round_tier_ratio = new float[,] {
        { 0.0f,0.2f, 0.4f, 0.4f,	0.0f, 0.0f, 0.0f },
        { 0.0f,0.0f, 0.2f, 0.4f,	0.4f, 0.0f, 0.0f },
        { 0.0f,0.0f, 0.0f, 0.2f,	0.4f, 0.4f, 0.0f },

        { 0.0f,0.0f, 0.0f, 0.0f,	0.0f, 0.2f, 0.8f },
        { 0.0f,0.0f, 0.0f, 0.05f,	0.3f, 0.25f,0.25f },
        { 0.0f,0.0f, 0.0f, 0.05f,	0.3f, 0.25f,0.25f },
        { 0.0f,0.0f, 0.0f, 0.05f,	0.2f, 0.33f,0.33f },
        { 0.0f,0.0f, 0.0f, 0.05f,	0.16f,0.35f,0.35f },
        { 0.0f,0.0f, 0.0f, 0.04f,	0.1f, 0.4f, 0.4f },

        { 0.0f,0.0f, 0.0f, 0.04f,	0.1f, 0.4f, 0.4f},
        { 0.0f,0.0f, 0.0f, 0.04f,	0.1f, 0.4f, 0.4f},
        { 0.0f,0.0f, 0.0f, 0.04f,	0.1f, 0.4f, 0.4f },
        { 0.0f,0.0f, 0.0f, 0.04f,	0.1f, 0.4f, 0.4f },
        { 0.0f,0.0f, 0.0f,	0.04f,	0.1f, 0.4f, 0.4f }
        };

        float randomPercent = UnityEngine.Random.Range(0, 1f);
        // Examples: round 1 gives row 0, round 5 gives row 4, and any round of 14 or more gives
        // row 13. Round 0 or below clamps to row 0.
        int round = currentRound > 14 ? 13 : currentRound - 1;
        round = round <= 0 ? 0 : round;

        // The draw spans the row's sum, so a row that sums below 1 still always gives a tier.
        float rowSum = 0;
        for (int i = 0; i < 7; ++i) rowSum += round_tier_ratio[round, i];
        randomPercent *= rowSum;

        // Cumulative walk. In row 0, a draw of 0.5 passes the running sums 0.0 and 0.2 and stops
        // at 0.6, so it returns tier 3.
        float cumulative = round_tier_ratio[round, 0];
        if (randomPercent <= cumulative) return 1;
        cumulative += round_tier_ratio[round, 1];
        if (randomPercent <= cumulative) return 2;
        cumulative += round_tier_ratio[round, 2];
        if (randomPercent <= cumulative) return 3;
        cumulative += round_tier_ratio[round, 3];
        if (randomPercent <= cumulative) return 4;
        cumulative += round_tier_ratio[round, 4];
        if (randomPercent <= cumulative) return 5;
        cumulative += round_tier_ratio[round, 5];
        if (randomPercent <= cumulative) return 6;
        cumulative += round_tier_ratio[round, 6];
        if (randomPercent <= cumulative) return 7;

        // Not reached: the draw is never larger than the sum of the whole row.
        return -1;
    }

    /// <summary>
    /// The round counter goes up before the enemy and settings change. The game mode is set last,
    /// and that hands over to resource loading.
    /// </summary>
    public void PlayNextMatch(int enemyFaceId, int enemyDifficulty)
    {
        GameManager.instance.round++;

        // 적 정보 변경
        GameManager.instance.ChangeEnemyImage(enemyFaceId);

        // 테스크 마다 난이도 조절
        instance.UpdateIngameSetting(enemyDifficulty);

        GameManager.instance.gameMode = GameMode.kLoadResource;
    }
    public void UpdateIngameSetting(int tierDifficulty)
    {
		// One row per tier, 1 to 7: box size, direction-change interval, and min and max speed
		// factor. Example: tier 1 has a box of 0.7, and tier 7 has 0.09 with more frequent turns.
		float[,] tierDifficultyRatios = new float[,] {
			{0.7f,1.5f,0.25f,0.5f},
            {0.49f,1.35f,0.35f,0.65f},
            {0.34f,1.2f,0.45f,0.8f},
            {0.24f,1.05f,0.55f,0.95f},
			{0.16f,0.9f,0.65f,1.1f},
			{0.12f,0.75f,0.65f,1.1f},
			{0.09f,0.6f,0.65f,1.1f},
		};

        // tierDifficulty must be 1 to 7. Any other value is outside the table and throws
        // IndexOutOfRangeException.
        int index = tierDifficulty - 1;

		GameManager.instance.settingInGame.targetBoxSize = tierDifficultyRatios[index, 0];
		GameManager.instance.settingInGame.targetBoxItv = tierDifficultyRatios[index, 1];
		GameManager.instance.settingInGame.targetBoxNextSpdMin = tierDifficultyRatios[index, 2];
		GameManager.instance.settingInGame.targetBoxNextSpdMax = tierDifficultyRatios[index, 3];
    }

    /// <summary>
    /// 다음 상대 첫번째 스킨 인덱스 찾기
    /// </summary>
    /// <param name="tierDifficulty"></param>
    public int faceIndexWithTier(int tierDifficulty)
    {
        int faceCount = DataManager.TOTALCHARACTER;
        // Difficulty tier for each of the 30 faces, indexed by face id.
        int[] faceTiers = { 0, 0, 1, 1, 2, 1, 2, 5, 3, 6, 4, 5, 5, 2, 3, 2, 6, 7, 7, 6, 4, 7, 5, 5, 4, 7, 3, 6, 1, 3 };
        List<int> nextfaceCandidate = new List<int>(4);
        for (int i = 0; i < faceCount; ++i)
        {
            if (faceTiers[i] == tierDifficulty)
            { //같은 난이도 인경우, 해당 어드레스를 리스트에 추가
                // Faces already shown in the three NextMatchBox slots are skipped, so the pick
                // does not repeat an opponent already on offer.
                if (NextMatchBox.instance.enemyID0 == i || NextMatchBox.instance.enemyID1 == i || NextMatchBox.instance.enemyID2 == i) continue;

                nextfaceCandidate.Add(i);
            }
        }
        // The int overload of Random.Range excludes the max, so every candidate can be chosen. If
        // the list is empty, indexing it throws.
        int faceIndex = nextfaceCandidate[UnityEngine.Random.Range(0, nextfaceCandidate.Count)];

        return faceIndex;
    }
}
