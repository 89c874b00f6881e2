using UnityEngine;

/// <summary>
/// 关卡管理：关卡表每行一个关卡，是通过它的分数
/// </summary>
public class LevelsManage : MonoSingleMode<LevelsManage>
{
    /// <summary>
    /// The pass score of the level being played; 0 when none.
    /// </summary>
    public static int CurrentLevel;

    /// <summary>
    /// 读取关卡配置，设为当前关卡
    /// </summary>
    public void ReadLevelConfig(int level)
    {
        string[] rows = Resources.Load<TextAsset>(ResourceDefine.TablePath + "LevelConfig").text.Split('\n');
        CurrentLevel = int.Parse(rows[level]);
    }

    public void ResetLevel()
    {
        CurrentLevel = 0;
    }

    void Update()
    {
        // 关卡模式下分数达到通关分数：解锁下一关，结束本关
        if (CurrentLevel > 0 && GameDate.GameReady && !GameDate.IsEndLessMode && GameDate.Score >= CurrentLevel)
        {
            GameDate.HasPassCurrentLevel = true;
            GameDate.UnlockLevel(GameDate.NextUnlockLevel);
            MonoSingleMode<SceneManager>.mInstance.Open(SceneManager.mSceneNameEnum.EndPanel);
        }
    }
}
