/*
 * Plays the menu scene: all tests but the click-sound one seed saves with Saves, then Host.Start
 * shows the menu and the tests check the rendered screen, PlayerPrefs and the loaded game after
 * clicks, axis input and waits. Saves appear as rafts at Point (0), Point (1) and on, whose Slot
 * buttons continue a save and whose Delete buttons ask first.
 */
using System;
using Ocean.Example;
using UnityEngine;
using Xunit;

namespace Ocean.Tests
{
    public class MenuTests : World
    {
        /// <summary>
        /// The camera starts at x 48; Mouse X of -1 for four seconds scrolls it to 53 to 55, and
        /// once the axis is 0 it eases on to 56.
        /// </summary>
        [Fact]
        public void SavesAppearAsRaftsAndTheCameraScrollsAndEases()
        {
            Saves(2);
            Host.Start();
            string screen = Host.Show();
            Assert.Contains("Point (0)/Raft/Canvas/Slot/Date: \"26-12-01\"", screen);
            Assert.Contains("Point (1)/Raft/Canvas/Slot/Date: \"26-12-02\"", screen);
            Transform cam = UnityEngine.Object.FindObjectsOfType<MenuPoint>()[0].transform;
            Assert.Equal(48f, cam.position.x, 1);
            Do("axis Mouse X -1", "wait 4");
            Assert.InRange(cam.position.x, 53f, 55f);
            Do("axis Mouse X 0", "wait 3");
            Assert.Equal(56f, cam.position.x, 1);
        }

        /// <summary>
        /// With saves 1 and 2 taken, the new game uses slot 3 and raises maxSlot to 3; the load bar
        /// shows a fraction after 0.06 s.
        /// </summary>
        [Fact]
        public void NewGameLoadsTheGameBehindTheProgressBarOnTheNextSlot()
        {
            Saves(2);
            Host.Start();
            Do("click NewGame", "wait 0.06");
            Assert.Contains("[Load]", Host.Show());
            Assert.Contains("Load/ProgressBar: <bar> fill 0.", Host.Show());
            Do("wait 0.5");
            Assert.Contains("[Game]", Host.Show());
            Assert.Equal(3, PlayerPrefs.GetInt("slot"));
            Assert.Equal(3, PlayerPrefs.GetInt("maxSlot"));
            Assert.Equal(100f, GameManager.Instance.player.hp);
        }

        /// <summary>
        /// Slot buttons count from 0 and save slots from 1, so Slot 1 continues slot 2 and reads
        /// its hp2 value of 42.
        /// </summary>
        [Fact]
        public void ARaftsSlotButtonContinuesThatSave()
        {
            Saves(2);
            PlayerPrefs.SetFloat("hp2", 42f);
            Host.Start();
            Do("click Slot 1", "wait 1");
            Assert.Equal(2, PlayerPrefs.GetInt("slot"));
            Assert.Equal(42f, GameManager.Instance.player.hp);
        }

        /// <summary>
        /// No keeps the save; Yes on the second of three closes up the list, so Point (1) then
        /// shows the 26-12-03 save.
        /// </summary>
        [Fact]
        public void DeleteAsksYesRemovesNoKeepsAndDeleteAllEmpties()
        {
            Saves(3);
            Host.Start();
            Do("click Slot/Delete 1");
            Assert.Contains("Lang/Confirm/Label: \"Delete this save?\"", Host.Show());
            Do("click Confirm/No", "wait 0.1");
            Assert.DoesNotContain("[Lang]", Host.Show());
            Assert.Contains("26-12-02", Host.Show());
            Do("click Slot/Delete 1", "click Confirm/Yes", "wait 0.1");
            string screen = Host.Show();
            Assert.DoesNotContain("26-12-02", screen);
            Assert.Contains("Point (1)/Raft/Canvas/Slot/Date: \"26-12-03\"", screen);
            Do("click DeleteAll", "wait 0.1");
            Assert.DoesNotContain("Slot/Date", Host.Show());
        }

        /// <summary>
        /// A LANG of ru_RU.UTF-8 picks Russian and its flag at start; Next switches every label to
        /// English, and Previous then Next land on English again, which the game scene then uses.
        /// </summary>
        [Fact]
        public void TheMachinesLanguageComesFirstAndNextAndPreviousSwitchEveryLabel()
        {
            Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
            Saves(1);
            Host.Start();
            string screen = Host.Show();
            Assert.Contains("Menu/Flag: <flag_ru>", screen);
            Assert.Contains("Menu/NewGame/Label: \"Новая игра\"", screen);
            Assert.Contains("Slot/Label: \"Продолжить\"", screen);
            Do("click Language", "click LangPanel/Next");
            screen = Host.Show();
            Assert.Contains("LangPanel/Flag: <flag_en>", screen);
            Assert.Contains("Menu/NewGame/Label: \"New game\"", screen);
            Assert.Contains("Slot/Label: \"Continue\"", screen);
            Do("click LangPanel/Previous", "click LangPanel/Next", "click LangPanel/Close", "click NewGame", "wait 1");
            Assert.Contains("Game/Backpack/Label: \"Backpack\"", Host.Show());
            Assert.Equal("Catch floating debris with the hook", MissionText);
        }

        [Fact]
        public void ButtonsPlayTheClickSound()
        {
            Host.Start();
            Assert.Contains("sound: click", Printed("click Language"));
        }
    }
}
