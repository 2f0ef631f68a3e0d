/*
 * Checks that what one TestGame launch writes to its SaveFile is read back by a later launch built
 * from that file, but only once PlayData.CGTearch has been set. Otherwise the next launch starts
 * from a fresh save of 5000 coins. It also checks that the saved OpenMusic setting mutes only the
 * background source.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SaveDataTests
{
    [Fact]
    public void WhatOneLaunchSavesTheNextLaunchReads()
    {
        TestGame first = new TestGame();
        first.Run("wait 8");
        // A fresh save starts with 5000 coins, so adding 250 should give 5250 after the reload.
        Assert.Equal(5000, PlayData.CoinNum);
        PlayData.UpdateCGTearch();
        PlayData.UpdateCoinNum(250);
        // Lets the first launch keep running after the updates before its save file is reused.
        first.Run("wait 0.1");

        new TestGame(first.SaveFile).Run("wait 8");

        Assert.True(PlayData.CGTearch);
        Assert.Equal(5250, PlayData.CoinNum);
    }

    [Fact]
    public void MusicSwitchedOffInTheSaveStaysSilentUnderTheSavedVolume()
    {
        new TestGame(TestGame.PastTutorialSave(("OpenMusic", 0))).Run("wait 8");

        Assert.Equal(0f, SoundController.Instance.BgSound.volume);
        // OpenMusic 0 zeroes BgSound while AudioSources[0] keeps volume 1.
        Assert.Equal(1f, SoundController.Instance.AudioSources[0].volume);
    }

    [Fact]
    public void BeforeTheIntroIsDoneEachLaunchStartsFromAnEmptySave()
    {
        TestGame first = new TestGame();
        first.Run("wait 8");
        PlayData.UpdateCoinNum(250);
        first.Run("wait 0.1");

        new TestGame(first.SaveFile).Run("wait 8");

        Assert.False(PlayData.CGTearch);
        // Without UpdateCGTearch the added 250 coins are dropped, so the balance is back to 5000.
        Assert.Equal(5000, PlayData.CoinNum);
    }
}
