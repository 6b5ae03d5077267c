/*
 * Every frame, pushes the single color field into each listed renderer's material under that
 * entry's own property name.
 */
using UnityEngine;

public class Animator_material : MonoBehaviour
{
    public Color color;

    public Animator_materail_pair[] materials;

    void Update ()
    {
        for (int c = materials.Length, i = 0; i < c; ++i)
        {
            materials[i].Set_Color(color);
        }
    }

	[System.Serializable]
	public class Animator_materail_pair
	{
		public MeshRenderer meshRenderer;
        public string color_name;

        private Material _mat;
        public Material material
        {
            get
            {
                if (_mat == null)
                {
                    // The material is fetched once and cached; because it is sharedMaterial, the
                    // color change reaches every renderer that uses the same material asset.
                    _mat = meshRenderer.sharedMaterial;
                }
                return _mat;
            }
        }

        public void Set_Color(Color color)
        {
            material.SetColor(color_name, color);
        }
	}
}
