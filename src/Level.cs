/*
 * Loads and plays the game's audio. One class fills static sound-effect instances from the content
 * pipeline; the other cycles music between four bundled songs and the device's media library. Each
 * constructor must run once with a ContentManager before its static members are used, since those
 * fields start null. Game code plays effects through the static fields. Music advances when
 * playTrack finds the player stopped, while changeTrack switches source and skips ahead at once.
 * The two music indices are kept separately, so switching source resumes each list where it was
 * left.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace New_World_Creation
{
    /// <summary>
    /// Each field is a single instance, and one instance plays one copy at a time. Sounds that may
    /// overlap therefore get several instances of the same asset, as with pickUp and pickUp2,
    /// liquid and playerLiquid, and the four treeFall fields.
    /// </summary>
    public class GameSoundEffects
    {
        public static SoundEffectInstance select;
        public static SoundEffectInstance till;
        public static SoundEffectInstance building;
        public static SoundEffectInstance countDown;
        public static SoundEffectInstance tree;
        public static SoundEffectInstance earth;
        public static SoundEffectInstance stone;
        public static SoundEffectInstance metal;
        public static SoundEffectInstance plants;
        public static SoundEffectInstance liquid;
        public static SoundEffectInstance glass;
        public static SoundEffectInstance set4DoorOpen;
        public static SoundEffectInstance set4DoorClose;
        public static SoundEffectInstance doorOpen;
        public static SoundEffectInstance doorClose;
        public static SoundEffectInstance switch1;
        public static SoundEffectInstance switchSet2;
        public static SoundEffectInstance switchSet4;
        public static SoundEffectInstance set1Light;
        public static SoundEffectInstance pumpUp;
        public static SoundEffectInstance pumpDown;
        public static SoundEffectInstance oilGloop;
        public static SoundEffectInstance moveFuniture;
        public static SoundEffectInstance transporter;
        public static SoundEffectInstance tvStatic;
        public static SoundEffectInstance weaponSwishPlayer;
        public static SoundEffectInstance playerMovement;
        public static SoundEffectInstance robotMove;
        public static SoundEffectInstance knightMove;
        public static SoundEffectInstance playerLiquid;
        public static SoundEffectInstance hit;
        public static SoundEffectInstance talk;
        public static SoundEffectInstance pickUp;
        public static SoundEffectInstance pickUp2;
        public static SoundEffectInstance playerBloodSplat;
        public static SoundEffectInstance eat;
        public static SoundEffectInstance drink;
        public static SoundEffectInstance place;
        public static SoundEffectInstance earthQuake;
        public static SoundEffectInstance earthFall1;
        public static SoundEffectInstance earthFall2;
        public static SoundEffectInstance earthFall3;
        public static SoundEffectInstance earthFall4;
        public static SoundEffectInstance earthFall5;
        public static SoundEffectInstance treeFall1;
        public static SoundEffectInstance treeFall2;
        public static SoundEffectInstance treeFall3;
        public static SoundEffectInstance treeFall4;

        public GameSoundEffects(ContentManager Content)
        {
            //UI button press
            select = Content.Load<SoundEffect>("SoundEffects/beep2").CreateInstance();
            //UI item exchanged
            till = Content.Load<SoundEffect>("SoundEffects/till").CreateInstance();
            //UI structure placed
            building = Content.Load<SoundEffect>("SoundEffects/building").CreateInstance();
            //game countdown for pvp battles
            countDown = Content.Load<SoundEffect>("SoundEffects/countDown").CreateInstance();
            //bullet impacts
            tree = Content.Load<SoundEffect>("SoundEffects/treeImpact3").CreateInstance();
            earth = Content.Load<SoundEffect>("SoundEffects/earthImpact").CreateInstance();
            stone = Content.Load<SoundEffect>("SoundEffects/stoneImpact").CreateInstance();
            metal = Content.Load<SoundEffect>("SoundEffects/metalImpact").CreateInstance();
            plants = Content.Load<SoundEffect>("SoundEffects/plantMedium").CreateInstance();
            liquid = Content.Load<SoundEffect>("SoundEffects/water6").CreateInstance();
            playerLiquid = Content.Load<SoundEffect>("SoundEffects/water6").CreateInstance();
            glass = Content.Load<SoundEffect>("SoundEffects/glass").CreateInstance();
            //door activation
            set4DoorOpen = Content.Load<SoundEffect>("SoundEffects/set4DoorOpen").CreateInstance();
            set4DoorClose = Content.Load<SoundEffect>("SoundEffects/set4DoorClose").CreateInstance();
            doorOpen = Content.Load<SoundEffect>("SoundEffects/doorOpen").CreateInstance();
            doorClose = Content.Load<SoundEffect>("SoundEffects/doorClose").CreateInstance();
            //switch activation
            switch1 = Content.Load<SoundEffect>("SoundEffects/switch").CreateInstance();
            switchSet2 = Content.Load<SoundEffect>("SoundEffects/set2Switch").CreateInstance();
            switchSet4 = Content.Load<SoundEffect>("SoundEffects/set4Switch").CreateInstance();
            set1Light = Content.Load<SoundEffect>("SoundEffects/set1Light").CreateInstance();
            //pump activation
            pumpUp = Content.Load<SoundEffect>("SoundEffects/pumpUp").CreateInstance();
            pumpDown = Content.Load<SoundEffect>("SoundEffects/pumpDown").CreateInstance();
            oilGloop = Content.Load<SoundEffect>("SoundEffects/oilGloop").CreateInstance();
            //crate bed chair activation
            moveFuniture = Content.Load<SoundEffect>("SoundEffects/moveFurniture").CreateInstance();
            //transporter activation
            transporter = Content.Load<SoundEffect>("SoundEffects/transporter").CreateInstance();
            tvStatic = Content.Load<SoundEffect>("SoundEffects/static").CreateInstance();
            //weapon swish
            weaponSwishPlayer = Content.Load<SoundEffect>("SoundEffects/weaponSwish").CreateInstance();
            //footsteps
            playerMovement = Content.Load<SoundEffect>("SoundEffects/step").CreateInstance();
            robotMove = Content.Load<SoundEffect>("SoundEffects/robotMove").CreateInstance();
            knightMove = Content.Load<SoundEffect>("SoundEffects/knightMove").CreateInstance();
            //hit
            hit = Content.Load<SoundEffect>("SoundEffects/playerHit").CreateInstance();
            //block placed
            place = Content.Load<SoundEffect>("SoundEffects/impact").CreateInstance();
            //pick up item
            pickUp = Content.Load<SoundEffect>("SoundEffects/acquire").CreateInstance();
            pickUp2 = Content.Load<SoundEffect>("SoundEffects/acquire").CreateInstance();
            //eat or drink
            eat = Content.Load<SoundEffect>("SoundEffects/eating").CreateInstance();
            drink = Content.Load<SoundEffect>("SoundEffects/drink").CreateInstance();
            playerBloodSplat = Content.Load<SoundEffect>("SoundEffects/bloodSplat").CreateInstance();
            //earthquake
            earthQuake = Content.Load<SoundEffect>("SoundEffects/earthQuake").CreateInstance();
            // Looping is set here, before anything plays it, so the quake rumble repeats until
            // stopped rather than ending after one pass.
            earthQuake.IsLooped = true;
            earthFall1 = Content.Load<SoundEffect>("SoundEffects/earthFall1").CreateInstance();
            earthFall2 = Content.Load<SoundEffect>("SoundEffects/earthFall2").CreateInstance();
            earthFall3 = Content.Load<SoundEffect>("SoundEffects/earthFall3").CreateInstance();
            earthFall4 = Content.Load<SoundEffect>("SoundEffects/earthFall4").CreateInstance();
            earthFall5 = Content.Load<SoundEffect>("SoundEffects/earthFall5").CreateInstance();
            treeFall1 = Content.Load<SoundEffect>("SoundEffects/treeFall").CreateInstance();
            treeFall2 = Content.Load<SoundEffect>("SoundEffects/treeFall").CreateInstance();
            treeFall3 = Content.Load<SoundEffect>("SoundEffects/treeFall").CreateInstance();
            treeFall4 = Content.Load<SoundEffect>("SoundEffects/treeFall").CreateInstance();

        }
    }
    public class GameMusic
    {
        /// <summary>
        /// Next index into tracks to play. It may equal tracks.Length after the last song and is
        /// wrapped or reset before use.
        /// </summary>
        private static int currentTrack = 0;
        /// <summary>
        /// Same role for the media library's song list, kept apart so each source remembers its own
        /// place.
        /// </summary>
        private static int mediaLibraryCurrenttrack = 0;
        public static Song[] tracks;
        /// <summary>
        /// Created when the class is first used; its Songs list is the device's own music
        /// collection and may be empty.
        /// </summary>
        private static MediaLibrary mediaLibrary = new MediaLibrary();
        /// <summary>
        /// Playback starts on the bundled tracks; only changeTrack flips this, and it sets it to
        /// true only when the library has songs.
        /// </summary>
        private static bool useMediaLibrary = false;

        public GameMusic(ContentManager Content)
        {
            tracks = new Song[] {
                Content.Load<Song>("MUSIC/horse_and_buggy"),
                Content.Load<Song>("MUSIC/before_the_dawn"),
                Content.Load<Song>("MUSIC/silver_shine"),
                Content.Load<Song>("MUSIC/time_to_unwind")
            };
            // Repeat is off so that a finished song leaves the player in the Stopped state, which
            // is what playTrack waits for before advancing.
            MediaPlayer.IsRepeating = false;
        }

        /// <summary>
        /// Meant to be called repeatedly. It does nothing while a song plays or is paused, and on
        /// Stopped it plays the next song of the current source.
        /// </summary>
        public void playTrack()
        {
            if (MediaPlayer.State == MediaState.Stopped)
            {
                if (useMediaLibrary)
                {
                    // Wrap to the first library song once the index has passed the end.
                    if (mediaLibraryCurrenttrack >= mediaLibrary.Songs.Count)
                    {
                        mediaLibraryCurrenttrack = 0;
                    }
                    MediaPlayer.Play(mediaLibrary.Songs[mediaLibraryCurrenttrack]);
                    mediaLibraryCurrenttrack++;
                }
                else
                {
                    // Wrap before indexing. With 4 tracks and the index at 4 after the last song,
                    // the index becomes 0, track 0 plays and the index moves to 1.
                    if (currentTrack >= tracks.Length)
                    {
                        currentTrack = 0;
                    }
                    MediaPlayer.Play(tracks[currentTrack]);
                    currentTrack++;
                }
                 

            }
        }

        /// <summary>
        /// Toggles the music source, then immediately plays the next song of the new source without
        /// waiting for the current one to end.
        /// </summary>
        public static void changeTrack()
        {
            if (useMediaLibrary)
            {
                useMediaLibrary = false;
                
            }
            else
            {
                // With an empty library the toggle is refused, and music stays on the bundled
                // tracks.
                if (mediaLibrary.Songs.Count > 0)
                {
                    useMediaLibrary = true;
                }
            }
            if (useMediaLibrary)
            {
                // Here a past-the-end index stops playback and resets to 0 instead of wrapping and
                // playing. The Stopped state then lets the next playTrack call start song 0.
                if (mediaLibraryCurrenttrack >= mediaLibrary.Songs.Count)
                {
                    MediaPlayer.Stop();
                    mediaLibraryCurrenttrack = 0;
                }
                else
                {
                    MediaPlayer.Play(mediaLibrary.Songs[mediaLibraryCurrenttrack]);
                    mediaLibraryCurrenttrack++;
                }
            }

            else
            {
                // Same rule for the bundled tracks. With 4 tracks and index 4, playback stops and
                // the index returns to 0; with index 2, track 2 plays and the index becomes 3.
                if (currentTrack >= tracks.Length)
                {
                    MediaPlayer.Stop();
                    currentTrack = 0;
                }
                else
                {
                    MediaPlayer.Play(tracks[currentTrack]);
                    currentTrack++;
                }
            }
                
        }


    }
}
