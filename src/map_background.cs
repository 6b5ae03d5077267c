/*
 * Background image whose horizontal extent sets cam_map's scroll bounds and whose RawImage is
 * shown only when visible. poses gives the x of its four world corners, which are cached on first
 * read. visible combines the place's visibility with the player's dimension and turns the image on
 * or off as a side effect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class map_background : MonoBehaviour {

    private RectTransform _rectTransform;
    public RectTransform rectTransform {
        get {
            if(_rectTransform == null) {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    private Vector3[] _corners;
    /// <summary>
    /// World corners are read once, so later moves or resizes of the rect do not change poses.
    /// </summary>
    private Vector3[] corners {
        get {
            if (_corners == null) {
                _corners = new Vector3[4];
                rectTransform.GetWorldCorners(_corners);
            }
            return _corners;
        }
    }

    private IEnumerable<float> _poses;
    public IEnumerable<float> poses {
        get {
            if(_poses == null) {
                // Select is lazy but runs over the cached array, so the four values stay fixed
                // after the first read.
                _poses = corners.Select(corner => corner.x);
            }
            return _poses;
        }
    }

    private RawImage _rawImage;
    public RawImage rawImage {
        get {
            if(_rawImage == null) {
                _rawImage = GetComponent<RawImage>();
            }
            return _rawImage;
        }
    }

    public data_place_element place;
    public Dimension_Type target_Dimension;

    /// <summary>
    /// Reading this toggles rawImage, so every cam_map refresh also updates which backgrounds are
    /// drawn.
    /// </summary>
    public bool visible {
        get {
            // The conditional binds looser than ||, so this reads (place == null ||
            // place.isVisible) ? dimension check : false. A null place is decided by dimension
            // alone; a hidden place is always false.
            bool visible = place == null || place.isVisible ?
                player.ins.dimension.is_in_target_dimension(target_Dimension) : false;
            rawImage.enabled = visible;
            return visible;
        }
    }

}
