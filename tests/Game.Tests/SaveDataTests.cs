using System.IO;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SaveDataTests
{
    static void Launch(string file)
    {
        EngineLoop.Reset();
        PlayerPrefs.FilePath = file;
        GameObject quality = new GameObject("QualityManager");
        quality.AddComponent<QualityManager>()._shadow = quality.AddComponent<ShadowQuality>();
        PlayData.InitData();
    }

    [Fact]
    public void WhatOneLaunchSavesTheNextLaunchReads()
    {
        string file = Path.GetTempFileName();
        File.Delete(file);
        Launch(file);
        Assert.Equal(5000, PlayData.CoinNum);
        PlayData.UpdateCGTearch();
        PlayData.UpdateCoinNum(250);
        PlayData.Save();

        Launch(file);

        Assert.True(PlayData.CGTearch);
        Assert.Equal(5250, PlayData.CoinNum);
    }

    [Fact]
    public void BeforeTheIntroIsDoneEachLaunchStartsFromAnEmptySave()
    {
        string file = Path.GetTempFileName();
        File.Delete(file);
        Launch(file);
        PlayData.UpdateCoinNum(250);
        PlayData.Save();

        Launch(file);

        Assert.False(PlayData.CGTearch);
        Assert.Equal(5000, PlayData.CoinNum);
    }
}
