/*
 * Picks the default text style's font from a language value: English and Korean use nanumgothic,
 * and every other language uses arial.
 */
using UnityEngine;
using Candlelight.UI;

public class addon_fontchanger : MonoBehaviour {

    public Font arial;
    public Font nanumgothic;

    public HyperTextStyles defaultStyle;
    public HyperTextStyles numberStyle;

    public stringFormat.lang_type font
    {
        set
        {
            // Japanese and Traditional Chinese are listed explicitly but fall through to the same
            // branch as default.
            switch (value)
            {
                case stringFormat.lang_type.en:
                case stringFormat.lang_type.kr:
                    defaultStyle.Font = nanumgothic;
                    break;
                case stringFormat.lang_type.jp:
                case stringFormat.lang_type.tw:
                default:
                    defaultStyle.Font = arial;
                    break;

            }
        }
    }
}
