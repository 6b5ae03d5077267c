/*
 * A window type that adds nothing to ui_win_base.
 */
using UnityEngine;

public class ui_win_sendbird_loading : ui_win_base
{
    
}
