using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene on a fresh device (its own PlayerPrefs file, nothing bought) and
/// checks at the end that no script threw.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    protected readonly List<string> log = new List<string>();

    protected SceneTest()
    {
        NPBinding.Reset();
        Engine.Output = log.Add;
    }

    /// <summary>Starts the game (again, on the same saved data) and waits past the splash.</summary>
    protected void Launch()
    {
        SceneBuilder.Build(prefs);
        Engine.Run(3.5f);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    /// <summary>From the home screen to the chapter's level grid, on the given tab.</summary>
    protected static void OpenChapter(int chapter, string tab = null)
    {
        Run("click UIScript.PlayButtonClick", "wait 0.5", "press HomeCanvas/ChapterSelectionScreen/Chapters/" + (chapter - 1), "wait 0.5");
        if (tab != null)
        {
            Run("press HomeCanvas/LevelSelectionScreen/TopSegment/" + tab, "wait 0.5");
        }
    }

    /// <summary>From the home screen to a level of the chapter, through the chapter and level buttons.</summary>
    protected static void PlayLevel(int chapter, int level, string tab = null)
    {
        OpenChapter(chapter, tab);
        Run("press HomeCanvas/LevelSelectionScreen/" + (tab == "Cruel" ? "TimedLevels/" : "Levels/") + (chapter - 1) + "/" + (level - 1), "wait 1");
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        File.Delete(prefs);
        Assert.Empty(Engine.Errors);
    }
}
