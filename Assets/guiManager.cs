/*
 * Shows two on-screen buttons that toggle rain and snow. Start finds the objects by the names
 * "rain" and "snow", OnGUI flips isRain or isSnow when a button is clicked, and Update copies
 * those flags onto each object's renderer, so a click becomes visible on the next frame.
 */
using UnityEngine;

public class guiManager : MonoBehaviour
{
	public GameObject RainObj;
	public GameObject SnowObj;
	public bool isRain;
	public bool isSnow;
	public Rect rainBtn;
	public Rect snowBtn;

	// Use this for initialization
	public void Start()
	{
		RainObj = GameObject.Find("rain");
		SnowObj = GameObject.Find("snow");
	}

	// Update is called once per frame
	public void Update()
	{
		RainObj.renderer.enabled = isRain;
		SnowObj.renderer.enabled = isSnow;
	}

	public void OnGUI()
	{
		string rainText = null;
		string snowText = null;
		// Each label describes what clicking will do, based on the current flag.
		if (isRain)
		{
			rainText = "Turn Off Rain";
		}
		else
		{
			rainText = "Turn On Rain";
		}
		if (isSnow)
		{
			snowText = "Turn Off Snow";
		}
		else
		{
			snowText = "Turn On Snow";
		}
		if (GUI.Button(rainBtn, rainText))
		{
			isRain = !isRain;
		}
		if (GUI.Button(snowBtn, snowText))
		{
			isSnow = !isSnow;
		}
	}
}
