using Xunit;

/// <summary>The saved-progress rules that the grids, the records and the achievements read.</summary>
public class PlayerPrefManagerTests : SceneTest
{
    [Fact]
    public void ASpeedRunIsKeptOnlyWhenItBeatsTheRecord()
    {
        Launch();
        PlayerPrefManager p = PlayerPrefManager.Instance;
        Assert.Equal(-1, p.GetSpeedRunTime(1));
        p.SetSpeedRunData(0, 0, 0, 1);
        Assert.Equal(0, p.GetSpeedRunTime(1));
        p.SetSpeedRunData(80, 4, 30, 1);
        p.SetSpeedRunData(95, 1, 45, 1);
        Assert.Equal(80, p.GetSpeedRunTime(1));
        Assert.Equal(4, p.GetSpeedRunDeath(1));
        p.SetSpeedRunData(70, 9, 12, 1);
        Assert.Equal(70, p.GetSpeedRunTime(1));
        Assert.Equal(12, p.GetSpeedRunStars(1));
    }

    [Fact]
    public void ChapterStarsSumHardAndCruelAndProgressSurvivesARestart()
    {
        Launch();
        PlayerPrefManager p = PlayerPrefManager.Instance;
        Assert.True(p.initalLoad);
        Assert.True(p.GetLevelUnlocked(1, 1));
        Assert.False(p.GetLevelUnlocked(1, 2));
        p.SetLevelStarData(2, 3, 3);
        p.SetTimedLevelStartData(2, 3, 2);
        p.SetLevelStarData(3, 1, 1);
        Assert.Equal(5, p.GetChapterStarCount(2));
        Assert.Equal(6, p.GetAllStarsCount());

        Launch();
        Assert.False(PlayerPrefManager.Instance.initalLoad);
        Assert.Equal(5, PlayerPrefManager.Instance.GetChapterStarCount(2));
    }
}
