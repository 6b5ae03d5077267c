/*
 * Records which cutscenes the player has seen and plays each through Show at most once. Load and
 * Save are hooked to the Refresher events and move the seen list to and from the player's JSON
 * under "cutscene" as element names. Show drops null, already-seen and non-base-dimension
 * requests, then IE_Show idles the game, fades to black while lowering SFX volume, switches the
 * camera and spawns the cutscene prefab. IE_Show stores a callback in onCutsceneFinished; when
 * that is invoked, the prefab is destroyed, the cutscene is recorded as seen, IE_Finish fades back
 * in, and the caller's action runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class player_cutscene : MonoBehaviour {
    /// <summary>
    /// Null until Load first runs; Show and Save both read it.
    /// </summary>
    public List<data_cutscene_element> list { get; private set; }

    public System.Action onCutsceneFinished;

    void Awake() {
        Refresher.Save.AddListener( Save );
        Refresher.Load.AddListener( Load );
    }

    public void Load() {
        list = new List<data_cutscene_element>();
        if ( player.ins.json[ "cutscene" ] != null ) {
            int count = player.ins.json[ "cutscene" ].Count;
            for ( int i = 0; i < count; i++ ) {
                // Names that Get_element does not resolve are skipped rather than kept.
                data_cutscene_element element = data.ins.cutscene.Get_element( player.ins.json[ "cutscene" ][ i ].Value, false );
                if ( element != null ) {
                    list.Add( element );
                }
            }
        }
    }

    public void Save() {
        // With an empty list the existing "cutscene" entry is left untouched rather than cleared.
        if ( 0 < list.Count ) {
            player.ins.json[ "cutscene" ] = new SimpleJSON_Ex.JSONArray();
            foreach ( var element in list ) {
                player.ins.json[ "cutscene" ].Add( element.name_withoutPrefix );
            }
        }
    }

    // -------------------------------------------------------------------------

    public void Show( data_cutscene_element cutscene ) {
        Show( cutscene, null );
    }

    public void Show( data_cutscene_element cutscene, System.Action action ) {
        if ( cutscene == null ) {
            return;
        }

        // Seen cutscenes never replay through Show.
        if ( list.Contains( cutscene ) ) {
            return;
        }

        if ( !player.ins.dimension.is_base_dimension( false ) ) {
            return;
        }

        StartCoroutine( IE_Show( cutscene, action ) );
    }

    IEnumerator IE_Show( data_cutscene_element cutscene, System.Action action ) {
        game.ins.Force_Idle();

        // ship.SetActive(할 필요 없음)
        player.ins.ship.UnSet_Place();

        // fade out
        var imgLoadingBG = ui.ins.loading.Panel_Fader.GetComponent<UnityEngine.UI.Image>();
        imgLoadingBG.gameObject.SetActive( true );
        var color = new Color( 0, 0, 0, 0 );

        // desolve falls from 1 by frame time, so the fade lasts about one second; after 0.25 s
        // alpha is 0.25 and SFX volume has dropped by about 0.25.
        for ( float desolve = 1.0f; desolve > 0; desolve -= Time.deltaTime ) {
            color.a = 1.0f - desolve;
            imgLoadingBG.color = color;

            sound.ins.sfx.volume -= Time.deltaTime;
            yield return null;
        }

        addon.ins.admob.Hide();

        // Holds the black screen for 3 seconds before switching the camera.
        yield return new WaitForSeconds( 3f );

        cam.ins.Set_Mod( cam.mode.cutscene );

        GameObject obj = Instantiate( cutscene.prefab );

        cutscene_mgr mgr = obj.GetComponent<cutscene_mgr>();

        // The prefab must carry a cutscene_mgr component.
        mgr.OnCutsceneStarted.Invoke();

        // Replaces any earlier callback; nothing below runs until other code invokes
        // onCutsceneFinished.
        onCutsceneFinished = () =>
        {
            Destroy( obj );

            if ( !list.Contains( cutscene ) ) {
                list.Add( cutscene );
            }

            // Started on this component, not on the destroyed prefab, so the finish sequence
            // outlives the Destroy above.
            StartCoroutine( IE_Finish() );

            if ( null != action ) {
                action();
            }
        };
    }

    IEnumerator IE_Finish() {
        cam.ins.Set_Mod( cam.mode.main );

        yield return new WaitForSeconds( 3f );

        addon.ins.gc.GC();
        // Restores full SFX volume after the camera switch and the 3-second pause.
        sound.ins.sfx.volume = 1;

        // Set PanelAd
        player.ins.setting.Set_Admob();

        // fade out
        var imgLoadingBG = ui.ins.loading.Panel_Fader.GetComponent<UnityEngine.UI.Image>();
        var color = new Color( 0, 0, 0, 0 );
        // Same one-second loop as the fade-out, but alpha falls from 1 toward 0, revealing the
        // scene.
        for ( float desolve = 1.0f; desolve > 0; desolve -= Time.deltaTime ) {
            color.a = desolve;
            imgLoadingBG.color = color;

            sound.ins.sfx.volume += Time.deltaTime;
            yield return null;
        }

        // Hides the fader once transparent so it stops covering the UI.
        imgLoadingBG.gameObject.SetActive( false );
    }

    /// <summary>
    /// Plays regardless of seen state or dimension; finishing still records it as seen.
    /// </summary>
    public void Godmod_Show( data_cutscene_element cutscene ) {
        if ( cutscene == null ) {
            return;
        }

        StartCoroutine( IE_Show( cutscene , null ) );
    }
}
