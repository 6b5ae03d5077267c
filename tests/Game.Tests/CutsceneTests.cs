using UnityEngine;
using Xunit;

/// <summary>
/// Job 101: the story cutscene a quest names, from the quest's claim to onCutsceneFinished, through the scene's prefab.
/// </summary>
public class CutsceneTests
{
    [Fact]
    public void A_quest_plays_its_cutscene_to_the_end_once_then_is_done()
    {
        TestGame.Run(() =>
        {
            var quest = data.ins.quest.Get_Quest_Element("quest_sub_000");
            var element = quest.reward_cutscene;
            player.ins.quest.Add_Quest(quest);
            player.ins.record.Add_num("record_place_special_000");
            player.ins.quest.Finish_Quest(quest, Vector3.zero);
            // Fade (1 s), black (3 s), fade-in (2 s), letterbox (1.5 s), then the first line, typed.
            Engine.Run(15f);
            var controller = Object.FindObjectOfType<GarlicCutsceneController>();
            Assert.Equal(stringFormat.get_language("cutscene_000_000"), controller.cutsceneTextUI.text);
            Assert.Equal(cam.mode.cutscene, cam.ins.mode_now);

            // Each line waits for a tap.
            Scene.Command("touch 540 960");
            Engine.Run(15f);
            Assert.Equal(stringFormat.get_language("cutscene_000_001"), controller.cutsceneTextUI.text);
            Assert.DoesNotContain(element, player.ins.cutscene.list);
            Scene.Command("touch 540 960");
            // Fade-out (2 s), then the end: camera back, fade-in (3 s and 1 s), the quest done.
            Engine.Run(8f);
            Assert.Contains(element, player.ins.cutscene.list);
            Assert.True(controller == null);
            Assert.Equal(cam.mode.main, cam.ins.mode_now);
            Assert.False(ui.ins.loading.Panel_Fader.activeSelf);
            Assert.Equal(1f, sound.ins.sfx.volume);
            Assert.Contains(quest, player.ins.quest.done);

            // Seen: a second Show does nothing.
            player.ins.cutscene.Show(element);
            Engine.Run(6f);
            Assert.Null(Object.FindObjectOfType<GarlicCutsceneController>());
        });
    }
}
