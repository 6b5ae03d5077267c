/*
 * On Awake, builds a 64-pixel mipmapped RGB24 cubemap, renders it from this object's camera and
 * sets it as the scene's custom reflection.
 */
using UnityEngine;

public class CubemapMng : MonoBehaviour
{
	public Camera mainCam;
	public GameObject[] obj_Fader;
	
	private Camera bakerCam;
	private Cubemap myCubemap;

	void Awake ()
	{
		myCubemap = new Cubemap(64, TextureFormat.RGB24, true);
		bakerCam = GetComponent<Camera>();
		BakeCubemap();
	}

	/// <summary>
	/// Turns the baker camera and fader objects on only for the render, matching the main camera's
	/// background, then turns them off again.
	/// </summary>
	public void BakeCubemap()
	{
		bakerCam.enabled = true;
		bakerCam.backgroundColor = mainCam.backgroundColor;

		int count = obj_Fader.Length;
		if (count > 0)
		{
			for (int i = 0; i < count; i++) {
				obj_Fader[i].SetActive(true);
			}
		}

		bakerCam.RenderToCubemap(myCubemap);
		RenderSettings.customReflection = myCubemap;

		if (count > 0)
		{
			for (int i = 0; i < count; i++) {
				obj_Fader[i].SetActive(false);
			}
		}

		bakerCam.enabled = false;
	}
}
