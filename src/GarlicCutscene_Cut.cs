using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One line of a cutscene: its language key, portrait, typing speed and the scene events around it.
/// </summary>
[System.Serializable]
public class GarlicCutscene_Cut
{
    public string script_code;
    /// <summary>Sprite name under Resources/icon/npc/big; empty for no portrait.</summary>
    public string portraitName;
    /// <summary>Multiplies the controller's letters per second; 0 never finishes the line.</summary>
    public float scriptSpeed = 1f;
    public bool resume_animator;
    public GarlicNextScriptConditionType printNextScriptCondition;

    public UnityEvent onBeforeScript = new UnityEvent();
    public UnityEvent onAfterScript = new UnityEvent();

    // One portrait set, loaded the first time a cut asks for it.
    static GarlicPortraitSpriteHolder portraitHolder;

    public Sprite portraitSprite
    {
        get
        {
            if (string.IsNullOrEmpty(portraitName))
            {
                return null;
            }
            if (portraitHolder == null)
            {
                portraitHolder = ScriptableObject.CreateInstance<GarlicPortraitSpriteHolder>();
                portraitHolder.Setup();
            }
            return portraitHolder.getPortraitSprite(portraitName);
        }
    }

    public void eventBeforeScript()
    {
        onBeforeScript.Invoke();
    }

    public void eventAfterScript()
    {
        onAfterScript.Invoke();
    }
}
