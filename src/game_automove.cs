/*
 * Drives the ship's automatic travel. Play stores which kinds of destination are wanted and a near
 * or rare picking mode, then raises Refresher.UI, whose listener Refresh_UI decides where to send
 * the ship. Refresh_UI runs again on every UI refresh. It sends the ship to a harbor when the
 * inventory is full; otherwise it tries amber, mastery, boss and gem places in that order and
 * stops at the first one found. Each Set_ helper filters places, hands its pick to
 * player.ins.ship.Set_Place and reports through an out flag whether anything was picked. Stop
 * turns the mode off, after which Refresh_UI does nothing.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class game_automove : MonoBehaviour
{
    public bool target_gem;
    public bool target_mastery;
    public bool target_amber;
    public bool target_boss;

    public bool autoSell;

    /// <summary>
    /// The picking mode: off disables Refresh_UI, while near and rare decide how Set_Mastery and
    /// Set_Gem choose among their candidates.
    /// </summary>
    public State state_now;

    public enum State
    {
        off = 0,
        near = 1,
        rare = 2,
    }

    void Awake()
    {
        // Ties the decision step to every Refresher.UI invocation, so any UI refresh can redirect
        // the ship while the mode is on.
        Refresher.UI.AddListener(Refresh_UI);
    }

    /// <summary>
    /// Auto sell needs the chargepin mastery at level 2 or higher; below that Play forces autoSell
    /// off.
    /// </summary>
    public bool canUse_autoSell => (int)player.ins.mastery.dic["mastery_chargepin"] >= 2;

    public void Play(bool gem, bool mastery, bool amber, bool boss, bool autoSell, game_automove.State state)
    {
        if (state == State.off)
        {
            Stop();
            return;
        }

        // Targets, mode and autoSell are replaced only when the mode changes; calling Play again
        // with the same mode keeps the old targets but still refreshes.
        if (state_now != state)
        {
            state_now = state;
            target_gem = gem;
            target_mastery = mastery;
            target_amber = amber;
            target_boss = boss;

            if (canUse_autoSell)
            {
                this.autoSell = autoSell;
            }
            else
            {
                this.autoSell = false;
            }

            sound.ins.Play_Sfx("sfx_fx_skill");
            ui.ins.alert.alert("alert_automove_on", true);
        }
        // Raising the refresh runs Refresh_UI, which is what actually sends the ship somewhere.
        Refresher.UI.Invoke();
    }

    public void Stop()
    {
        // Guarding on the current mode keeps a repeated Stop from showing the off alert twice.
        if (state_now != State.off)
        {
            state_now = State.off;
            ui.ins.alert.alert("alert_automove_off", true);
            Refresher.UI.Invoke();
        }
    }

    public void Refresh_UI()
    {
        // Nothing is chosen until the move mastery is above zero, even if a mode was set.
        if ((int)player.ins.mastery.dic["mastery_move"] <= 0)
        {
            return;
        }

        if (state_now == State.off)
        {
            return;
        }

        var nowPlace = player.ins.ship.place_now;
        bool isSuccess = false;
        // While sailing, the only change made is a detour to a harbor when the inventory fills up
        // and the ship's place is not already a harbor.
        if (player.ins.ship.moving == true)
        {
            if (player.ins.inven.isFull && player.ins.ship.place.type != data_place.Type.harbor)
            {
                Set_Harbor(out isSuccess);
            }
        }
        else
        {
            if (player.ins.inven.isFull)
            {
                // A full inventory at a harbor stops here, so the ship waits instead of leaving;
                // if no harbor is found, the target checks below still run.
                if (player.ins.ship.isHarbor == false)
                {
                    Set_Harbor(out isSuccess);
                    if (isSuccess)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            if (nowPlace != null)
            {
                // Staying put while the current place still has its charge ready lets that charge
                // be used before moving on.
                if (player.ins.place.dic[nowPlace.name].charge_isReady)
                {
                    return;
                }
            }

            // The order of these checks sets the priority: amber, mastery, boss, then gem. A
            // wanted kind whose helper finds nothing falls through to the next.
            if (target_amber)
            {
                Set_Amber(out isSuccess);
                if (isSuccess)
                {
                    return;
                }
            }

            if (target_mastery)
            {
                Set_Mastery(out isSuccess);
                if (isSuccess)
                {
                    return;
                }
            }

            if (target_boss)
            {
                Set_Boss(out isSuccess);
                if (isSuccess)
                {
                    return;
                }
            }

            if (target_gem)
            {
                Set_Gem(out isSuccess);
                if (isSuccess)
                {
                    return;
                }
            }
        }
    }

    private void Set_Harbor(out bool success)
    {
        // Picks the nearest interactable harbor by straight-line distance from the ship; if there
        // is none, success stays false.
        var placeFirst = data.ins.place.list.Where(place => place.type == data_place.Type.harbor && place.isInteractable).OrderBy(place => Vector2.Distance(player.ins.ship.position, place.position)).FirstOrDefault();
        if (placeFirst != null)
        {
            player.ins.ship.Set_Place(placeFirst, true);
            success = true;
        }
        else
        {
            success = false;
        }
    }

    private void Set_Amber(out bool success)
    {
        if (player.ins.place.place_legend != null)
        {
            player.ins.ship.Set_Place(player.ins.place.place_legend, true);
            success = true;
        }
        else
        {
            success = false;
        }
    }

    private void Set_Boss(out bool success)
    {
        // Takes the first match in list order, with no distance check.
        var placeFirst = data.ins.place.list.Where(item => item.isCurrentBoss && item.isInteractable).FirstOrDefault();
        if (placeFirst != null)
        {
            player.ins.ship.Set_Place(placeFirst, true);
            success = true;
        }
        else
        {
            success = false;
        }
    }

    private void Set_Mastery(out bool success)
    {
        // Candidates are interactable special places whose charge is ready.
        var blank = data.ins.place.list.Where(item => item.isInteractable && item.type == data_place.Type.special && player.ins.place.Get_dic(item).charge_isReady);
        if (blank.Count() > 0)
        {
            data_place_element item = null;
            if (this.state_now == State.near)
            {
                // near picks the closest candidate. rare picks the highest rank, with ties going
                // to the earliest in list order because LINQ ordering is stable.
                item = blank.OrderBy(item => Vector2.Distance(player.ins.ship.position, item.position)).FirstOrDefault();
            }
            else if (this.state_now == State.rare)
            {
                item = blank.OrderByDescending(item => item.rank ).FirstOrDefault();
            }
            player.ins.ship.Set_Place(item, true);
            success = true;
        }
        else
        {
            success = false;
        }
    }

    private void Set_Gem(out bool success)
    {
        // Only field places ranked strictly below the character's rank count, so a place of equal
        // rank is skipped.
        var blank = data.ins.place.list.Where(item => item.isInteractable && item.rank < player.ins.character.rank && item.type == data_place.Type.field && player.ins.place.Get_dic(item).charge_isReady);
        if (blank.Count() > 0)
        {
            data_place_element item = null;
            if (this.state_now == State.near)
            {
                // Makes the same near or rare choice as Set_Mastery.
                item = blank.OrderBy(item => Vector2.Distance(player.ins.ship.position, item.position)).FirstOrDefault();
            }
            else if (this.state_now == State.rare)
            {
                item = blank.OrderByDescending(item => item.rank).FirstOrDefault();
            }
            player.ins.ship.Set_Place(item, true);
            success = true;
        }
        else
        {
            success = false;
        }
    }
}
