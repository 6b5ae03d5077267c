/*
 * Side list of the quests in progress, one cell per quest, sorted by info_type. Cells are created
 * only when there are more quests than cells. They are kept in cell_pool and hidden rather than
 * destroyed when not needed. While enabled, the list refreshes on each Refresher.UI event. Update
 * shows the up/down icon only when the content is taller than the viewport.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class ui_quest : MonoBehaviour {

    public GameObject cell_prefab;
    public Transform cell_parent;
    public GameObject icon_updown;
    public ScrollRect scrollrect;

    List<ui_quest_cell> cell_pool = new List<ui_quest_cell>();

    void OnEnable() {
        Refresher.UI.AddListener(Refresh_UI);

        // 접속해서 로딩되면 첫번째 갱신은 Player의 OnEnable에서 일어난다
        if(player.isLoaded) {
            Refresh_UI();
        }
    }

    void OnDisable() {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI() {

        // OrderBy is stable, so quests with the same info_type keep the order in which doing
        // enumerates them.
        var quests =
            player.ins.quest.doing.OrderBy(quest => quest.Key.info_type).Select(quest => { return quest.Key; }).ToList();

        var quests_num = quests.Count();

        var active_num = cell_pool.Count;

        // Looping to the larger count handles both growth and shrinkage. With 3 cells and 5
        // quests, two cells are created. With 5 cells and 2 quests, three are hidden.
        var max = Mathf.Max(quests_num, active_num);

        for (int i = 0; i < max; i++) {
            if (i >= active_num) {
                // New cells are parented with worldPositionStays false, so they take the layout's
                // local space.
                var activation = Instantiate(cell_prefab);
                activation.transform.SetParent(cell_parent, false);
                cell_pool.Add(activation.GetComponent<ui_quest_cell>());

                active_num++;
            }

            if (i < quests_num) {
                cell_pool[i].gameObject.SetActive(true);
                cell_pool[i].Refresh(quests[i]);
            } else {
                cell_pool[i].gameObject.SetActive(false);
            }
        }
    }

    void Update() {
        icon_updown.SetActive(scrollrect.content.rect.height > scrollrect.viewport.rect.height);
    }
}
