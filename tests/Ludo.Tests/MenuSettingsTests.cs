/*
 * Drives the menu scene with host text commands and checks the resulting preferences, labels,
 * fonts, audio and panels. Start(false) reloads scene 0 on the same preferences, as a new launch
 * would, so a test can check what lasts across runs; Start(true) clears everything first. The last
 * tests call the localization manager and the script converters directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Chanakya = com.peltaria.localization.Utility;

namespace Ludo.Tests
{
    /// <summary>
    /// The menu's profile, languages, sound and back key, through the host's menu builder; then the
    /// rules they rest on.
    /// </summary>
    public class MenuSettingsTests
    {
        /// <summary>Starts the game again on the same preferences file, as a new run of the host.</summary>
        private static void Start(bool fresh)
        {
            if (fresh)
            {
                TestGame.Reset();
            }
            else
            {
                // Only the engine loop is reset here, so PlayerPrefs from the previous run stay in
                // place.
                EngineLoop.Reset();
                // Scenes are registered again after the loop reset, before LoadScene(0).
                Host.Program.RegisterScenes();
            }
            SceneManager.LoadScene(0);
            EngineLoop.Run(1);
        }

        private static void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                // Commands run in order, each through the host as a user action.
                Host.Program.Execute(command);
            }
        }

        private static Text Label(string name) => Host.Program.FindObject(name).GetComponent<Text>();

        [Fact]
        public void ProfileKeepsAvatarAndNameSkipsAnEmptyNameAndTheMatchShowsTheName()
        {
            Start(true);
            Assert.True(PlayerPrefs.HasKey("AvtarIndex"));
            // The second "type" carries no text; the asserts below check that an empty name leaves
            // "Ravi" in place.
            Do("click AvatarButton", "wait 1", "click Avatar5", "type ProfileWindow/NameField Ravi", "click DoneButton",
                "type ProfileWindow/NameField", "click DoneButton");

            Assert.Equal(5, PlayerPrefs.GetInt("AvtarIndex"));
            Assert.Same(AvtaarCollection.instance.avtaars[5], Host.Program.FindObject("AvatarButton").GetComponent<Image>().sprite);
            Assert.Equal("Ravi", PlayerPrefs.GetString("ENGLISHPlayerId"));
            Assert.Equal("Ravi", Label("ProfileWindow/PlayerName").text);

            // Escape closes the profile window; the match's seat label then shows the saved name.
            Do("key escape", "click VsComputerButton", "wait 1", "click TokenSelectionPanel/PlayButton", "wait 1");
            Assert.Equal("Ravi", Label("Seat0/Name").text);
        }

        [Fact]
        public void LanguageSwitchAfterAMatchRelabelsTheMenuAndLastsToTheNextStart()
        {
            Start(true);
            // A match is played and scene 0 reloaded first, so the switch happens on a menu built
            // after a match.
            Do("click VsComputerButton", "click TokenSelectionPanel/PlayButton", "wait 1");
            SceneManager.LoadScene(0);
            EngineLoop.Run(1);

            Do("click SettingsButton", "click LanguageButton", "choose LanguageDropdown 2");
            Assert.Equal("Pengaturan", Label("SettingsPanel/Title").text);
            Assert.Equal("Indonesian", Label("SettingsPanel/Title").font.name);
            Do("choose LanguageDropdown 3");
            Assert.Equal("Chanakya", Label("VsComputerButton/Label").font.name);
            // Index 1 keeps the Chanakya font, as index 3 does; being a different value, the
            // choice is applied rather than ignored.
            Do("choose LanguageDropdown 1");
            Assert.Equal("Chanakya", Label("VsComputerButton/Label").font.name);

            Start(false);
            // After the restart the button shows index 1's text run through the Chanakya
            // converter, so the chosen language was saved.
            Assert.Equal(Chanakya.ConvertToChanakya("कंप्यूटर के साथ"), Label("VsComputerButton/Label").text);
        }

        [Fact]
        public void SoundTogglesSilenceTheSourcesAndStayOffAfterARestart()
        {
            Start(true);
            Assert.True(Audio.instance.MusicAudioSource.isPlaying);
            Do("click SettingsButton", "click MusicToggle", "click SoundToggle");
            // One click on each toggle stores 1 in both preferences and stops the music, so 1
            // marks them off here.
            Assert.Equal(1, PreferenceManager.Music);
            Assert.Equal(1, PreferenceManager.Sound);
            Assert.False(Audio.instance.MusicAudioSource.isPlaying);

            Start(false);
            Assert.False(Audio.instance.MusicAudioSource.isPlaying);
            // The toggles are rebuilt off from the saved preferences.
            Assert.False(Host.Program.FindObject("MusicToggle").GetComponent<Toggle>().isOn);
            Assert.False(Host.Program.FindObject("SoundToggle").GetComponent<Toggle>().isOn);
        }

        [Fact]
        public void LookupGivesTheLanguagesWordOrNotFoundAndResetKeyOnlyChangesKnownKeys()
        {
            Start(true);
            LocalizationManager manager = LocalizationManager.instance;
            manager.SetLanguage(SupportedLanguages.INDONESIAN);
            Assert.Equal("Main", manager.GetLocalizedValue("Play"));
            Assert.Equal("Not Found", manager.GetLocalizedValue("Nothing"));

            // ResetKey on an unknown key changes nothing, and AddKey on an existing key leaves its
            // value.
            manager.ResetKey("Nothing", "x");
            manager.AddKey("Play", "x");
            // The third of the six values is the one that shows under Indonesian, matching
            // dropdown index 2.
            manager.ResetKey("P2", "a", "b", "Komputer", "d", "e", "f");
            Assert.Equal("Not Found", manager.GetLocalizedValue("Nothing"));
            Assert.Equal("Main", manager.GetLocalizedValue("Play"));
            Assert.Equal("Komputer", manager.GetLocalizedValue("P2"));
            Assert.Equal("Pemain 1", manager.GetLocalizedValue("P1"));
        }

        [Fact]
        public void ChanakyaMapsEachLetterAndMovesTheShortIBeforeItsConsonant()
        {
            Assert.Equal("¹ðÜð´", Chanakya.ConvertToChanakya("खेलें"));
            Assert.Equal("Öæáæ", Chanakya.ConvertToChanakya("भाषा"));
            Assert.Equal("ç¹ÜæÇ¸è 1", Chanakya.ConvertToChanakya("खिलाड़ी 1"));
            Assert.Equal("ç¹ÜæçÇ¸Øô´", Chanakya.ConvertToChanakya("खिलाड़ियों"));
            // Null converts to an empty string.
            Assert.Equal("", Chanakya.ConvertToChanakya(null));
            Assert.Equal("ਿਖਡਾਰੀ", ChotiMatraUtility.ShiftChotiMatra("ਖਿਡਾਰੀ"));
        }

        [Fact]
        public void BackClosesTheLastOpenedFirstThenAsksToExitAndYesQuits()
        {
            Start(true);
            // Escape closes the About panel, the last one opened, and leaves Settings open.
            Do("click SettingsButton", "click AboutButton", "key escape");
            Assert.False(Host.Program.FindObject("AboutPanel").activeSelf);
            Assert.True(Host.Program.FindObject("SettingsPanel").activeSelf);

            // The second escape closes Settings and the third opens the exit box.
            Do("key escape", "key escape");
            Assert.False(Host.Program.FindObject("SettingsPanel").activeSelf);
            Assert.Equal("Exit Game", Label("MessageBoxController/Title").text);
            // Escape with the box open removes the box.
            Do("key escape");
            Assert.Null(Object.FindObjectOfType<Com.PritaRix.MessageBox.MessageBoxController>());

            // Escape opens the box again, and YES asks the engine loop to quit.
            Do("key escape", "click MessageBoxController/YES");
            Assert.True(EngineLoop.QuitRequested);
        }
    }
}
