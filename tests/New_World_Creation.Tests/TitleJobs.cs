/*
 * Drives the game's title flow through the shared fixture, one frame or button press at a time,
 * and checks the state the game reaches after each step. The flow covers the logo, content loading
 * and the timed advert up to Press Start, storage choice and the menu, the options screen with its
 * saved volumes, and the extras menu. The class is partial and carries the xUnit collection
 * attribute, so every job of the class joins the "game" collection and runs against one fixture
 * instance rather than a fresh game. Private state is read by field name through
 * GameFixture.Field, and public state through Game1's static fields.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyFirstLibrary;
using New_World_Creation;
using Xunit;

namespace New_World_Creation.Tests
{
    /// <summary>
    /// The jobs of the whole program, as one player meets them, in name order on one game.
    /// </summary>
    [Collection("game")]
    public partial class Jobs
    {
        /// <summary>
        /// One game shared by all jobs: xUnit hands the same collection fixture to every instance
        /// of this class, so whatever one job leaves behind is what the next one starts from.
        /// </summary>
        readonly GameFixture fx;

        public Jobs(GameFixture fixture)
        {
            fx = fixture;
        }

        [Fact]
        public void J201_start_shows_the_logo_then_an_advert_for_five_seconds_then_press_start()
        {
            fx.Frame();
            Assert.Equal(Game1.GameState.logoScreen, Game1.gameState);
            fx.FramesUntil(() => Game1.gameState != Game1.GameState.logoScreen);
            Assert.Equal(Game1.GameState.loadingContent, Game1.gameState);
            // Timing starts at the switch to loading, and the 4.9-second floor leaves a tenth of a
            // second of slack under the five-second advert.
            DateTime loading = DateTime.Now;
            fx.FramesUntil(() => Game1.gameState == Game1.GameState.title, 60);
            Assert.True((DateTime.Now - loading).TotalSeconds >= 4.9);
            Assert.Equal(StandardTitle.State.pressStart, ((StandardTitle)GameFixture.Field(Game1.titleScreen, "title")).getState);
        }

        [Fact]
        public void J202_press_start_chooses_storage_loads_options_and_shows_the_menu()
        {
            fx.FramesUntil(() => Game1.gameState == Game1.GameState.title, 60);
            fx.Press(Buttons.Start);
            // Storage choice runs over several frames, so the job waits for both the title
            // sub-state and the storage flag before checking the device.
            fx.FramesUntil(() => fx.TitleState == "title" && !Game1.accessingStorage);
            Assert.NotNull(Game1.storage.deviceForAll);
            Assert.Equal(StandardTitle.State.options, ((StandardTitle)GameFixture.Field(Game1.titleScreen, "title")).getState);
        }

        [Fact]
        public void J203_options_change_volumes_save_two_bytes_and_come_back_on_start()
        {
            fx.ReachTitleMenu();
            fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.A);
            Assert.Equal("options", fx.TitleState);
            fx.Press(Buttons.DPadLeft);
            fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.DPadRight);
            // Left on music and Right on effects must leave them below and above 50; the player
            // volume is the byte over 100, so a music byte of 40 reads 0.400 to three places.
            byte music = Game1.titleScreen.options.setMusicVol, effects = Game1.titleScreen.options.setFxVol;
            Assert.True(music < 50 && effects > 50);
            Assert.Equal(music / 100f, MediaPlayer.Volume, 3);
            fx.Press(Buttons.B);
            fx.FramesUntil(() => fx.TitleState == "title" && !Game1.accessingStorage);
            // Exactly one options.sav may exist anywhere under the storage root, holding the music
            // byte and then the effects byte.
            string[] saved = Directory.GetFiles(fx.storageRoot, "options.sav", SearchOption.AllDirectories);
            Assert.Equal(new byte[] { music, effects }, File.ReadAllBytes(Assert.Single(saved)));

            // As after a restart: other volumes in memory, then Start reads the saved ones.
            Game1.titleScreen.options.setMusicVol = 50;
            Game1.titleScreen.options.setFxVol = 50;
            fx.Press(Buttons.B);
            fx.ReachTitleMenu();
            Assert.Equal(music, Game1.titleScreen.options.setMusicVol);
            Assert.Equal(effects, Game1.titleScreen.options.setFxVol);
        }

        [Fact]
        public void J204_extras_browse_the_catalog_show_credits_and_tell_friends()
        {
            fx.ReachTitleMenu();
            fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.A);
            Assert.Equal("extra", fx.TitleState);
            StandardExtraMenu extras = Game1.titleScreen.extras;
            fx.Press(Buttons.A);
            Assert.Equal(StandardExtraMenu.State.catalog, extras.getState);
            int advert = (int)GameFixture.Field(extras.catalog, "advert");
            fx.Press(Buttons.DPadRight);
            // The catalog's advert index wraps after six: from 5, Right gives (5 + 1) % 6 = 0.
            Assert.Equal((advert + 1) % 6, (int)GameFixture.Field(extras.catalog, "advert"));
            fx.Press(Buttons.B);
            fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.A);
            Assert.Equal(StandardExtraMenu.State.credits, extras.getState);
            Assert.Equal(3, ((System.Collections.Generic.List<string>[])GameFixture.Field(extras.credits, "sections")).Length);
            fx.Press(Buttons.B);
            fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.A);
            Assert.Equal(StandardExtraMenu.State.tellFriends, extras.getState);
            fx.Press(Buttons.B);
            Assert.Equal(StandardExtraMenu.State.menu, extras.getState);
            fx.Press(Buttons.B);
            Assert.Equal("title", fx.TitleState);
        }
    }
}
