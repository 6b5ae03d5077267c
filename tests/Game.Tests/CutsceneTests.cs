using System.Collections.Generic;
using Candlelight.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A story cutscene from player_cutscene.Show to onCutsceneFinished, through the parts a cutscene
/// prefab holds.
/// </summary>
public class CutsceneTests
{
    static T Part<T>(GameObject root, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(root.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Resources answers a blank placeholder for the prefab path; it gets what a cutscene prefab
    /// holds: cutscene_mgr, the controller and its UI, and a cutscene of two cuts, the second
    /// waiting for the scene's event.
    /// </summary>
    static void Fill_prefab(GameObject prefab)
    {
        var controller = prefab.AddComponent<GarlicCutsceneController>();
        var cutscene = prefab.AddComponent<GarlicCutscene_Cutscene>();
        prefab.AddComponent<cutscene_mgr>();

        controller.cutscene = cutscene;
        controller.screenFader = Part<GarlicScreenFader>(prefab, "fader");
        controller.screenFader.faderUIImage = controller.screenFader.gameObject.AddComponent<Image>();
        controller.letterboxTop = Part<cutscene_letterbox_controller>(prefab, "letterbox_top");
        controller.letterboxBottom = Part<cutscene_letterbox_controller>(prefab, "letterbox_bottom");
        controller.scriptPanelObject = new GameObject("script_panel");
        controller.scriptPanelObject.transform.SetParent(prefab.transform, false);
        controller.cutscenePortraitUI = Part<Image>(controller.scriptPanelObject, "portrait");
        controller.cutsceneTextUI = Part<HyperText>(controller.scriptPanelObject, "text");
        controller.audioPlayer = Part<GarlicCutsceneAudioPlayer>(prefab, "audio");
        controller.audioPlayer.audioClips = new AudioClip[0];
        controller.audioPlayer.audioSource = controller.audioPlayer.gameObject.AddComponent<AudioSource>();

        cutscene.cuts = new List<GarlicCutscene_Cut>
        {
            new GarlicCutscene_Cut { script_code = "cutscene_test_1", scriptSpeed = 10f, printNextScriptCondition = GarlicNextScriptConditionType.None },
            new GarlicCutscene_Cut { script_code = "cutscene_test_2", scriptSpeed = 10f, printNextScriptCondition = GarlicNextScriptConditionType.WaitForEvent },
        };
    }

    [Fact]
    public void A_cutscene_plays_its_cuts_to_the_end_and_is_then_seen()
    {
        TestGame.Run(() =>
        {
            var element = ScriptableObject.CreateInstance<data_cutscene_element>();
            element.name = "cutscene_test";
            GameObject prefab = element.prefab;
            if (prefab.GetComponent<cutscene_mgr>() == null)
            {
                Fill_prefab(prefab);
            }

            player.ins.cutscene.Show(element);
            // Fade (1 s), black (3 s), fade-in (2 s), letterbox (1.5 s), then both lines: the second
            // waits for the event.
            Engine.Run(15f);
            var controller = UnityEngine.Object.FindObjectOfType<GarlicCutsceneController>();
            Assert.NotNull(controller);
            Assert.DoesNotContain(element, player.ins.cutscene.list);
            Assert.Equal(stringFormat.get_language("cutscene_test_2"), controller.cutsceneTextUI.text);

            controller.PrintNextScript();
            // Fade-out (2 s), then the controller reports the end.
            Engine.Run(5f);
            Assert.Contains(element, player.ins.cutscene.list);
            Assert.True(controller == null);

            // Seen: a second Show does nothing.
            player.ins.cutscene.Show(element);
            Engine.Run(6f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<GarlicCutsceneController>());
        });
    }
}
