/*
 * Turns a tap on a level button into a level number in activeScene, which click.Start reads, and
 * loads scene 1. Dragging scrolls the menu camera vertically between fixed limits.
 */
using System;
using UnityEngine.Serialization;
using UnityEngine;
using System.Runtime.CompilerServices;
[Serializable]
public class clickmenu : MonoBehaviour
{
	public float y;
	public float posun;
	public GameObject kamera;
	public int height;
	[NonSerialized]
	public static int activeScene;
	public clickmenu()
	{
		this.height = Screen.height;
	}

	public virtual void Start()
	{
		activeScene = 0;
	}

	public virtual void Update()
	{
		RaycastHit2D hit = default(RaycastHit2D);
		if (Input.GetMouseButtonDown(0))
		{
			hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			// y holds the last pointer height while the button is down and also acts as the drag
			// flag; release clears it.
			this.y = Input.mousePosition.y;
			if (null != hit.collider)
			{
				if (hit.transform.gameObject.tag == "level1")
				{
					Application.LoadLevel(1);
					activeScene = 1;
				}
				if (hit.transform.gameObject.tag == "level2")
				{
					Application.LoadLevel(1);
					activeScene = 2;
				}
				if (hit.transform.gameObject.tag == "level3")
				{
					Application.LoadLevel(1);
					activeScene = 3;
				}
				if (hit.transform.gameObject.tag == "level4")
				{
					Application.LoadLevel(1);
					activeScene = 4;
				}
				if (hit.transform.gameObject.tag == "level5")
				{
					Application.LoadLevel(1);
					activeScene = 5;
				}
				if (hit.transform.gameObject.tag == "level6")
				{
					Application.LoadLevel(1);
					activeScene = 6;
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			this.y = 0;
		}
		if (this.y > 0)
		{
			this.posun = this.posun + (Input.mousePosition.y - this.y);
			this.y = Input.mousePosition.y;
			// posun is the accumulated drag, kept within [-1960, 0].
			if (this.posun > 0)
			{
				this.posun = 0;
			}
			if (this.posun < -1960)
			{
				this.posun = -1960;
			}
			// The drag is scaled by screen height: with height 1000, posun -1000 puts the camera
			// at y 5.2.
			this.kamera.transform.position = new Vector3(0, this.posun / -this.height * 5.2f, -10);
		}
	}
}
